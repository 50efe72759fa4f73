/*
 * Sets up a round when the game scene starts. It builds the board through Global.InitGameParams,
 * sets a 300-second deadline, caches text labels and panels in Global, and computes the first
 * linkable pairs. Update then refreshes the countdown and ends the game at the deadline.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitGame : MonoBehaviour
{
	public GameObject CakePrefab;
	private int timeCount = 0;

    // Use this for initialization
    private void Start()
    {
		Application.targetFrameRate = 30;
		// disable auto screetoff 
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		GameObject container = GameObject.Find ("Container");

		Global.InitGameParams (CakePrefab, container);
		Global.IsPlaying = true;
		Global.GameTime = System.DateTime.Now.AddSeconds (300);
		Global.CanLinkNum = GameObject.Find ("CanLinkNum").GetComponent<Text> ();
		Global.TimeNum = GameObject.Find ("TimeNum").GetComponent<Text> ();
		Global.RemainNum = GameObject.Find ("RemainNum").GetComponent<Text> ();
		// 100 tiles make 50 pairs; ClearSuccess counts this down.
		Global.Remain = 50;
		Global.PausePanel = GameObject.Find ("PausePanel");
		// Panels are found while still active, since GameObject.Find skips inactive objects, and
		// only then hidden.
		Global.PausePanel.SetActive (false);
		Global.EndPanel = GameObject.Find ("EndPanel");
		Global.EndPanel.SetActive (false);

		// calc can link pair
		Logic.CalcCanLink();
	}
	
	// Update is called once per frame
	private void Update()
    {
		if (Global.IsPlaying) {
			// Frames 0, 10, 20 and so on pass this test, so at 30 frames per second the label
			// updates about three times a second.
			if (timeCount++ % 10 == 0) {
				Global.TimeNum.text = ((int)(Global.GameTime - System.DateTime.Now).TotalSeconds) + "秒";
				if (Global.GameTime <= System.DateTime.Now) {
					Debug.Log ("timeout");
					Global.IsPlaying = false;
					Global.EndPanel.SetActive (true);
					GameObject.Find("EndContent").GetComponent<Text>().text = "时间到，再来一次吧!";
					Global.PlayMusic ("lose");
				}
			}
		}
	}
}
