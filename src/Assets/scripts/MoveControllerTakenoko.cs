/*
 * Each physics step, this turns the character toward the nearest Kinoko-tagged object, moves it
 * forward and sets the "speed" walk flag. The target is searched again about once per second.
 * StartButton enables this component when the battle begins.
 */
using UnityEngine;

public class MoveControllerTakenoko : MonoBehaviour
{
    //きのこのGameObject
    GameObject nearObj;
    
    //きのこを探すスパン
    float searchTime;
    
    //Statusスクリプト
    CharaStatus status;

    //歩行アニメーション
    Animator walk;

    // Rigidbody
    Rigidbody _rigid;

    void Start()
    {

        nearObj = searchTag(this.gameObject, "Kinoko");
        status = GetComponent<CharaStatus>();
        walk = GetComponent<Animator>();
        _rigid = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, the search
        // reruns every 50 steps.
        searchTime += Time.deltaTime;
        if (searchTime >= 1)
        {
            nearObj = searchTag(this.gameObject, "Kinoko");
            searchTime = 0;
        }
        
        //相手がいなければ止まる
        if (nearObj == null)
        {
            // With no Kinoko left, the character stops moving and the animation flag keeps its
            // last value.
            return;
        }

        //近いオブジェクトを向く
        transform.LookAt(nearObj.transform);

        // The velocity is world forward times speed, so its magnitude equals speed (0.1 by
        // default) and the check below depends only on speed. Translate then moves speed units
        // along local forward, which faces the target after LookAt.
        _rigid.velocity = Vector3.forward * status.speed;

        //前進
        transform.Translate(Vector3.forward * status.speed);

        if (_rigid.velocity.magnitude != 0)
        {
            walk.SetBool("speed", true);
        }
        else
        {
            walk.SetBool("speed", false);
        }
    }
    /// <summary>
    /// Returns the nearest object with tagName, or null if none exist. A distance of 0 means no
    /// candidate yet. For distances 5, 3 and 7, the object at 5 is taken, then replaced by the one
    /// at 3, and 7 is ignored.
    /// </summary>
    GameObject searchTag(GameObject nowObj, string tagName)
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

    //きのこに触れると歩行アニメーションを止める
    private void OnCollisionEnter(Collision other)
    {

        // Clears the walk flag on first contact with a Kinoko.
        if (other.gameObject.tag == "Kinoko")
        {
            // 待機状態にする
            walk.SetBool("speed", false);
        }
    }
}
