/*
 * Drives scripted game runs to check the settings toggles, the daily bonus, the coin shop, the
 * rate prompt and progress kept across a restart. Each test builds a GameRun, sometimes on a
 * directory that GameRun.Seed fills with saved keys. It sends commands through Do and asserts on
 * the returned text, on Screen and Log, and on values read back with Saved. Several tests reopen
 * one directory in turn, so each later run starts from what the earlier ones stored. The daily
 * bonus test runs SkinRewards inside the game through Inside before it claims.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Settings, daily bonus, coin shop, rate prompt and saved progress.</summary>
public class MetaTests
{
	/// <summary>
	/// Unix seconds one day (86400) before the class initialises, as text. Seeding last_login_time
	/// with it makes the next start fall on a later day.
	/// </summary>
	static readonly string Yesterday = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 86400).ToString();

	/// <summary>
	/// Pulls the quoted value that follows name, e.g. name lb_num_coin and a line lb_num_coin "300"
	/// give 300.
	/// </summary>
	static string Label(string screen, string name) => Regex.Match(screen, name + " \"([^\"]*)\"").Groups[1].Value;

	[Fact]
	public void SettingsTogglesFlipTheirIconsAndReachThePlatform()
	{
		using var game = new GameRun();
		game.Do("tap btn_setting");
		Assert.Contains("lb_version \"v1.0.0\"", game.Screen);
		// Checking both that _off is present and that _on is absent catches a screen that shows
		// both icons at once.
		foreach (string toggle in new[] { "shengyin", "yinyue", "tongzhi", "zhengdong" })
		{
			game.Do("tap " + toggle + "_t");
			Assert.Contains(toggle + "_off", game.Screen);
			Assert.DoesNotContain(toggle + "_on", game.Screen);
		}
		// At least one toggle reaches the platform, which logs the notify call.
		Assert.Contains("DoodlePlatform notify: off", game.Log);
		Assert.Contains("credits_close", game.Do("tap yinyong_t"));
		game.Do("tap credits_close");
		Assert.DoesNotContain("DlgSetting", game.Do("tap Setting_Label_x"));
		// Starting a run goes through the tutorial screen before the level.
		game.Do("tap Main_bg");
		game.Do("tap tutor_bg");
		Assert.Contains("endless_level_score \"2\"", game.Do("wait 3")); // barriers hit with vibration off
		Assert.DoesNotContain("DoodlePlatform vibrate", game.Log);
	}

	[Fact]
	public void DailyBonusCountsFirstLoginOfADayAndPaysAfterAFinishedLevel()
	{
		// Login counts past the rate prompt (5) and the login car (3), so only the bonus shows.
		string dir = GameRun.Seed(null, ("login_count", 5), ("daily_count", 4), ("last_login_time", Yesterday));
		using (var game = new GameRun(dir))
		{
			Assert.DoesNotContain("DlgDailyBonus", game.Screen);
			Assert.Equal("5", game.Saved("daily_count"));
		}
		// Seed writes into the same directory, adding one finished level, and the next start then
		// shows the bonus with _05 as huang and _06 not.
		using (var game = new GameRun(GameRun.Seed(dir, ("level_finish_count", 1))))
		{
			Assert.Contains("DailyAward_richang_huang_05", game.Screen);
			Assert.DoesNotContain("DailyAward_richang_huang_06", game.Screen);
			// SkinRewards has to run before the claim, so that days 4 and 5 pay road_2 and tail_2,
			// which the two table queries then find unlocked.
			game.Inside(typeof(MetaTests), nameof(SkinRewards));
			game.Do("back");
			Assert.Contains("lb_num_coin \"300\"", game.Do("wait 1"));
			// DataTests.Sql hands back an object, so each unlock is cast to long before the pair
			// is compared.
			Assert.Equal((1L, 1L), ((long)DataTests.Sql(dir, "SELECT unlock FROM RoadConfig WHERE id = $id", ("$id", "road_2")),
				(long)DataTests.Sql(dir, "SELECT unlock FROM TailConfig WHERE id = $id", ("$id", "tail_2"))));
			Assert.Contains("Label_che \"3/7\"", game.Screen);
		}
		// Moving last_login_time back a day again makes this start a new day, so the bonus moves
		// on: _05 now shows as gou and _06 as huang.
		using (var game = new GameRun(GameRun.Seed(dir, ("last_login_time", Yesterday))))
		{
			Assert.Contains("DailyAward_richang_gou_05", game.Screen);
			Assert.Contains("DailyAward_richang_huang_06", game.Screen);
			game.Do("tap DailyAward_tanchuang_anniu");
			Assert.Contains("pifu (sprite: icon_car_4)", game.Do("wait 1"));
			Assert.DoesNotContain("DlgNewSkinUnlock", game.Do("tap Game_skin_ok") + game.Do("wait 2")); // one dialog
			Assert.Contains("Label_che \"4/7\"", game.Screen);
			// After this claim, claimed_count is saved as 6.
			Assert.Equal("6", game.Saved("claimed_count"));
		}
	}

	/// <summary>Makes the fourth and fifth daily rewards a road and a tail skin, kinds the dialog shows.</summary>
	public static void SkinRewards(object host)
	{
		// Edits the DailyBonus rows already loaded in GameModel in place, so the change lasts only
		// for this run.
		var rows = GameModel.Instance.model.SelectAll<jalriNor.Excel.DailyBonus>();
		rows.Find(row => row.id == "day_4").awardType = "road_2";
		rows.Find(row => row.id == "day_5").awardType = "tail_2";
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CoinShopOpensFromNotEnoughGoldAndPaysOnlyInTestMode(bool isTest)
	{
		// The extra argument sets GameConfig.isTest for this run, and the theory runs once with
		// each value.
		using var game = new GameRun(null, "GameConfig.isTest=" + isTest);
		game.Do("tap btn_equip");
		game.Do("tap btn_next");
		// Trying to buy the next car with no coins opens DlgNotEnoughGold, and its ok button leads
		// into the coin shop.
		Assert.Contains("DlgNotEnoughGold", game.Do("tap skin_02_jinbi"));
		game.Do("tap Popup_ok");
		Assert.Contains("Label_context_4 \"2000 COINS\"", game.Screen);
		Assert.Contains("Label_price_4 \"$9.99\"", game.Screen);
		// Items 4 and 5 pay only in test mode: coins become 2000, Shop_buy_5 gives way to
		// shop_noads and adfree is saved as 1. Otherwise nothing changes and adfree stays unset.
		game.Do("tap Shop_buy_4");
		game.Do("tap Shop_buy_5");
		Assert.Contains(isTest ? "lb_num_coin \"2000\"" : "lb_num_coin \"0\"", game.Do("wait 1"));
		Assert.Equal(isTest, game.Screen.Contains("shop_noads"));
		Assert.Equal(!isTest, game.Screen.Contains("Shop_buy_5"));
		Assert.Equal(isTest ? "1" : null, game.Saved("adfree"));
	}

	[Fact]
	public void RatePromptShowsOnListedLoginCountsUntilRated()
	{
		string dir = GameRun.Seed(null, ("login_count", 4));
		using (var game = new GameRun(dir))
		{
			Assert.Contains("DlgRate", game.Screen);
			// Closing with the x leaves rate unset, so the prompt can show again on a later listed
			// count.
			Assert.DoesNotContain("DlgRate", game.Do("tap RateUs_Label_x"));
			Assert.Null(game.Saved("rate"));
		}
		using (var game = new GameRun(GameRun.Seed(dir, ("login_count", 24))))
		{
			Assert.Contains("DlgRate", game.Screen);
			// Rating saves rate as 1, and with that set the start at login_count 99 shows no
			// prompt.
			game.Do("tap RateUs_tanchuang_anniu");
			Assert.Equal("1", game.Saved("rate"));
		}
		using (var game = new GameRun(GameRun.Seed(dir, ("login_count", 99))))
			Assert.DoesNotContain("DlgRate", game.Screen);
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		string coins, best;
		// One run short of the fifth finished run, which unlocks the road "FINISH 5 RUNS".
		var game = new GameRun(GameRun.Seed(null, ("level_finish_count", 4)));
		// back closes the opening dialog, then shengyin is switched off before the run so the
		// restart can check that it stayed off.
		foreach (string command in new[] { "back", "tap btn_setting", "tap shengyin_t", "tap Setting_Label_x", "tap Main_bg", "tap tutor_bg" })
			game.Do(command);
		game.WaitFor("Game_skin_ok"); // the crash finishes the fifth run: the road's dialog over the revive page
		game.Do("tap Game_skin_ok");
		game.Do("tap btn_revive_retry");
		// Coins and best score are read on the main page after the retry. The run is then disposed
		// by hand so that the second run opens the same DataDir only after the first has stopped.
		coins = Label(game.Do("wait 1"), "lb_num_coin");
		best = Label(game.Screen, "lb_best_score");
		Assert.NotEqual("0", best);
		game.Dispose();

		using var again = new GameRun(game.DataDir);
		Assert.Equal(coins, Label(again.Screen, "lb_num_coin"));
		Assert.Equal(best, Label(again.Screen, "lb_best_score"));
		Assert.Contains("Label_che \"3/7\"", again.Screen);
		// The newline and indentation in the expected text put icon_new under btn_equip on the
		// screen.
		Assert.Contains("btn_equip\n    icon_new", again.Screen);
		Assert.Contains("shengyin_off", again.Do("tap btn_setting"));
	}
}
