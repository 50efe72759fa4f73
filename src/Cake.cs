/*
 * Handles a tap on one board tile. The first tap of a pair is stored in Global.LastSelectedCake.
 * The second tap looks up both tiles in Global.Map and compares their kind, sub-kind and grid
 * cell. Matching tiles at different cells are tested with Logic.CanLink, and on success
 * ClearSuccess removes them from every shared collection, destroys them and recomputes the
 * linkable pairs. Every second tap ends with ClearSelected resetting both frames and the stored
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Cake : MonoBehaviour {
	/// <summary>
	/// Flips on every tap and decides which frame sprite the tile shows next.
	/// </summary>
	private bool _selected = false;

	public void CakeClick() {
		// game not started or stoped
		if (!Global.IsPlaying) {
			return;
		}
		// play button click audio
		Global.PlayMusic ("btnClick");

		GameObject me = gameObject;

		var frame = me.transform.GetChild(0).GetComponent<Image> ();
		// An unselected tile gets "cake_selected" and a selected one gets "cake_border"; the flag
		// flips afterwards so the next tap swaps back.
		frame.sprite = Resources.Load("cake_" + (_selected ? "border" : "selected"), typeof(Sprite)) as Sprite;
		_selected = !_selected;

		if (Global.LastSelectedCake == null) {
			Global.LastSelectedCake = me;
		} else {
			// Map keys are unique and every tile was registered by InitGameParams, so Single finds
			// exactly one entry per object.
			var lastCakeItem = Global.Map.Single (m => m.Key.Equals (Global.LastSelectedCake)).Value;
			var currentCakeItem = Global.Map.Single (m => m.Key.Equals (me)).Value;
			
			if (lastCakeItem.KindId != currentCakeItem.KindId
				|| lastCakeItem.SubKindId != currentCakeItem.SubKindId) {
				ClearSelected (me);
				Debug.Log ("not the same");
			} else {
				// Equal coordinates mean the same tile was tapped twice, so it is only deselected.
				if (lastCakeItem.X == currentCakeItem.X && lastCakeItem.Y == currentCakeItem.Y) {
					ClearSelected(me);
					Debug.Log ("the same cake");
				} else {
					// CanLink stops exploring once Result is true, so a leftover true from an
					// earlier search would be returned unchanged.
					Logic.Result = false;
					bool can = Logic.CanLink (lastCakeItem.X, lastCakeItem.Y, currentCakeItem.X, currentCakeItem.Y);
					if (can) {
						Debug.Log ("removed");
						Global.PlayMusic("link");

						// ClearSelected runs while LastSelectedCake still points at the first
						// tile, so both frames go back to the border sprite before the objects are
						// destroyed.
						ClearSelected (me);
						ClearSuccess (lastCakeItem, currentCakeItem);
					} else {
						ClearSelected (me);
					}
				}
			}
		}
	}

	private void ClearSelected(GameObject currentCake) {
		currentCake.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("cake_border", typeof(Sprite)) as Sprite;
		currentCake.GetComponent<Cake> ()._selected = false;
		if (Global.LastSelectedCake != null) {
			Global.LastSelectedCake.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("cake_border", typeof(Sprite)) as Sprite;
			Global.LastSelectedCake.GetComponent<Cake> ()._selected = false;
			Global.LastSelectedCake = null;
		}
	}

	private void ClearSuccess(CakeItem lastCake, CakeItem currentCake) {
		// remove from position
		Global.Position [lastCake.X, lastCake.Y] = 0;
		Global.Position [currentCake.X, currentCake.Y] = 0;
		// remove from CakeDic list
		var cakeGroup = Global.CakeDic.Single(cd => cd.Key == lastCake.KindId + "_" + lastCake.SubKindId);
		cakeGroup.Value.Remove(new Vector2(lastCake.X, lastCake.Y));
		cakeGroup.Value.Remove(new Vector2(currentCake.X, currentCake.Y));
		// remove from CanLinkList
		Global.CanLinkList.Remove(new CakePair {
			Cake1 = lastCake.Cake,
			Cake2 = currentCake.Cake
		});
		Global.CanLinkList.Remove(new CakePair {
			Cake1 = currentCake.Cake,
			Cake2 = lastCake.Cake
		});
		// remove from screen
		Destroy(lastCake.Cake);
		Destroy(currentCake.Cake);

		// clear 
		Global.LastSelectedCake = null;

		// recallate can link pair
		Logic.CalcCanLink ();

		// remain num
		Global.Remain--;
		// Remain starts at 50 in InitGame, which is the 100 tiles counted as pairs, so zero means
		// the board is empty.
		Global.RemainNum.text = Global.Remain + string.Empty;

		// success
		if (Global.CanLinkList.Count == 0) {
			// With no linkable pair left, play stops: Remain at zero gives the win text and "win"
			// sound, any other value the lose text and "lose" sound.
			Debug.Log ("game over");
			Global.IsPlaying = false;
			// display game end hint
			var content = Global.Remain != 0 ? "没有可以连线的蛋糕了。没关系，再来一次吧!" : "棒棒哒~再来一次吧!";
			Global.EndPanel.SetActive(true);
			GameObject.Find("EndContent").GetComponent<Text>().text = content;
			// stop bgm and play end audio
			Global.PlayMusic(Global.Remain != 0 ? "lose" : "win");
		}
	}
}
