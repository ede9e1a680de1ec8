/*
 * Button handler that loads the stage selection scene, "Stageselect".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameStart : MonoBehaviour
{
    public void OnStartButtonClicked()
    {
        SceneManager.LoadScene("Stageselect");
    }
}
