using UnityEngine;

/// <summary>
/// Fires an arrow from this position on a fixed timer.
/// </summary>
public class arrowattack : MonoBehaviour
{
    //矢の元
    public GameObject arrow;
    //アニメーション
    Animator shoot;
    
    //オブジェクト
    GameObject Obj;

    //座標
    Vector3 Position;

    // Start is called before the first frame update
    void Start()
    {
        shoot = GetComponent<Animator>();
        // The first arrow comes at 1 s, then one every 2 s. Each lasts 3 s, so at most two exist
        // at once.
        InvokeRepeating("CreateArrow", 1f, 2f);
    }

    void CreateArrow()
    {
        //攻撃アニメーションをする
        shoot.SetBool("attack", true);
        Position = transform.position;
        //矢を生成
        Quaternion rot = Quaternion.Euler(0.0f, 0.0f, 90.0f);
        // The arrow is turned 90 degrees around z, whatever way this object is facing.
        Obj = Instantiate(arrow, Position, rot);
        //矢を消す
        Destroy(Obj, 3.0f);
    }
}
