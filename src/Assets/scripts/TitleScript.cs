/*
 * Stage selection screen. Two toggles choose the side, stored in TorK as "T" or "K". Each Stage
 * method loads that side's version of its stage scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScript : MonoBehaviour
{
    string TorK;

    // たけのこボタン
    [SerializeField] Toggle TakenokoToggle;

    // きのこボタン
    [SerializeField] Toggle KinokoToggle;

    private void Start()
    {
        // Defaults to the Kinoko side and checks its toggle.
        TorK = "K";

        // きのこボタンを選択する
        KinokoToggle.isOn = true;
    }

    // Toggleを切り替えるとき
    public void OnToggleChanged()
    {
        // The Takenoko toggle is checked first, so if both are on, "T" wins. If neither is on,
        // TorK keeps its previous value.
        if (TakenokoToggle.isOn)
        {
            TorK = "T";
        }

        else if (KinokoToggle.isOn)
        {
            TorK = "K";
        }
    }
    //Stage 1
    public void Stage1()
    {
        // Scene names are built from the side prefix and the stage number. Other values of TorK
        // load nothing.
        if (TorK == "T")
        {
            SceneManager.LoadScene("takenokostage1");
        }

        else if (TorK == "K")
        {
            SceneManager.LoadScene("kinokostage1");
        }
    }

    //Stage 2
    public void Stage2()
    {
        if (TorK == "T")
        {
            SceneManager.LoadScene("takenokostage2");
        }

        else if (TorK == "K")
        {
            SceneManager.LoadScene("kinokostage2");
        }
    }

    //Stage 3
    public void Stage3()
    {
        if (TorK == "T")
        {
            SceneManager.LoadScene("takenokostage3");
        }

        else if (TorK == "K")
        {
            SceneManager.LoadScene("kinokostage3");
        }
    }

    //Stage 4
    public void Stage4()
    {
        if (TorK == "T")
        {
            SceneManager.LoadScene("takenokostage4");
        }

        else if (TorK == "K")
        {
            SceneManager.LoadScene("kinokostage4");
        }
    }

    // ステージセレクト画面へ
    public void StartButton()
    {
        // Returns to the stage selection scene.
        SceneManager.LoadScene("Stageselect");
    }

}
