using UnityEngine;

public class ResumeButton : MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
	}
	
	// Update is called once per frame
	private void Update()
    {
	}

    /// <summary>
    /// Restores play and starts a new deadline from the saved seconds.
    /// </summary>
    public void OnClick() {
        Global.IsPlaying = true;
        Global.PlayMusic("btnClick");
        if (!Global.Bgm.isPlaying) {
            Global.Bgm.Play();
        }
        Global.PausePanel.SetActive(false);
        // Pause time is not counted: 120 saved seconds become a deadline 120 seconds from now.
        Global.GameTime = System.DateTime.Now.AddSeconds(Global.PauseSeconds);
    }
}
