using Control;
using game.mode;
using SpeedCar.FingerInput;
using UnityEngine;
using Xunit;

/// <summary>
/// Endless run, crash, revive and pause played through the host, and the item rules
/// driven with the real car over the first map (map_1: at 40 blue middle, yellow left, red right;
/// coins at 160-172; a blue special at 200; blue right at 260; the empty barrier at 290; changes at
/// 400, red on the left).
/// </summary>
public class EndlessTests
{
	static GameRun StartRun()
	{
		var game = new GameRun();
		game.Do("tap Main_bg");
		game.Do("tap tutor_bg");
		return game;
	}

	[Fact]
	public void SteeredRunScoresCombosCoinsAndRoads()
	{
		using var game = StartRun();
		Assert.Contains("endless_level_circle \"ROAD 0\"", game.Screen);
		// Past the special at 200: 1 + 1 + combo 2, three coins, the special's rating floats.
		var screen = game.Do("wait 3.6");
		Assert.Contains("endless_level_score \"4\"", screen);
		Assert.Contains("lb_num_coin \"3\"", screen);
		Assert.Contains("label_score_02_good", screen);
		// Steered right onto the blue barrier at 260, which the middle lane would miss.
		game.Do("steer 160");
		screen = game.Do("wait 1");
		Assert.Contains("endless_level_score \"6\"", screen);
		Assert.DoesNotContain("label_score_02_miss", screen);
		game.Do("steer -160");
		Assert.Contains("endless_level_circle \"ROAD 1\"", game.Do("wait 2.5"));
	}

	[Fact]
	public void CrashShowsResultSavesBestAndGoesHomeToAFreshRun()
	{
		using var game = StartRun();
		// Unsteered: 7 points on the first road, then yellow into the blue barrier of the next.
		var screen = game.WaitFor("PageRevive");
		Assert.Contains("label_revive_shuzi \"7\"", screen);
		Assert.Contains("label_revive_quan \"ROAD 1\"", screen);
		Assert.Contains("revive_new_best_score", screen);
		Assert.Contains("revive_reward_count \"+10\"", screen);
		Assert.Equal(("7", "13"), (game.Saved("endless_best_score"), game.Saved("gold_count")));
		Assert.Null(game.Saved("level_score")); // per-run values are not saved
		game.Do("tap btn_revive_retry");
		Assert.Contains("lb_best_score \"7\"", game.Do("wait 1"));
		game.Do("back"); // claims the daily bonus offered after a finished run
		// The next run starts afresh (the per-run values cleared, the HUD hearing it), and back does not leave it for the main page.
		Assert.Contains("endless_level_circle \"ROAD 0\"", game.Do("tap Main_bg"));
		screen = game.Do("back");
		Assert.Contains("PageInGameEndless", screen);
		Assert.DoesNotContain("PageMain", screen);
	}

	[Fact]
	public void VideoReviveGivesInvincibilityForThreeSecondsAfterTheTap()
	{
		using var game = StartRun();
		game.Do("ad");
		var screen = game.WaitFor("btn_revive_video_AD");
		Assert.Contains("revive_xutiao_02", screen);
		Assert.Contains("revive_level_bg", game.Do("tap btn_revive_video_AD"));
		game.Do("tap revive_level_bg");
		// Every map has a barrier of another colour than its wide change on the right at 130.
		game.Do("steer 160");
		screen = game.Do("wait 2");
		Assert.Contains("PageInGameEndless", screen);
		Assert.Contains("endless_level_score \"7\"", screen);
		Assert.Equal("1", game.Saved("revive_count"));
		// Once invincibility ends the right lane crashes again, and the trail is whole.
		game.WaitFor("btn_revive_retry", 8);
		game.Inside(typeof(EndlessTests), nameof(TrailIsWhole));
	}

	public static void TrailIsWhole(object host) =>
		Assert.Equal(1f, GameManager.Instance.Car.tail.GetComponent<MeshRenderer>().material.GetFloat("_Alpha"));

	[Fact]
	public void PauseFreezesTheRunAndResumesOrGoesHome()
	{
		using var game = StartRun();
		game.Do("wait 3.6");
		game.Do("steer 160");
		Assert.Contains("pause_play", game.Do("tap btn_pause"));
		game.Do("steer -160"); // not read while paused
		Assert.Contains("pause_home", game.Do("wait 3"));
		// Frozen, and still in the right lane: the blue barrier at 260 there scores after play.
		Assert.Contains("endless_level_score \"4\"", game.Do("tap pause_play"));
		Assert.Contains("endless_level_score \"6\"", game.Do("wait 1"));
		game.Do("tap btn_pause");
		game.Do("tap pause_home");
		Assert.Contains("Main_bg", game.Do("wait 1"));
	}

	[Fact]
	public void ItemsScoreChangeColourOrCrashByTheirRules()
	{
		using var game = StartRun();
		game.Inside(typeof(EndlessTests), nameof(ItemRulesBody));
	}

	public static void ItemRulesBody(object host)
	{
		var h = (GameHost)host;
		var gm = GameManager.Instance;
		// colour, offset, from, seconds, score, colour after, still playing, invincible
		var cases = new (ColorState, float, float, float, int, ColorState, bool, bool)[]
		{
			// special (combo 2), gas, miss of the blue on the right (combo 1), empty: 2 + 1
			(ColorState.BLUE, 0, 195, 2f, 3, ColorState.BLUE, true, false),
			(ColorState.RED, 0, 285, 0.3f, 1, ColorState.RED, true, false), // empty scores any colour
			(ColorState.BLUE, -3, 395, 0.3f, 0, ColorState.RED, true, false), // change
			(ColorState.BLUE, -3, 35, 0.3f, 0, ColorState.BLUE, true, true), // invincible
			(ColorState.BLUE, -3, 35, 0.3f, 0, ColorState.BLUE, false, false), // other colour
		};
		foreach (var (colour, offset, from, seconds, score, after, playing, invincible) in cases)
		{
			gm.ChangeGameMode(EndlessModeController.Instance);
			gm.StartGame();
			gm.Car.apperance.ChangeColorState(colour);
			SpeedCarFingerInput.Instance.offset = offset;
			gm.Car.follower.SetDistance(from);
			gm.Unvincible = invincible;
			EngineHost.RunSeconds(seconds);
			// A crash closes the HUD.
			var screen = h.Execute("screen");
			Assert.Contains(playing ? "endless_level_score \"" + score + "\"" : "fx_boom", screen);
			Assert.Equal(playing, screen.Contains("PageInGameEndless"));
			Assert.Equal(after, gm.Car.apperance.ColorState);
		}
	}
}
