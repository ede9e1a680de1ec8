/*
 * Kills this character once, when its HP reaches 0 or it falls below y = -1. It plays "death",
 * adds one to GameResultController.DestroyedTakenokosNumber, and destroys the object after 2 s for
 * HP or 1 s for a fall. Damage arrives from triggers tagged "hitkinoko".
 */
using UnityEngine;

public class TakenokoDestroy : MonoBehaviour
{
    //  「死ぬ」アニメーションをいれる場所
    Animator dead;

    // Status スクリプト
    CharaStatus status;

    // 相手のStatus スクリプト
    CharaStatus kinokostatus;

    // Destroyをしたかどうかのフラグ
    // Destroyはしてはいけないゲームオブジェクトに使う
    bool DestroyedFlag = false;
    void Start () {
        dead=GetComponent<Animator>();
        status = GetComponent<CharaStatus>();

    }

    /// <summary>
    /// DestroyedFlag stops the count repeating during the delay before destruction.
    /// </summary>
    void Update()
    {
        // HPが0以下になったら
        if (status.HP <= 0 && !DestroyedFlag)
        {
            dead.SetBool("death", true);

            // 消失
            Destroy(gameObject, 2f);

            //死んだたけのこの数
            GameResultController.DestroyedTakenokosNumber += 1;

            // フラグを変更する
            DestroyedFlag = true;
        }

        // ステージから落ちた
        if (gameObject.transform.position.y < -1 && !DestroyedFlag)
        {
            dead.SetBool("death", true);

            Destroy(gameObject, 1f);

            GameResultController.DestroyedTakenokosNumber += 1;

            DestroyedFlag = true;
        }

    }
    // 攻撃があったかどうか
    void OnTriggerEnter(Collider col)
	{
        // Subtracts the hitting object's Atk. For example, HP 100 with Atk 20 leaves 80.
        if (col.gameObject.tag == "hitkinoko")
        {
            // 攻撃したきのこスクリプトを取得
            kinokostatus = col.gameObject.GetComponent<CharaStatus>();

            // 体力を減らす
            status.HP -= kinokostatus.Atk;
        }
    }
}
