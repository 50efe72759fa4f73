using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint: highlights the first linkable pair.
/// </summary>
public class NoticeButton : MonoBehaviour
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
		// game not started or stoped
		if (!Global.IsPlaying) {
			return;
		}
		if (Global.CanLinkList.Count == 0) {
			return;
		}
		Global.PlayMusic("btnClick");
		var pair = Global.CanLinkList [0];
		// Only the sprites change; LastSelectedCake is left unset.
		pair.Cake1.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("cake_selected", typeof(Sprite)) as Sprite;
		pair.Cake2.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("cake_selected", typeof(Sprite)) as Sprite;
    }
}
