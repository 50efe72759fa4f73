using UnityEngine;
using Object = UnityEngine.Object;

public class InitStart : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
		// Keeps the audio setup alive across scene loads.
		Object.DontDestroyOnLoad(gameObject);
		// disable auto screetoff 
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Global.InfoDialog = GameObject.Find ("InfoDialog");
		Global.InfoDialog.SetActive (false);

		// The key checks stop duplicate Add calls, which would throw, when the start scene is
		// loaded again.
		if (!Global.Musics.ContainsKey ("btnClick")) {
			AudioClip btnClick = (AudioClip)Resources.Load("Audio/BtnClick", typeof(AudioClip));
			Global.Musics.Add ("btnClick", btnClick);
		}

		if (!Global.Musics.ContainsKey ("link")) {
			AudioClip btnClick = (AudioClip)Resources.Load("Audio/Link", typeof(AudioClip));
			Global.Musics.Add ("link", btnClick);
		}

		if (!Global.Musics.ContainsKey ("lose")) {
			AudioClip btnClick = (AudioClip)Resources.Load("Audio/Lose", typeof(AudioClip));
			Global.Musics.Add ("lose", btnClick);
		}

		if (!Global.Musics.ContainsKey ("win")) {
			AudioClip btnClick = (AudioClip) Resources.Load ("Audio/Win", typeof(AudioClip));
			Global.Musics.Add ("win", btnClick);
		}

		// Bgm is fetched only once and survives scene reloads.
		if (Global.Bgm == null) {
			Global.Bgm = GameObject.Find ("BgmAudio").GetComponent<AudioSource> ();
		}
    }

}
