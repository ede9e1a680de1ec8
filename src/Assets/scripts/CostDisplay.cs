using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the cost slider value as "current/100".
/// </summary>
public class CostDisplay : MonoBehaviour
{
    //Costを表示するテキスト
    Text cost;

    //付いているオブジェクトの親につけたSlider
    Slider CostBarSlider;

    // Start is called before the first frame update
    void Start()
    {
        // 付いているオブジェクトのTextコンポーネント
        cost = GetComponent<Text>();
        //親(親の名前は「CostBar」)オブジェクトのSliderコンポーネント
        CostBarSlider = transform.parent.GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        // The "/100" is fixed text, not the slider's maxValue.
        cost.text = "コスト : " + CostBarSlider.value + "/100";
    }
}
