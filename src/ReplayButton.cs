using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Returns to the start scene after dropping the objects that persist across scenes.
/// </summary>
public class ReplayButton : MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
	}
	
	// Update is called once per frame
	private void Update()
    {
	}

    public void OnClick()
    {
        Debug.Log("ReplayButton");
        Global.PlayMusic("btnClick");
        // destroy cached objects
        Destroy(GameObject.Find("BgmAudio"));
        Destroy(GameObject.Find("EffectAudio"));
        // load main scene
        SceneManager.LoadScene("StartScene");
    }
}
