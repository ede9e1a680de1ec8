using UnityEngine;

public class CameraController : MonoBehaviour
{
    GameObject targetObj;       // ゲームオブジェクト保存用
    Vector3 targetPos;          // 座標保存用

    // Start is called before the first frame update
    void Start()
    {
        // The scene must contain an object named exactly "TargetGameObject", or Update fails on a
        // null reference.
        targetObj = GameObject.Find("TargetGameObject");        // ゲームオブジェクト取得
        // The first position is kept so Update can move the camera by the target's movement, not
        // to the target.
        targetPos = targetObj.transform.position;               // 座標取得
    }

    // Update is called once per frame
    void Update()
    {
        // カメラの移動
        // ターゲットの移動量を足す
        transform.position += targetObj.transform.position - targetPos;
        // ターゲットの座標を保存
        targetPos = targetObj.transform.position;

        // マウスホイールでズームイン・ズームアウト
        // マウスホイールの入力値取得
        float mwheel = Input.GetAxis("Mouse ScrollWheel");
        // ズームイン・ズームアウト
        transform.position += transform.forward * mwheel * 5.0f;

        // マウスで回転
        if (Input.GetMouseButton(0))    // 左クリックしてるかどうか判定
        {
            // マウスの入力値取得
            float mx = Input.GetAxis("Mouse X");
            // A positive axis value turns at 200 degrees per second per unit of input. For
            // example, 0.5 turns at 100 degrees per second.
            float my = Input.GetAxis("Mouse Y");
            // 回転
            transform.RotateAround(targetPos, Vector3.up, mx * Time.deltaTime * 200);
            // This uses the right axis after the yaw turn above, so pitch always tilts around the
            // camera's current side.
            transform.RotateAround(targetPos, transform.right, my * Time.deltaTime * 200);
        }
    }
}
