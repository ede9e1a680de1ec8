using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays clip B on demand. AS is filled in Start, so it always uses the AudioSource on this object.
/// </summary>
public class BGMcontroller : MonoBehaviour
{
    public AudioSource AS;
    public AudioClip A;
    public AudioClip B;
    // Start is called before the first frame update
    void Start()
    {
        AS=GetComponent<AudioSource>();
    }

    public void OnClick2()
	{
        // Stop first so the current clip does not play underneath clip B.
        AS.Stop();
        AS.PlayOneShot (B);
	}

}
