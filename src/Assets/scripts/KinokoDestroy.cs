/*
 * Kills this character once, when its HP reaches 0 or it falls below y = -1. It plays "death",
 * destroys the object after 0.1 s and adds one to GameResultController.DestroyedKinokosNumber.
 * Damage arrives in OnTriggerEnter from colliders tagged "hittakenoko", which subtract that
 * object's CharaStatus.Atk.
 */
using UnityEngine;

public class KinokoDestroy : MonoBehaviour
{
    //  「死ぬ」アニメーションをいれる場所
    Animator dead;

    // Status スクリプト
    CharaStatus status;

    // 相手のStatus スクリプト
    CharaStatus takenokostatus;

    // Destroyをしたかどうかのフラグ
    // Destroyはしてはいけないゲームオブジェクトに使う 
    //複数回に渡ってDestoryを実行しないようにする。
    bool DestroyedFlag = false;

    void Start () {
        dead=GetComponent<Animator>();
        status = GetComponent<CharaStatus>();

    }

    void Update()
    {
        
            // DestroyedFlag stops the count rising again on the frames before the delayed Destroy
            // runs, and stops a fall from counting the same death twice.
            if (status.HP <= 0 && !DestroyedFlag)
            {
                dead.SetBool("death", true);

                // キャラクターに死ぬアニメーションを入れる。
                Destroy(gameObject, 0.1f);

                // 死んだキノコの数
                GameResultController.DestroyedKinokosNumber += 1;

                // フラグを立てる
                DestroyedFlag = true;
        }

        // ステージから落ちた
        if (gameObject.transform.position.y < -1 && !DestroyedFlag)
        {
            dead.SetBool("death", true);

            // キャラクターに死ぬアニメーションを入れる。
            Destroy(gameObject, 0.1f);

            GameResultController.DestroyedKinokosNumber += 1;

            DestroyedFlag = true;
        }

    }

    // 攻撃があったかどうか
    void OnTriggerEnter(Collider col)
	{
        // The hitting object must carry its own CharaStatus. With HP 100 and Atk 20, the fifth hit
        // brings HP to 0.
        if (col.gameObject.tag == "hittakenoko")
        {
            // 攻撃したたけのこのStatusを取得する
            takenokostatus = col.gameObject.GetComponent<CharaStatus>();

            // たけのこの攻撃力が自分の体力を減らす
            status.HP -= takenokostatus.Atk;
        }
    }
}
