// Does the host's part for the game's scripts: builds the two scenes' objects (scenes are not
// written), runs frames, turns typed lines into clicks and prints the screen as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	// What each button calls when clicked, as Button.onClick is wired in the scenes.
	private static readonly Dictionary<string, Action<GameObject>> OnClick = new Dictionary<string, Action<GameObject>> {
		["StartButton"] = b => b.GetComponent<StartButton>().OnClick(),
		["HelpButton"] = b => b.GetComponent<HelpButton>().OnClick(),
		["InfoButton"] = b => b.GetComponent<InfoButton>().OnClick(),
		["CloseButton"] = b => b.GetComponent<CloseButton>().OnClick(),
		["PauseButton"] = b => b.GetComponent<PauseButton>().OnClick(),
		["ResumeButton"] = b => b.GetComponent<ResumeButton>().OnClick(),
		["ReplayButton"] = b => b.GetComponent<ReplayButton>().OnClick(),
		["NoticeButton"] = b => b.GetComponent<NoticeButton>().OnClick(),
	};

	public static void Main()
	{
		Start();
		Console.WriteLine(Show());
		var lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		// Frames run while no one types, so the clock goes on.
		while (!lines.IsCompleted) {
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			if (!lines.TryTake(out var typed, 1000 / fps)) {
				MonoBehaviour.RunFrame();
			} else if (typed.Trim() == "quit") {
				return;
			} else {
				Console.WriteLine(Line(typed));
			}
		}
	}

	public static void Start()
	{
		SceneManager.Builder = Build;
		SceneManager.LoadScene("StartScene");
		MonoBehaviour.RunFrame();
	}

	// Takes a typed line as a click, runs a frame and returns what the screen then shows.
	public static string Line(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		if (words.Length == 3 && words[0] == "cake" && int.TryParse(words[1], out int c) && int.TryParse(words[2], out int r)) {
			if (Board().TryGetValue((c, r), out var cake)) {
				cake.GetComponent<Cake>().CakeClick();
			} else {
				said = "no cake at column " + c + ", row " + r + "\n";
			}
		} else if (words.Length == 1 && OnClick.ContainsKey(words[0])) {
			var button = GameObject.Find(words[0]);
			if (button != null) {
				OnClick[words[0]](button);
			} else {
				said = words[0] + " is not on screen\n";
			}
		} else if (words.Length > 0) {
			said = "type a button's name, cake C R, an empty line or quit\n";
		}
		MonoBehaviour.RunFrame();
		return said + Show();
	}

	// The scene's name, its visible texts, the buttons that can be clicked and the board.
	public static string Show()
	{
		var screen = new StringBuilder("== " + SceneManager.Active + "\n");
		var shown = GameObject.All.Where(g => g.activeInHierarchy).ToList();
		foreach (var g in shown.Where(g => g.GetComponent<Text>() != null)) {
			screen.Append(g.name + ": " + g.GetComponent<Text>().text + "\n");
		}
		screen.Append("buttons: " + string.Join(" ", shown.Where(g => OnClick.ContainsKey(g.name)).Select(g => g.name)) + "\n");
		if (SceneManager.Active == "GameScene") {
			// A cake shows its sprite as K_S, with * where its frame is cake_selected.
			var board = Board();
			screen.Append("   " + string.Concat(Enumerable.Range(1, 10).Select(c => c.ToString().PadLeft(6))) + "\n");
			for (int r = 1; r <= 10; r++) {
				screen.Append(r.ToString().PadLeft(3));
				for (int c = 1; c <= 10; c++) {
					string cell = "";
					if (board.TryGetValue((c, r), out var cake)) {
						bool selected = cake.transform.GetChild(0).GetComponent<Image>().sprite?.name == "cake_selected";
						cell = (selected ? "*" : "") + cake.GetComponent<Image>().sprite.name.Substring("cake_".Length);
					}
					screen.Append(cell.PadLeft(6));
				}
				screen.Append("\n");
			}
		}
		return screen.ToString();
	}

	// The cakes in Container by the column and row (1 to 10) where they stand on screen.
	private static Dictionary<(int, int), GameObject> Board()
	{
		return GameObject.All.Where(g => g.transform.parent != null && g.transform.parent.gameObject.name == "Container")
			.ToDictionary(g => ((int)Math.Round((g.transform.localPosition.x + Global.CakePositionX) / Global.CakeSize) + 1,
				(int)Math.Round((Global.CakePositionY - g.transform.localPosition.y) / Global.CakeSize) + 1));
	}

	private static void Build(string scene)
	{
		if (scene == "StartScene") {
			new GameObject("InitStart", typeof(InitStart));
			var bgm = new GameObject("BgmAudio", typeof(AudioSource), typeof(NotDestroy)).GetComponent<AudioSource>();
			bgm.loop = true;
			bgm.Play();
			new GameObject("EffectAudio", typeof(AudioSource), typeof(NotDestroy));
			new GameObject("StartButton", typeof(StartButton));
			new GameObject("HelpButton", typeof(HelpButton));
			new GameObject("InfoButton", typeof(InfoButton));
			var dialog = new GameObject("InfoDialog");
			Child(dialog, "InfoTitleText", typeof(Text));
			Child(dialog, "InfoContentText", typeof(Text));
			Child(dialog, "CloseButton", typeof(CloseButton));
		} else if (scene == "GameScene") {
			// The prefab stays outside Container, so it is not on the board.
			var prefab = new GameObject("Cake", typeof(Image), typeof(Cake));
			Child(prefab, "Frame", typeof(RectTransform), typeof(Image)).GetComponent<Image>().sprite = Resources.Load("cake_border", typeof(Sprite)) as Sprite;
			new GameObject("InitGame", typeof(InitGame)).GetComponent<InitGame>().CakePrefab = prefab;
			new GameObject("Container");
			new GameObject("CanLinkNum", typeof(Text));
			new GameObject("TimeNum", typeof(Text));
			new GameObject("RemainNum", typeof(Text)).GetComponent<Text>().text = "50";
			new GameObject("PauseButton", typeof(PauseButton));
			new GameObject("NoticeButton", typeof(NoticeButton));
			var pause = new GameObject("PausePanel");
			Child(pause, "ResumeButton", typeof(ResumeButton));
			Child(pause, "ReplayButton", typeof(ReplayButton));
			var end = new GameObject("EndPanel");
			Child(end, "EndContent", typeof(Text));
			Child(end, "ReplayButton", typeof(ReplayButton));
		}
	}

	private static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		var child = new GameObject(name, types);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
