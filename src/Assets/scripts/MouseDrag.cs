/*
 * While dragged with the mouse, the object follows the cursor at its current screen depth, then y
 * is pinned to 1.0 so it stays on the stage. OnMouseDrag needs a collider on the object.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour
{
    // Spriteのドラッグ
    void OnMouseDrag()
    {
        //to コンバージ スクリーン座標
        Vector3 position = Camera.main.WorldToScreenPoint(transform.position);

        // 今の情報が入っているスクリーン座標
        Vector3 spoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, position.z);

        // ワールド情報に変換
        Vector3 Wpoint = Camera.main.ScreenToWorldPoint(spoint);

        // Stage上の高さにキャラクターを調整する
        Wpoint.y = 1.0f;

        // スクリーン座標をワールド座標に変換した座標に変換
        transform.position = Wpoint;
    }
}
