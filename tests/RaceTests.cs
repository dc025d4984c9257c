/*
 * Plays race mode, which is switched on per run by Release.raceMode=true, from btn_race_mode
 * through to its end. One test checks that both cars move and that going home from pause allows
 * another race. The other two tap to start and then either drive straight to rank 1 and fx_win, or
 * steer away at set times and finish with fx_lose.
 */
using Control;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void RaceButtonStartsARaceWhereBothCarsDriveAndPauseGoesHomeForTheNext()
	{
		using var game = new GameRun(null, "Release.raceMode=true");
		game.Do("tap btn_race_mode");
		game.WaitFor("lb_tap_to_start");
		// The tap on collider_bg starts the race, and the start prompt goes away.
		Assert.DoesNotContain("lb_tap_to_start", game.Do("tap collider_bg"));
		game.Inside(typeof(RaceTests), nameof(BothCarsMove));
		game.Do("tap btn_pause");
		Assert.Contains("PageMain", game.Do("tap pause_home") + game.Do("wait 1"));
		game.Do("tap btn_race_mode");
		game.WaitFor("lb_tap_to_start");
	}

	public static void BothCarsMove(object host)
	{
		// Runs inside the game. It samples the player's follower distance and the AICar's z
		// position, runs the engine two seconds, and expects each to grow by more than 10.
		var car = GameManager.Instance.Car;
		var ai = GameObject.Find("AICar").transform;
		float carFrom = car.follower.curDistance, aiFrom = ai.position.z;
		EngineHost.RunSeconds(2);
		Assert.True(car.follower.curDistance > carFrom + 10, "player car stands still");
		Assert.True(ai.position.z > aiFrom + 10, "AI car stands still");
	}

	[Fact]
	public void TakingGasAndSpeedUpPassesTheRivalAndWinsAtTheEndPoint()
	{
		using var game = new GameRun(null, "Release.raceMode=true");
		game.Do("tap btn_race_mode");
		game.WaitFor("lb_tap_to_start");
		game.Do("tap collider_bg");
		Assert.Contains("lb_rank \"RANK 2\"", game.Do("wait 3"));
		Assert.Contains("lb_rank \"RANK 1\"", game.Do("wait 4"));
		string screen = game.Do("wait 13");
		Assert.Contains("fx_win", screen);
		Assert.Contains("PageMain", screen);
	}

	[Fact]
	public void SteeringAroundGasAndSpeedUpArrivesSecondAndLoses()
	{
		using var game = new GameRun(null, "Release.raceMode=true");
		game.Do("tap btn_race_mode");
		game.WaitFor("lb_tap_to_start");
		game.Do("tap collider_bg");
		// The timing matters. Steering at 2.95 s and again 4.5 s later moves the car past what the
		// straight drive picks up, leaving it second.
		game.Do("wait 2.95");
		game.Do("steer -160");
		game.Do("wait 4.5");
		Assert.Contains("lb_rank \"RANK 2\"", game.Do("steer 320"));
		string screen = game.Do("wait 12");
		Assert.Contains("fx_lose", screen);
		Assert.DoesNotContain("fx_win", screen);
		Assert.Contains("PageMain", screen);
	}
}
