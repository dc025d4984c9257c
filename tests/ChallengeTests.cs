using System;
using System.Linq;
using Control;
using SpeedCar.FingerInput;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	/// <summary>The marks of each list item in order: o open, * star, g gift, e.g. "o*,o,,g,,".</summary>
	static string Marks(string screen) => string.Join(",", screen.Split("ClassicLevelItem(Clone)").Skip(1).Select(item =>
		(item.Contains("juxing_huang") ? "o" : "") + (item.Contains("xingxing") ? "*" : "") + (item.Contains("juxing_liwu") ? "g" : "")));

	/// <summary>Main page → list → the k-th level's info → start; returns at its HUD.</summary>
	static GameRun OpenLevel(int k, params string[] switches)
	{
		var game = new GameRun(null, switches);
		game.Do("tap btn_challenges");
		game.Do($"tap ClassicLevelItem(Clone)#{k}");
		game.Do("tap popup_05_anniu_02");
		game.WaitFor("classic_level_start");
		return game;
	}

	/// <summary>Lets the level run until its HUD goes: every HUD screen, the last one, the screen after.</summary>
	static (string huds, string last, string end) Drive(GameRun game)
	{
		string huds = "", last = "", s;
		for (int i = 0; i < 140 && (s = game.Do("wait 0.5")).Contains("PageInGameClassic"); i++)
		{
			huds += s;
			last = s;
		}
		return (huds, last, game.Do("wait 1"));
	}

	[Fact]
	public void ChallengeListOpensUnlockedLevelsIntoTheirHud()
	{
		using var game = new GameRun();
		var list = game.Do("tap btn_challenges");
		Assert.Equal("o,,,g,,", Marks(list)); // nothing completed: level 1 open, level 4 a gift
		Assert.DoesNotContain("DlgChallengeInfo", game.Do("tap ClassicLevelItem(Clone)#2"));
		Assert.Contains("PageMain", game.Do("tap Challenge_houtui"));
		game.Do("tap btn_challenges");
		var info = game.Do("tap ClassicLevelItem(Clone)#1");
		Assert.Contains("label_popup_05_shouji_01 \"LEVEL 1\"", info);
		Assert.Contains("label_popup_05_shouji_02 \"HIT 5 RED BARRIERS\"", info);
		Assert.EndsWith("sounds: -\n", game.Do("tap Challenge_houtui")); // under the dialogue: no back, no button sound
		Assert.Contains("PageLoading", game.Do("tap popup_05_anniu_02"));
		var hud = game.WaitFor("classic_level_start");
		Assert.Contains("classic_level_target_score \"HIT RED ONLY\"", hud);
		Assert.DoesNotContain("classic_level_count_down", hud); // not a time mode
		game.Do("tap btn_pause");
		Assert.Contains("classic_level_start", game.Do("tap pause_play")); // paused before the tap: still to begin
		hud = game.Do("tap classic_level_bg");
		Assert.Contains("classic_level_score \"[ffff00]0[-]/5\"", hud);
		Assert.DoesNotContain("classic_level_start", hud);
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelAndOpensTheNext()
	{
		using var game = OpenLevel(1);
		game.Do("tap classic_level_bg");
		// Past map_1's last blue barrier: left into the red change, right to the next road's first
		// red barrier, then the centre where its red barriers follow.
		game.Do("wait 7");
		game.Do("steer -160");
		game.Do("wait 0.3");
		game.Do("steer 320");
		game.Do("wait 0.5");
		game.Do("steer -160");
		var (_, last, end) = Drive(game);
		Assert.Contains("[ffff00]5[-]/5", last);
		Assert.Contains("PageChallengeWin", end);
		game.Do("tap complete_01_anniu02");
		game.WaitFor("\"CHANGE COLOUR\""); // the next level's HUD
		game.Do("tap classic_level_bg");
		// Straight on into the red change, then left after map_2's fourth red barrier: the green
		// change and, past the red special, the red change at the end.
		game.Do("wait 6.5");
		game.Do("steer -160");
		Assert.Contains("PageChallengeWin", Drive(game).end);
		game.Do("tap complete_01_anniu02");
		game.WaitFor("\"SCORE 20 IN TIME\"");
		game.Do("tap btn_pause");
		game.Do("tap pause_home");
		Assert.Equal("o*,o*,o,g,,", Marks(game.Do("wait 2"))); // two completed through next: levels 1 to 3 open
		Assert.Contains("Label_jiangbei \"2/6\"", game.Do("tap Challenge_houtui"));
	}

	[Fact]
	public void ACrashFailsTheLevelWithRetryHomeAndSkip()
	{
		using var game = OpenLevel(1);
		game.Do("tap classic_level_bg");
		var fail = game.WaitFor("btn_retry"); // straight on, the yellow car meets a blue barrier
		Assert.Contains("btn_home", fail);
		Assert.DoesNotContain("btn_skip_track", fail); // no video ad ready
		game.Do("tap btn_retry");
		Assert.Contains("\"HIT RED ONLY\"", game.WaitFor("classic_level_start"));
		game.Do("tap classic_level_bg");
		game.WaitFor("btn_home");
		game.Do("tap btn_home");
		Assert.Equal("o,,,g,,", Marks(game.Do("wait 2")));
		game.Do("tap ClassicLevelItem(Clone)#1");
		game.Do("tap popup_05_anniu_02");
		game.WaitFor("classic_level_start");
		game.Do("tap classic_level_bg");
		game.WaitFor("btn_retry");
		game.Do("ad");
		game.Do("tap btn_skip_track");
		Assert.Equal("o*,o,,g,,", Marks(game.Do("wait 2")));
	}

	[Theory]
	// Blue mode, straight on: the blue barrier and the specials score, the yellow barriers hit
	// do not; the crash fails.
	[InlineData(5, false, "[ffff00]3[-]/8", "fx_yellow3", "PageChallengeFail")]
	// Change mode, straight on: the two colour changes score, the red barriers hit do not.
	[InlineData(2, false, "[ffff00]2[-]/3", "fx_red4", "PageChallengeFail")]
	// Score 20 in 30 s, steering clear: the countdown runs out below the target.
	[InlineData(3, true, "\"00:00\"", "fx_newround", "PageChallengeFail")]
	// 2 laps in 60 s, steering clear: the second new road wins in time.
	[InlineData(6, true, "[ffff00]2[-]/2", "fx_newround", "PageChallengeWin")]
	public void EachModeScoresWinsAndFailsByItsRule(int level, bool steerClear, string lastHud, string heard, string end)
	{
		using var game = OpenLevel(level, "Release.unlockAllLevel=true");
		game.Do("tap classic_level_bg");
		if (steerClear) game.Inside(typeof(ChallengeTests), nameof(AddSteerClear));
		var run = Drive(game);
		Assert.Contains(lastHud, run.last);
		Assert.Contains(heard, run.huds);
		Assert.Contains(end, run.end);
	}

	public static void AddSteerClear(object host) => new GameObject("steerClear").AddComponent<SteerClear>();

	/// <summary>
	/// Steers every frame into the lane of the next row of items that holds nothing, else one that
	/// does not crash the car (no fence, no barrier or change of another colour).
	/// </summary>
	public class SteerClear : MonoBehaviour
	{
		void Update()
		{
			var car = GameManager.Instance.Car;
			var ahead = car.curLevelSection.spots.Where(s => s.item != null && s.at > car.follower.curDistance).ToList();
			if (ahead.Count == 0) return;
			float at = ahead.Min(s => s.at);
			int Cost(float lane) => ahead.Where(s => s.at == at && Math.Abs(s.x - lane) <= s.item.halfWidth + car.halfWidth)
				.Sum(s => s.item.kind == RoadItem.Kind.Fence || (s.item.kind == RoadItem.Kind.Barrier || s.item.kind == RoadItem.Kind.Change)
					&& !car.apperance.ColorState.IsSameColor(s.item.color) ? 100 : 1);
			SpeedCarFingerInput.Instance.offset = new[] { 0f, 3f, -3f }.OrderBy(Cost).First();
		}
	}
}
