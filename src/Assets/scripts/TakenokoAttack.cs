/*
 * Mirror of KinokoAttack. While touching a Kinoko, it enables the "attack" animation and the child
 * "hit" collider and remembers the target's status. Once that status's HP is 0 or below, Update
 * turns both off.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakenokoAttack : MonoBehaviour
{
    /*attackにtrueを入れると相手に攻撃
   * attackにfalseを入れると相手を攻撃しない*/
    Animator kougeki;

    //たけのこが持つ攻撃判定用の当たり判定
    Collider kenCollider;

    //きのこが持っているStatusスクリプト
    CharaStatus kinokostatus;

    // Start is called before the first frame update
    void Start () {
		// 各変数の初期化
		kougeki = GetComponent<Animator> ();
        // Until a collision happens, this is the object's own status.
        kinokostatus = GetComponent<CharaStatus>();

       // Needs a child named "hit" that has a BoxCollider.
       kenCollider = transform.Find("hit").GetComponent<BoxCollider>();
	}

	private void OnCollisionStay(Collision col)
	{
        //範囲内にきのこがあれば攻撃
        if (col.gameObject.tag == "Kinoko")
		{
			kougeki.SetBool ("attack", true);

			kenCollider.enabled = true;

            // 衝突したオブジェクトからStatusを取得する
            kinokostatus = col.gameObject.GetComponent<CharaStatus>();

		}

	}
	void Update () {
        //きのこが消えたら
		if(kinokostatus.HP <= 0){
            //攻撃しない
			kougeki.SetBool("attack", false);

            kenCollider.enabled = false;
		}
	}
}
