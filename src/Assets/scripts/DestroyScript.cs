/*
 * Right-clicking a character on the layers in mask removes it and adds its CharaStatus.Cost back
 * onto the Costbar slider, the same slider ToggleScript subtracts from when placing characters.
 * Start must cache the slider before any Update uses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyScript : MonoBehaviour
{

    //キャラクター消去先にマスクをする
    [SerializeField]
    LayerMask mask;

    // Costbar
    [SerializeField]
    GameObject Costbar;

    // クリックしたオブジェクト
    GameObject ClickedObject;

    // Sliderコンポーネント
    Slider TotalCostSlider;

    // キャラクターのコスト
    int CharacterCost;

    // Start is called before the first frame update
    void Start()
    {
        TotalCostSlider = Costbar.GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        // キャラクターのPrefabを消す
        if (Input.GetMouseButtonDown(1))
        {
            // 右クリック写したオブジェクト
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            // The ray reaches at most 100 units and only the layers in mask, so clicks on anything
            // else leave the cost unchanged.
            if (Physics.Raycast(ray, out hit, 100, mask.value))
            {
                Debug.DrawRay(ray.origin, ray.direction * 100, Color.red, 1.0f);
                
                // A click over a UI element is ignored, so pressing a button does not also delete
                // the character behind it. Destroy only takes effect at the end of the frame, so
                // the object's CharaStatus can still be read after the Destroy call. Slider.value
                // is clamped to the slider's range.
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    return;
                }

                // キャラクターのGameObjectを消す
                Destroy(hit.collider.gameObject);

                // 消すオブジェクト
                ClickedObject = hit.collider.gameObject;

                // 消すキャラクターのコスト
                CharacterCost = ClickedObject.GetComponent<CharaStatus>().Cost;

                // 消したコストを戻す
                TotalCostSlider.value += CharacterCost;
            }
        }
    }
}
