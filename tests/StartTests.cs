/*
 * Checks a fresh start up to the main page, the tutorial before the first run only, the back key
 * on each page, the developer switches, and which sounds play under each setting. StartScreens
 * holds the screens shown while loading. HostStopped runs inside the game and checks that quitting
 * stopped the GameHost passed in as host.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The start, the first run, the back key, the developer switches and the sounds, played the way
/// the example host plays them.
/// </summary>
public class StartTests
{
	[Fact]
	public void TheLoadingBarFillsThenTheMainPageShowsBestScoreLevelsSkinsAndCoins()
	{
		using var game = new GameRun();
		// Takes every loading_progress value seen during the start. The first must be at most 0.5
		// and the last at least 0.9, so 0.2 then 1 passes. InvariantCulture reads the dot as the
		// decimal separator on any machine culture.
		var bar = Regex.Matches(game.StartScreens, @"loading_progress \(value: ([0-9.]+)\)");
		Assert.InRange(double.Parse(bar[0].Groups[1].Value, CultureInfo.InvariantCulture), 0, 0.5);
		Assert.InRange(double.Parse(bar[^1].Groups[1].Value, CultureInfo.InvariantCulture), 0.9, 1);
		Assert.DoesNotContain("PageLoading", game.Screen);
		Assert.Contains("lb_best_score \"0\"", game.Screen);
		Assert.Contains("Label_jiangbei \"0/6\"", game.Screen);
		Assert.Contains("Label_che \"2/7\"", game.Screen);
		Assert.Contains("lb_num_coin \"0\"", game.Screen);
		Assert.DoesNotContain("icon_new", game.Screen);
		Assert.DoesNotContain("btn_ad_test", game.Screen);
	}

	[Fact]
	public void TheTutorialComesBeforeTheFirstRunOnly()
	{
		string dir;
		using (var game = new GameRun())
		{
			dir = game.DataDir;
			string tutor = game.Do("tap Main_bg");
			Assert.Contains("FixedTutor", tutor);
			Assert.DoesNotContain("PageInGameEndless", tutor);
			Assert.Contains("PageInGameEndless", game.Do("tap tutor_bg"));
			// Waiting for the revive page lets the first run reach its end before dispose, so the
			// second start on this directory skips the tutorial.
			game.WaitFor("btn_revive_retry");
		}
		using (var game = new GameRun(dir))
		{
			game.Do("back"); // the daily bonus dialogue covers the main page
			string run = game.Do("tap Main_bg");
			Assert.Contains("PageInGameEndless", run);
			Assert.DoesNotContain("FixedTutor", run);
		}
	}

	[Fact]
	public void EscapeGoesBackAndOpensTheQuitPageOnTheMainPage()
	{
		using var game = new GameRun();
		// Escape on the main page opens PageQuit instead of going back, and btn_no returns to the
		// main page.
		Assert.Contains("PageQuit", game.Do("back"));
		Assert.Contains("PageMain", game.Do("tap btn_no"));
		// The skin page's back runs the car out first; a second Escape meanwhile is ignored.
		foreach (var (button, form, backs) in new[] { ("btn_setting", "DlgSetting", 1), ("btn_challenges", "PageChallenge", 1), ("btn_equip", "PageSkin", 2) })
		{
			Assert.Contains(form, game.Do("tap " + button));
			for (int i = 0; i < backs; i++) game.Do("back");
			Assert.Contains("PageMain", game.Screen);
			Assert.DoesNotContain(form, game.Screen);
			Assert.DoesNotContain("PageQuit", game.Screen);
		}
		Assert.Contains("PageQuit", game.Do("back"));
		game.Do("tap btn_yes");
		// btn_yes quits, which the host reports through its Stopped flag.
		game.Inside(typeof(StartTests), nameof(HostStopped));
	}

	public static void HostStopped(object host)
	{
		Assert.True(((GameHost)host).Stopped);
	}

	[Fact]
	public void DeveloperSwitchesShowTheirButtonsAndOverlays()
	{
		// Two developer switches are set for this run, which shows btn_ad_test and the trick
		// buttons a plain start hides.
		using var game = new GameRun(null, "DoodlePlatform.openAdTest=true", "Release.openUIDebug=true");
		Assert.Contains("DlgAdTest", game.Do("tap btn_ad_test"));
		game.Do("back");
		Assert.Contains("btn_skin_trick \"skin: on\"", game.Do("tap btn_skin_trick"));
		game.Do("tap btn_equip");
		Assert.Contains("skin_02_shiyong", game.Do("tap btn_next"));  // a car not bought: "use"
		game.Do("tap btn_back");
		game.Do("wait 1");
		Assert.Contains("btn_level_trick \"level: on\"", game.Do("tap btn_level_trick"));
		// With the level switch on, the challenge page shows six juxing_huang entries.
		Assert.Equal(6, Regex.Matches(game.Do("tap btn_challenges"), "juxing_huang").Count);
		game.Do("back");
		game.Do("tap Main_bg");
		Assert.Contains("lb_road_name \"map_1\"", game.Do("tap tutor_bg"));
	}

	[Fact]
	public void SoundsFollowTheSettings()
	{
		using var game = new GameRun();
		// The returned text ends with a sounds line listing what played, where - means nothing.
		Assert.EndsWith("sounds: fx_button\n", game.Do("tap btn_setting"));
		game.Do("tap yinyue_t");
		game.Do("tap Setting_Label_x");
		game.Do("tap Main_bg");
		string run = game.Do("tap tutor_bg");
		Assert.Contains("fx_start1", run);
		// With yinyue off, the run starts with fx_start1 but no m_bgm.
		Assert.DoesNotContain("m_bgm", run);
		game.Do("tap btn_pause");
		game.Do("tap pause_home");
		game.Do("wait 1");
		game.Do("tap btn_setting");
		game.Do("tap yinyue_t");
		game.Do("tap shengyin_t");
		game.Do("tap Setting_Label_x");
		game.Do("tap Main_bg");
		// After yinyue is turned back on and shengyin off, the start plays only m_bgm, and the
		// next two seconds play nothing new.
		Assert.EndsWith("sounds: m_bgm\n", game.Do("tap tutor_bg"));
		Assert.EndsWith("sounds: -\n", game.Do("wait 2"));
	}
}
