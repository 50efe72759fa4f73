using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game scene, where InitGame builds a new board.
/// </summary>
public class StartButton : MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
	}
	
	// Update is called once per frame
	private void Update()
    {
	}

    public void OnClick() {
        Global.PlayMusic("btnClick");
        SceneManager.LoadScene("GameScene");
    }
}
