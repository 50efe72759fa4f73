/*
 * Holds the state shared by a game session in static fields and builds a fresh 10×10 board.
 * InitGameParams fills Config with 100 kind/sub-kind entries and shuffles them with 1000 random
 * swaps. It then instantiates one prefab per cell, marks the cell in Position, groups its
 * coordinates in CakeDic and records it in Map. Cake and Logic read and change these same
 * collections. PlayMusic plays a named clip from Musics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class Global : MonoBehaviour
{
	public static Dictionary<GameObject, CakeItem> Map = new Dictionary<GameObject, CakeItem>();
	public static ConfigItem[] Config = new ConfigItem[100];
	/// <summary>
	/// Indexed [column, row]; tiles occupy 1–10 on each axis and the outer ring stays 0, so CanLink
	/// can route paths around the board edge.
	/// </summary>
	public static readonly int[,] Position = new int[12, 12];
	private static readonly Random R = new Random();
	// size of cake
	public static float CakeSize = 70;
	/// <summary>
	/// Centres the grid: with CakeSize 70, column 0 sits at x = -315 and column 9 at +315, and rows
	/// run from y = 315 down to -315.
	/// </summary>
	public static float CakePositionX = CakeSize * 4.5f;
	public static float CakePositionY = CakeSize * 4.5f;
	/// <summary>
	/// Maps "kind_subkind" to the coordinates of that group's tiles still on the board; CalcCanLink
	/// pairs entries only within one list.
	/// </summary>
	public static Dictionary<string, List<Vector2>> CakeDic = new Dictionary<string, List<Vector2>>();
	// available cake pair list
	public static List<CakePair> CanLinkList = new List<CakePair>();
	public static DateTime GameTime;
	// cake type amount
	public static int CakeKindNum;
	// last selected cake
	public static GameObject LastSelectedCake;
	public static bool IsPlaying;
	public static Text CanLinkNum;
	public static Text TimeNum;
	public static Text RemainNum;
	public static int Remain;
	public static GameObject PausePanel;
	public static GameObject InfoDialog;
	public static GameObject EndPanel;
	// bgm
	public static AudioSource Bgm;
	public static Dictionary<string, AudioClip> Musics = new Dictionary<string, AudioClip>();
	public static int PauseSeconds = 0;

	public static void InitGameParams(GameObject prefab, GameObject container) {
		Map.Clear ();
		LastSelectedCake = null;
		CakeDic.Clear ();

		// First counts Config entries as they are filled, then is reset to walk the shuffled
		// Config once per drawn tile.
		int gen = 0;
		// regenerate config (100 = 10 kinds * (4 + 6)), every kind/sub-kind group even so it can be cleared
		for (int i = 1; i <= 10; i++) {
			for (int j = 0; j < 4; j++) {
				Config [gen++] = new ConfigItem {
					KindId = i,
					SubKindId = 4
				};
			}
		}
		for (int i = 1; i <= 10; i++) {
			for (int j = 0; j < 6; j++) {
				Config [gen++] = new ConfigItem {
					KindId = i,
					SubKindId = 1
				};
			}
		}
		// init gen of cake key
		gen = 0;
		// cake key switched by random
		for (int i = 0; i < 1000; i++) {
			// Indices come from 0–99 because the upper bound is exclusive; when x equals y the
			// swap changes nothing.
			int x = R.Next (0, 100), y = R.Next (0, 100);
			ConfigItem tmp = Config [x];
			Config [x] = Config [y];
			Config [y] = tmp;
		}
		// draw cake
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				// Grid cell (j+1, i+1) matches the X and Y stored in CakeItem and CakeDic.
				Position [j + 1, i + 1] = 1;
				GameObject obj = Instantiate (prefab);
				obj.transform.GetChild (0)
					.GetComponent<RectTransform> ().sizeDelta = new Vector2 (CakeSize, CakeSize);
				// The shuffled entry picks the sprite, for example KindId 3 and SubKindId 1 load
				// "Cakes/cake_3_1".
				obj.GetComponent<Image>().sprite = Resources.Load("Cakes/cake_" + Config [gen].KindId + "_" + Config[gen].SubKindId, typeof(Sprite)) as Sprite;
				obj.transform.SetParent (container.transform, false);
				obj.transform.localPosition = new Vector2 (j * CakeSize - CakePositionX, CakePositionY - i * CakeSize);

				if (!CakeDic.ContainsKey (Config [gen].KindId + "_" + Config[gen].SubKindId)) {
					CakeDic.Add (Config [gen].KindId + "_" + Config[gen].SubKindId, new List<Vector2> ());
				}
				CakeDic [Config [gen].KindId + "_" + Config[gen].SubKindId].Add (new Vector2 (j + 1, i + 1));

				Map.Add (obj, new CakeItem {
					X = j + 1,
					Y = i + 1,
					Cake = obj,
					KindId = Config [gen].KindId,
					SubKindId = Config[gen].SubKindId
				});
				gen++;
			}
		}
	}

	/// <summary>
	/// The indexer throws for a name not loaded by InitStart. Looping is off so each effect plays
	/// once, replacing whatever clip EffectAudio held.
	/// </summary>
	public static void PlayMusic(string name) {
		var clip = Musics [name];
		AudioSource audio = (AudioSource)GameObject.Find("EffectAudio").GetComponent("AudioSource");
		audio.clip = clip;//轮流赋值不同的音乐  
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.loop = false;
		audio.Play();
	}
}

public class ConfigItem {
	public int KindId = 1;
	public int SubKindId = 4;
}

public class CakeItem {
	public int X;
	public int Y;
	public int KindId;
	public int SubKindId;
	public GameObject Cake;
}

public class CakePair {
	public GameObject Cake1;
	public GameObject Cake2;
}
