using UnityEngine;

/// <summary>
/// Moves the arrow forward each physics step and removes it when it touches a Kinoko.
/// </summary>
public class arrowhittakenoko : MonoBehaviour
{
    CharaStatus status;
    // Start is called before the first frame update
    void Start()
    {
        // Speed is read from the arrow's own CharaStatus.
        status = GetComponent<CharaStatus>();
    }

    void FixedUpdate()
    {
        //矢の前進
        transform.Translate(Vector3.forward * status.speed);
    }
    //矢とぶつかったとき
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Kinoko")
        {
            //矢を消す
            Destroy(this.gameObject);   
        }
    }
}
