/*
 * Placement toggle for one character prefab. Each frame, it disables the toggle while the Costbar
 * slider is below the prefab's Cost. Otherwise, a left click with the toggle on casts a ray from
 * the mouse. A hit on a collider named "Field" spawns the prefab 0.5 units above the hit point and
 * subtracts its cost. DestroyScript adds the cost back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleScript : MonoBehaviour
{
    /// <summary>置きたいプレハブ</summary>
    [SerializeField]
    GameObject Prefab;

    // Costbar
    [SerializeField]
    GameObject Costbar;

    Toggle toggle;

    // Sliderコンポーネント
    Slider TotalCostSlider;

    // キャラクターのコスト
    int CharacterCost;

    // 地形データの名前
    string TerrainName = "Field";

    // キャラクターの高さ
    float height = 0.5f;

    /// <summary>
    /// Costbar must have a Slider and Prefab a CharaStatus.
    /// </summary>
    void Start()
    {
        // Toggleコンポーネント
        toggle = GetComponent<Toggle>();

        // CostBarのコンポーネント
        TotalCostSlider = Costbar.GetComponent<Slider>();

        // オブジェクトのコスト
        CharacterCost =  Prefab.GetComponent<CharaStatus>().Cost;
    }

    void Update()
    {
        // BarがCostより下がると非活性化する
        if(TotalCostSlider.value < CharacterCost)
        {

            // Placement is skipped while the cost exceeds the budget. With the value at 15 and a
            // cost of 10, one placement leaves 5, and the toggle is disabled on the next frame.
            toggle.interactable = false;
            
            return;
        }
        
        // 活性化する
        toggle.interactable = true;

        //トグルがONかつクリックしたらオブジェクトを置く
        if (toggle.isOn && Input.GetMouseButtonDown(0)) //マウスの左クリック
        {
            //マウスポジションからRayを飛ばす
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            //Rayが衝突した情報を取得するのに使う
            RaycastHit hit;

            // Hits any layer within 100 units, including characters, which then fail the name
            // check below.
            if (Physics.Raycast(ray, out hit, 100))
            {
                Debug.DrawRay(ray.origin, ray.direction * 100, Color.blue, 1.0f);

                //UIの上ならPrefabを生成しない
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    // Clicks on UI do not place a character.
                    return;
                }
                //タッチしたのが地形ならPrefabを生成する
                if (hit.collider.name == TerrainName)
                {

                    //高さを設定する
                    Vector3 cubePos = new Vector3(hit.point.x, hit.point.y + height, hit.point.z);

                    // Prefabを生成
                    Instantiate(Prefab, cubePos, Prefab.transform.rotation);

                    // コストの引かれた残りを示す
                    TotalCostSlider.value -= CharacterCost;
                }
            }
        }
    }
}
