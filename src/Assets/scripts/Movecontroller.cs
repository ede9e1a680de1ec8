/*
 * Mirror of MoveControllerTakenoko for the other side. Each physics step, it faces the nearest
 * Takenoko-tagged object, moves forward by speed and sets the "speed" walk flag. The target is
 * rescanned about once per second. StartButton enables it at battle start.
 */
using UnityEngine;

public class Movecontroller : MonoBehaviour
{
    //たけのこのGameObject
    GameObject nearObj;

    //たけのこを探すスパン
    float searchTime;

    //Statusスクリプト
    CharaStatus status;

    //「歩行」アニメーション
    Animator walk;

    // Rigidbody
    Rigidbody _rigid;

    void Start()
    {
        //子タグで探索
        nearObj = searchTag(this.gameObject, "Takenoko");
        status = GetComponent<CharaStatus>();
        walk=GetComponent<Animator>();
        _rigid = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
        // Accumulates the fixed step, so the rescan below runs roughly once per second of game
        // time.
        searchTime += Time.deltaTime;

        if (searchTime >= 1)
        {
            nearObj = searchTag(this.gameObject, "Takenoko");
            searchTime = 0;

        }

        //相手がいなければ止まる
        if (nearObj == null)
        {
            // Without a Takenoko, there is no turning or movement.
            return;
        }

            //近い子タグのオブジェクトを向く
        transform.LookAt(nearObj.transform);

        // The magnitude equals status.speed, so the walk flag is true whenever speed is nonzero.
        _rigid.velocity = Vector3.forward * status.speed;

        //前進
        transform.Translate (Vector3.forward * status.speed);
        //止まっているときは待機状態にする
        //動いているときは歩行状態にする
        if (_rigid.velocity.magnitude != 0)
		{
			walk.SetBool ("speed", true);
		}
		else
		{
			walk.SetBool ("speed", false);
        }
    }
    /// <summary>
    /// Linear scan over every object with tagName, keeping the closest. A distance of 0 marks "none
    /// yet". For distances 4, 6 and 2, the result is the object at 2.
    /// </summary>
    GameObject searchTag(GameObject nowObj,string tagName)
	{
        //現在の距離
		float tmpDis = 0; 
        //最小距離
        float distance = 0;
        //オブジェクト参照
		GameObject targetObj = null;

        // Type Typeで指定された名前 参照
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tagName))
		{
            //現在の距離
            tmpDis = Vector3.Distance(obj.transform.position, nowObj.transform.position);

            // 現在の距離が最小距離より小さい場合
            // 最小距離なしでは一番最初に見つけたオブジェクトと距離を比較し
            //その距離が近いのでほぼオブジェクトは更新されない
            if (distance == 0 || distance > tmpDis)
			{
                //最小距離の更新
                distance = tmpDis;
                //距離が一番近いオブジェクトを参照
                targetObj = obj;
			}
		}
        return targetObj;
	}

    //たけのこに触れている間は歩行アニメーションを止める
    private void OnCollisionStay(Collision other)
    {
        // Runs on every physics step while touching a Takenoko, setting the idle flag.
        if (other.gameObject.tag == "Takenoko")
        {   
            // 待機状態にする
            walk.SetBool("speed", false);
        }
	}

}
