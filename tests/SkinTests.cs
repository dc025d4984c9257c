/*
 * Walks the skin page: browsing cars and road/tail pairs, buying, using, one rewarded video, the
 * not-enough-gold path, the car that the third login unlocks, and a pair that shows as not in use.
 * Many expectations span several lines of screen text, so each one pins the labels, their order
 * and their indentation under one parent.
 */
using UnityEngine;
using Xunit;

public class SkinTests
{
	[Fact]
	public void ShopBrowsesBuysUsesPaysTheVideoOnceAndGoesBack()
	{
		// With 700 coins, the 500 road pair is bought, leaving 200. The video adds 50 to reach
		// 250, which is too little for the 300 car.
		using var game = new GameRun(GameRun.Seed(null, ("gold_count", 700)));
		Assert.Contains("label_skin_02_shuliang \"1/4\"\n  skin_02_huan_01\n  skin_02_huan_02\n  label_skin_02_used", game.Do("tap btn_equip"));
		Assert.Contains("\"4/4\"", game.Do("tap skin_02_huan_01"));
		// The drag on skin_02_beijing moves the list back from 4/4 to 1/4.
		Assert.Contains("\"1/4\"", game.Do("drag skin_02_beijing -200"));
		Assert.Contains("label_skin_02_che \"ROAD\"\n    label_skin_02_shuliang \"1/3\"", game.Do("tap btn_road_tail"));
		Assert.Contains("label_skin_02_shiyong \"500\"", game.Do("tap btn_next"));
		Assert.Contains("pifu (sprite: icon_rt_2)", game.Do("tap skin_02_jinbi"));
		Assert.Contains("label_skin_02_used", game.Do("tap Game_skin_use"));
		// The ad command comes before the reward button, and the coin total shows that the video
		// paid only once.
		game.Do("ad");
		game.Do("tap btn_reward_ad");
		Assert.Contains("lb_num_coin \"250\"", game.Do("wait 1"));
		game.Do("tap btn_car");
		Assert.Contains("label_skin_02_shiyong \"300\"", game.Do("tap btn_next"));
		Assert.Contains("DlgNotEnoughGold", game.Do("tap skin_02_jinbi"));
		Assert.Contains("DoodlePlatform toast: NOT ENOUGH GOLD", game.Log);
		Assert.DoesNotContain("DlgNotEnoughGold", game.Do("back"));
		game.Do("back");
		Assert.Contains("Label_che \"3/7\"", game.Do("wait 1"));
		// Coins and both skin choices are saved, so the next run inherits them.
		Assert.Equal(("250", "road_2", "tail_2"), (game.Saved("gold_count"), game.Saved("road_config"), game.Saved("tail_config")));
		game.Do("tap Main_bg");
		game.Do("tap tutor_bg");
		game.Inside(typeof(Check), nameof(Check.MapHasRoad2));
	}

	/// <summary>Checks run inside the game's load context.</summary>
	public static class Check
	{
		/// <summary>
		/// Runs inside the game and checks that the map's road material name starts with road_2,
		/// the road bought above.
		/// </summary>
		public static void MapHasRoad2(object host) =>
			Assert.StartsWith("road_2", Object.FindObjectOfType<Map>().Road.GetComponent<Renderer>().sharedMaterial.name);
	}

	[Fact]
	public void ThirdLoginUnlocksTheCounterCarWithItsDialogAndSortsItFirst()
	{
		using var game = new GameRun(GameRun.Seed(null, ("login_count", 2), ("level_finish_count", 1)));
		game.Do("back"); // claims the daily bonus; the reward follows half a second after the main page
		// While the skin page is open no unlock dialog shows; it appears within two seconds of
		// leaving the page.
		Assert.DoesNotContain("DlgNewSkinUnlock", game.Do("tap btn_equip") + game.Do("wait 1"));
		game.Do("tap btn_back");
		Assert.Contains("DlgNewSkinUnlock\n  pifu (sprite: icon_car_3)", game.Do("wait 2"));
		Assert.Contains("Label_che \"3/7\"", game.Screen); // car_4 (daily bonus) stays locked
		Assert.DoesNotContain("tutor_bg", game.Do("tap Main_bg"));
		game.Do("tap Game_skin_use");
		Assert.Contains("\"2/4\"\n  skin_02_huan_01\n  skin_02_huan_02\n  label_skin_02_used", game.Do("tap btn_equip"));
		Assert.Contains("label_skin_02_shiyong \"300\"", game.Do("tap btn_next"));
		// The third car's counter reads 1/6 after a single claimed day.
		Assert.Contains("label_skin_02_xuetiao \"DAILY BONUS DAY 6\"\n  skin_02_xuetiao_01\n    label_skin_02_xuetiao_count \"1/6\"", game.Do("tap btn_next")); // day 1 claimed
	}

	[Fact]
	public void APairSharingOnlyTheRoadIsNotInUseAndACounterAtZeroShowsItsTarget()
	{
		// The seeded road and tail come from different pairs.
		using var game = new GameRun(GameRun.Seed(null, ("road_config", "road_2"), ("tail_config", "tail_1")));
		game.Do("tap btn_equip");
		// The road_2 pair shows skin_02_shiyong, the use button, where an equipped pair would show
		// label_skin_02_used.
		Assert.Contains("label_skin_02_shuliang \"1/3\"\n  skin_02_huan_01\n  skin_02_huan_02\n  skin_02_shiyong\n", game.Do("tap btn_road_tail"));
		// a counter not raised yet still shows its target and text
		Assert.Contains("label_skin_02_xuetiao \"FINISH 5 RUNS\"\n  skin_02_xuetiao_01\n    label_skin_02_xuetiao_count \"0/5\"", game.Do("tap skin_02_huan_01"));
	}
}
