/*
 * Plays the game end to end through Host. Each test rebuilds the start scene, sends typed lines
 * through Host.Line (one frame per line) and runs extra frames where the clock must move. It then
 * checks what a player would see (the Text components, the clip on EffectAudio, each cake's frame
 * sprite) together with the Global and Logic statics the scripts share. Those statics and
 * GameObject.All outlive a test, so every test begins with Open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test drives the game as a player does: the example's scenes, typed lines and frames.
public class JobTests
{
	/// <summary>
	/// Destroys every root object, kept ones too, because Destroy ignores the kept flag that
	/// LoadScene honours; otherwise the old BgmAudio and EffectAudio would stay in All ahead of the
	/// new ones and Find would return them first.
	/// </summary>
	private static void Open()
	{
		foreach (var g in GameObject.All.Where(g => g.transform.parent == null).ToArray()) {
			UnityEngine.Object.Destroy(g);
		}
		Host.Start();
	}

	/// <summary>
	/// The frame that Host.Line runs after the click starts the GameScene scripts, so the board is
	/// dealt before the test looks.
	/// </summary>
	private static void NewGame()
	{
		Open();
		Host.Line("StartButton");
	}

	/// <summary>
	/// Sends the cake's Map X and Y as column and row; Host finds the cake again from its
	/// localPosition, so a tap only lands when the two agree.
	/// </summary>
	private static void Tap(GameObject cake) => Host.Line("cake " + Global.Map[cake].X + " " + Global.Map[cake].Y);

	/// <summary>
	/// Ten frames with no typed line, giving Update the chance to notice a deadline the test has
	/// moved into the past.
	/// </summary>
	private static void Frames()
	{
		for (int i = 0; i < 10; i++) {
			MonoBehaviour.RunFrame();
		}
	}

	/// <summary>
	/// Find skips inactive objects, so reading a hidden Text throws instead of returning its text.
	/// </summary>
	private static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
	private static string Sound => GameObject.Find("EffectAudio").GetComponent<AudioSource>().clip.name;
	/// <summary>
	/// Child 0 is the Frame object made with the prefab: cake_border when plain, cake_selected when
	/// chosen.
	/// </summary>
	private static string Frame(GameObject cake) => cake.transform.GetChild(0).GetComponent<Image>().sprite.name;
	/// <summary>
	/// Only Container's children count, which leaves out the prefab.
	/// </summary>
	private static List<GameObject> Board() => GameObject.All.Where(g => g.transform.parent != null && g.transform.parent.gameObject.name == "Container").ToList();

	[Fact]
	public void OpeningHidesTheDialogLoadsSoundsAndKeepsTheAudio()
	{
		Open();
		Assert.False(Global.InfoDialog.activeSelf);
		Assert.Equal(new[] { "BtnClick", "Link", "Lose", "Win" }, new[] { "btnClick", "link", "lose", "win" }.Select(k => Global.Musics[k].name));
		Assert.True(Global.Bgm == GameObject.Find("BgmAudio").GetComponent<AudioSource>() && Global.Bgm.isPlaying);
		Host.Line("StartButton");
		Assert.Equal("GameScene", SceneManager.Active);
		Assert.All(new[] { "BgmAudio", "EffectAudio", "InitStart" }, name => Assert.NotNull(GameObject.Find(name)));
	}

	[Fact]
	public void RulesAndAboutOpenTheDialogAndCloseHidesIt()
	{
		Open();
		Host.Line("HelpButton");
		Assert.Equal("规则", Shown("InfoTitleText"));
		Assert.StartsWith("选择一对相同蛋糕的卡片", Shown("InfoContentText"));
		Assert.Equal("BtnClick", Sound);
		Host.Line("InfoButton");
		Assert.Equal("关于", Shown("InfoTitleText"));
		Assert.StartsWith("eltator@2017", Shown("InfoContentText"));
		Host.Line("CloseButton");
		Assert.Null(GameObject.Find("InfoDialog"));
	}

	[Fact]
	public void StartDealsEvenGroupsOfAHundredCakesAndCountsThePairs()
	{
		NewGame();
		var board = Board();
		Assert.Equal(100, board.Count);
		// Every sprite kind appears an even number of times, so each cake has a partner of its
		// kind.
		Assert.All(board.GroupBy(g => g.GetComponent<Image>().sprite.name), kind => Assert.Equal(0, kind.Count() % 2));
		var cakes = Global.Map.Values.ToList();
		int pairs = 0;
		for (int i = 0; i < cakes.Count; i++) {
			for (int j = i + 1; j < cakes.Count; j++) {
				// Cleared before each CanLink, as LinkRuleTests does too.
				Logic.Result = false;
				if (cakes[i].KindId == cakes[j].KindId && cakes[i].SubKindId == cakes[j].SubKindId && Logic.CanLink(cakes[i].X, cakes[i].Y, cakes[j].X, cakes[j].Y)) {
					pairs++;
				}
			}
		}
		Assert.Equal(pairs.ToString(), Shown("CanLinkNum"));
		Assert.Equal("50", Shown("RemainNum"));
		// Either reading passes, since a second may tick over between the deal and the check.
		Assert.Contains(Shown("TimeNum"), new[] { "299秒", "300秒" });
	}

	[Fact]
	public void AtTheDeadlineTheGameStopsAndReplayLeavesTheEndPanel()
	{
		NewGame();
		// A deadline one second past; the frames that follow must end the game as a loss.
		Global.GameTime = DateTime.Now.AddSeconds(-1);
		Frames();
		Assert.False(Global.IsPlaying);
		Assert.Equal("时间到，再来一次吧!", Shown("EndContent"));
		Assert.Equal("Lose", Sound);
		Host.Line("ReplayButton");
		Assert.Equal("StartScene", SceneManager.Active);
	}

	[Fact]
	public void EqualLinkableCakesVanishAndOtherTapsOnlyClearTheFrames()
	{
		NewGame();
		var pair = Global.CanLinkList[0];
		Tap(pair.Cake1);
		Assert.Equal("cake_selected", Frame(pair.Cake1));
		Tap(pair.Cake2);
		// Destroyed objects compare equal to null, so this checks that both cakes were destroyed.
		Assert.True(pair.Cake1 == null && pair.Cake2 == null);
		Assert.Equal(98, Board().Count);
		Assert.Equal("49", Shown("RemainNum"));
		Assert.Equal("Link", Sound);

		var cakes = Global.Map.Values.Where(c => c.Cake != null).ToList();
		var a = cakes[0];
		var other = cakes.First(c => c.KindId != a.KindId || c.SubKindId != a.SubKindId);
		Tap(a.Cake);
		Tap(other.Cake);
		Assert.Equal(new[] { "cake_border", "cake_border" }, new[] { Frame(a.Cake), Frame(other.Cake) });
		// the pending cake of a mismatch shows its frame when it is tapped again
		Tap(a.Cake);
		Assert.Equal("cake_selected", Frame(a.Cake));
		Tap(a.Cake);
		Assert.Equal("cake_border", Frame(a.Cake));
		Assert.Null(Global.LastSelectedCake);

		// Finds a same-kind pair that is missing from CanLinkList; tapping it must clear both
		// frames and remove nothing.
		var blocked = cakes.SelectMany(c => cakes.Where(d => d.KindId == c.KindId && d.SubKindId == c.SubKindId && d != c), (c, d) => (c, d))
			.First(p => !Global.CanLinkList.Any(l => l.Cake1 == p.c.Cake && l.Cake2 == p.d.Cake || l.Cake1 == p.d.Cake && l.Cake2 == p.c.Cake));
		Tap(blocked.c.Cake);
		Tap(blocked.d.Cake);
		Assert.Equal(new[] { "cake_border", "cake_border" }, new[] { Frame(blocked.c.Cake), Frame(blocked.d.Cake) });
		Assert.Equal("49", Shown("RemainNum"));
	}

	[Fact]
	public void WhenNoPairIsLeftTheEndPanelTellsAWinOnlyOnAnEmptyBoard()
	{
		NewGame();
		// At most 50 pairs exist, and the loop stops as soon as the game ends, which may leave
		// unlinkable cakes behind.
		for (int i = 0; i < 50 && Global.IsPlaying; i++) {
			var pair = Global.CanLinkList[0];
			Tap(pair.Cake1);
			Tap(pair.Cake2);
		}
		Assert.Empty(Global.CanLinkList);
		bool won = Shown("RemainNum") == "0";
		Assert.Equal(won, Board().Count == 0);
		Assert.Equal(won ? "棒棒哒~再来一次吧!" : "没有可以连线的蛋糕了。没关系，再来一次吧!", Shown("EndContent"));
		Assert.Equal(won ? "Win" : "Lose", Sound);
	}

	[Fact]
	public void HintFramesTheFirstLinkablePair()
	{
		NewGame();
		Host.Line("NoticeButton");
		Assert.Equal("cake_selected", Frame(Global.CanLinkList[0].Cake1));
		Assert.Equal("cake_selected", Frame(Global.CanLinkList[0].Cake2));
	}

	[Fact]
	public void PauseStopsTapsAndTheClockAndResumeSetsANewDeadline()
	{
		NewGame();
		Host.Line("PauseButton");
		Assert.NotNull(GameObject.Find("PausePanel"));
		Assert.False(Global.Bgm.isPlaying);
		var cake = Global.CanLinkList[0].Cake1;
		// While paused, a tap must not select the cake.
		Tap(cake);
		Assert.Equal("cake_border", Frame(cake));
		Global.GameTime = DateTime.Now.AddSeconds(-1);
		Frames();
		Assert.Null(GameObject.Find("EndPanel"));
		Host.Line("ResumeButton");
		Assert.Null(GameObject.Find("PausePanel"));
		Assert.True(Global.IsPlaying && Global.Bgm.isPlaying);
		// Resume sets a deadline about 300 seconds ahead, not the time that was left.
		Assert.InRange((Global.GameTime - DateTime.Now).TotalSeconds, 290, 300);
	}

	[Fact]
	public void ReplayDropsTheKeptAudioAndANewGameStarts()
	{
		NewGame();
		var bgm = Global.Bgm;
		Host.Line("PauseButton");
		Host.Line("ReplayButton");
		Assert.Equal("StartScene", SceneManager.Active);
		// The old audio source was destroyed, so it now compares equal to null.
		Assert.True(bgm == null);
		Assert.True(Global.Bgm == GameObject.Find("BgmAudio").GetComponent<AudioSource>());
		Host.Line("StartButton");
		Assert.Equal(100, Board().Count);
		Assert.Equal("50", Shown("RemainNum"));
	}
}
