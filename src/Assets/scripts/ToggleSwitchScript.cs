/*
 * Swaps which of the two side buttons is shown. If TAKENOKO is active, it hides TAKENOKO and shows
 * KINOKO; otherwise, if KINOKO is active, it shows TAKENOKO instead. When neither is active,
 * nothing changes.
 */
using UnityEngine;

public class ToggleSwitchScript : MonoBehaviour
{
    // たけのこボタン
    [SerializeField]
    GameObject TAKENOKO;

    // きのこボタン
    [SerializeField]
    GameObject KINOKO;

    public void OnClick()
    {
        // たけのこボタンが表示されていたらきのこに
        if (TAKENOKO.activeSelf)
        {
            TAKENOKO.SetActive(false);
            KINOKO.SetActive(true);
        }

        // きのこボタンが表示されていたらたけのこに
        else if (KINOKO.activeSelf)
        {
            KINOKO.SetActive(false);

            TAKENOKO.SetActive(true);
        }
    }
}
