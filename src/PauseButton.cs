using UnityEngine;

/// <summary>
/// Stores the remaining seconds so that a resume can rebuild the deadline.
/// </summary>
public class PauseButton : MonoBehaviour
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
		if (!Global.IsPlaying) {
			return;
		}
		// The time is captured before IsPlaying is cleared, e.g. 120 seconds left is stored as
		// 120.
		Global.PauseSeconds = (int)(Global.GameTime - System.DateTime.Now).TotalSeconds;
		Global.PlayMusic ("btnClick");
		if (Global.Bgm.isPlaying) {
			Global.Bgm.Pause ();
		}
		Debug.Log ("PauseButton");
		Global.IsPlaying = false;
		Global.PausePanel.SetActive (true);
	}
}
