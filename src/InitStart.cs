/*
 * Prepares the start scene. It keeps its object across scene loads, finds and hides the info
 * dialog, loads four sound effects into Global.Musics and caches the background music source. The
 * ContainsKey checks stop repeated runs of Start from calling Dictionary.Add with a key already
 * present, which would throw. Bgm is looked up only while it is null.
 */
using UnityEngine;

public class InitStart : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
		Object.DontDestroyOnLoad(gameObject);
		// disable auto screetoff 
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Global.InfoDialog = GameObject.Find ("InfoDialog");
		Global.InfoDialog.SetActive (false);

		if (!Global.Musics.ContainsKey ("btnClick")) {
			Global.Musics.Add ("btnClick", (AudioClip)Resources.Load("Audio/BtnClick", typeof(AudioClip)));
		}

		if (!Global.Musics.ContainsKey ("link")) {
			Global.Musics.Add ("link", (AudioClip)Resources.Load("Audio/Link", typeof(AudioClip)));
		}

		if (!Global.Musics.ContainsKey ("lose")) {
			Global.Musics.Add ("lose", (AudioClip)Resources.Load("Audio/Lose", typeof(AudioClip)));
		}

		if (!Global.Musics.ContainsKey ("win")) {
			Global.Musics.Add ("win", (AudioClip) Resources.Load ("Audio/Win", typeof(AudioClip)));
		}

		if (Global.Bgm == null) {
			Global.Bgm = GameObject.Find ("BgmAudio").GetComponent<AudioSource> ();
		}
    }

}
