/*
 * Start and reset button for a battle. The first click hides the side switch controls and enables
 * the movement and attack scripts on every Takenoko and Kinoko. It also enables
 * GameResultController on this object and relabels the child Text to "リセット". The second click
 * reloads the active scene, restoring the starting state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
    /// <summary>たけのこのSwitch</summary>
    [SerializeField] GameObject TAKENOKO;

    /// <summary>
    /// きのこのSwitch
    /// </summary>
    [SerializeField] GameObject KINOKO;

    // Switchボタン
    [SerializeField] GameObject Switch;

    // 二つ同時にクリックされるのを防ぐためのフラグ (コルーチン処理中かどうか判定するフラグ)
    bool ResetFlag = false;

    public void OnClick()
    {
        // クリックしたらSwitchを非表示にする
        TAKENOKO.SetActive(false);

        KINOKO.SetActive(false);

        Switch.SetActive(false);

        // FindGameObjectsWithTag returns only active objects. Each one found must have the
        // movement and attack components.
        GameObject[] Takenoko = GameObject.FindGameObjectsWithTag("Takenoko");

        GameObject[] Kinoko = GameObject.FindGameObjectsWithTag("Kinoko");

        // たけのこを動かす
        foreach (GameObject Currenttakenoko in Takenoko)
        {
            Currenttakenoko.GetComponent<MoveControllerTakenoko>().enabled = true;

            Currenttakenoko.GetComponent<TakenokoAttack>().enabled = true;

        }

        foreach (GameObject CurrentKinoko in Kinoko)
        {
            CurrentKinoko.GetComponent<Movecontroller>().enabled = true;

            CurrentKinoko.GetComponent<KinokoAttack>().enabled = true;
        }

        // 勝敗判定
        GetComponent<GameResultController>().enabled = true;

        // ResetFlag is only true on the second click. The enabling above also runs on that click,
        // and because LoadScene completes after this frame, the lines below still run.
        if(ResetFlag == true)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        GetComponentInChildren<Text>().text = "リセット";

        ResetFlag = true;

    }
}
