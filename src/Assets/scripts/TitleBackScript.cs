/*
 * Button handler that loads the scene named "scene1".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleBackScript : MonoBehaviour
{

    public void OnClick()
    {
        SceneManager.LoadScene("scene1");
    }
}
