using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class change : MonoBehaviour {
	public void OnClick(){
		// "Stageselect" must be in the build settings.
		SceneManager.LoadScene ("Stageselect");
	}
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
