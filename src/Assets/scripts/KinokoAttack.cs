/*
 * While touching a Takenoko-tagged object, this turns on the "attack" animation and the child
 * "hit" collider and remembers that target's CharaStatus. Once that status's HP is 0 or below,
 * Update turns both off again.
 */
using UnityEngine;

public class KinokoAttack : MonoBehaviour
{
    /*attackにtrueを入れると相手に攻撃
     * attackにfalseを入れると相手を攻撃しない*/
    Animator kougeki;
    
    //きのこが持つ攻撃判定用の当たり判定
    Collider kenCollider;

    //たけのこが持っているStatusスクリプト
    CharaStatus takenokostatus;

    // Start is called before the first frame update
    void Start () {
		// 各変数の初期化
		kougeki = GetComponent<Animator> ();
        // Until a collision happens, this is the object's own status, so Update checks its own HP.
        takenokostatus = GetComponent<CharaStatus>();
        // Needs a child named "hit" that has a BoxCollider.
        kenCollider = transform.Find("hit").GetComponent<BoxCollider>();
	}

	private void OnCollisionStay(Collision col)
	{
        //範囲内にたけのこがあれば攻撃
        if (col.gameObject.tag == "Takenoko")
		{
			kougeki.SetBool ("attack", true);
            kenCollider.enabled = true;

            // 衝突したオブジェクトからStatusを取得する
            takenokostatus = col.gameObject.GetComponent<CharaStatus>();
		}

	}
	void Update () {
        //たけのこが消えたら
		if(takenokostatus.HP <= 0){
            //攻撃しない
			kougeki.SetBool("attack", false);

            kenCollider.enabled = false;
		}
	}
}
