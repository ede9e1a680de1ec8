/*
 * Watches two tagged groups of scene objects and declares a winner once every member of one group
 * is counted as destroyed. Start records each group's size and zeroes the shared static counters.
 * Update compares the counters with those sizes each frame until a result is chosen, then shows
 * the result panel two seconds later. The public methods reload the scene, go to the next stage or
 * return to the title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameResultController : MonoBehaviour
{
    private GameObject[] TotalKinokos;
    private GameObject[] TotalTakenokos;
    /// <summary>
    /// Static so other code can add to it without a reference to this component; Start resets it,
    /// so reloading the scene restarts the count.
    /// </summary>
    public static int DestroyedKinokosNumber;
    public static int DestroyedTakenokosNumber;
    /// <summary>
    /// Latches the first result so Update sets the text and starts the panel coroutine only once.
    /// </summary>
    bool called = false;
    [SerializeField]
    GameObject ResultPanel;
    [SerializeField]
    GameObject ResultTextObject;
    Text ResultText;

    // Start is called before the first frame update
    void Start()
    {
        TotalKinokos = GameObject.FindGameObjectsWithTag("Kinoko");
        TotalTakenokos = GameObject.FindGameObjectsWithTag("Takenoko");
        ResultText = ResultTextObject.GetComponent<Text>();
        DestroyedKinokosNumber = 0;
        DestroyedTakenokosNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!called)
        {
            // This is an exact equality check, so a scene with no Kinoko-tagged objects passes it
            // on the first frame. Kinoko is checked first, so if both groups are cleared in the
            // same frame the Takenoko text is shown.
            if (DestroyedKinokosNumber == TotalKinokos.Length)
            {

                called = true;
                StartCoroutine("PanelActive");
                ResultText.text = "たけのこ勝利！";
            }
            else if (DestroyedTakenokosNumber == TotalTakenokos.Length)
            {

                called = true;
                StartCoroutine("PanelActive");
                ResultText.text = "きのこ勝利！";
            }

            // Runs every frame until a result latches; on the stage-four scenes the result text
            // object is hidden, though the panel still appears.
            if (SceneManager.GetActiveScene().name == "kinokostage4" || SceneManager.GetActiveScene().name == "takenokostage4")
            {
                ResultTextObject.SetActive(false);
            }
        }
        Debug.Log("キノコ死亡数/総数" + DestroyedKinokosNumber + '/' + TotalKinokos.Length + "タケノコ死亡数/総数" + DestroyedTakenokosNumber + '/' +  TotalTakenokos.Length);
    }

    IEnumerator PanelActive()
    {
        yield return new WaitForSeconds(2);
        ResultPanel.SetActive(true);
    }
    public void ReTry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void NextStage()
    {
        Debug.Log("未実装");
        // A stage-four scene or any unlisted scene matches no branch, so nothing is loaded.
        if (SceneManager.GetActiveScene().name == "kinokostage1")
        {
            SceneManager.LoadScene("kinokostage2");
        }
        else if (SceneManager.GetActiveScene().name == "takenokostage1")
        {
            SceneManager.LoadScene("takenokostage2");
        }
        else if (SceneManager.GetActiveScene().name == "kinokostage2")
        {
            SceneManager.LoadScene("kinokostage3");
        }
        else if (SceneManager.GetActiveScene().name == "takenokostage2")
        {
            SceneManager.LoadScene("takenokostage3");
        }
        else if (SceneManager.GetActiveScene().name == "kinokostage3")
        {
            SceneManager.LoadScene("kinokostage4");
        }
        else if (SceneManager.GetActiveScene().name == "takenokostage3")
        {
            SceneManager.LoadScene("takenokostage4");
        }
    }
    public void BackToTitle()
    {
        SceneManager.LoadScene("scene1");
    }
}
