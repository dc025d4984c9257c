using Song.Unity.GameObjects;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game's own framework carries, through the game: the form back stack
/// (pages hiding pages, fixed forms closing with their page, ReverseChange freezing, OnFront)
/// and pools. Key-values are read through the other tests: listeners by the settings icons
/// and the HUD of a new run, saved and per-run values by the crash and saved-progress tests.
/// </summary>
public class FrameworkTests
{
	[Fact]
	public void PagesDialoguesAndFixedFormsFollowTheBackStack()
	{
		using var game = new GameRun();
		string skin = game.Do("tap btn_equip");
		Assert.Contains("btn_back", skin);
		Assert.DoesNotContain("PageMain", skin);             // a page hides the page under it
		game.Do("tap btn_road_tail");                        // no car on show: back leaves at once
		string main = game.Do("back");
		Assert.Contains("PageMain", main);
		Assert.DoesNotContain("btn_back", main);             // its fixed forms close with it
		Assert.DoesNotContain("btn_next", main);
		Assert.Contains("PageMain", game.Do("tap btn_setting")); // a dialogue leaves it visible...
		Assert.DoesNotContain("PageSkin", game.Do("tap btn_equip")); // ...but frozen
		Assert.Contains("DlgCredits", game.Do("tap yinyong_t"));
		string setting = game.Do("back");
		Assert.DoesNotContain("DlgCredits", setting);
		Assert.Contains("tongzhi_off", game.Do("tap tongzhi_t"));   // back on top and live again
		Assert.DoesNotContain("DlgSetting", game.Do("back"));
		Assert.Contains("PageSkin", game.Do("tap btn_equip"));      // the main page too
	}

	[Fact]
	public void PooledObjectsComeBackAndAnEmptyPoolGrows()
	{
		using var game = new GameRun();
		game.Inside(typeof(FrameworkTests), nameof(PoolsInside));
	}

	/// <summary>A map's barrier items come from pools and go back when it is released, its front road is in none.</summary>
	public static void PoolsInside(object host)
	{
		var mgr = ResourcesMgr.Instance;
		GameObject first = mgr.GetObj("EndPoint"), second = mgr.GetObj("EndPoint");
		Assert.NotSame(first, second);                       // a pool of one grows when empty
		Assert.True(second.activeSelf);
		mgr.ReleaseObj(first);
		Assert.False(first.activeSelf);
		Assert.Same(first, mgr.GetObj("EndPoint"));         // back in its pool, free again
		GameObject loose = mgr.LoadGo("CullFrontRoad");
		mgr.ReleaseObj(loose);                               // from no pool: destroyed
		EngineHost.Step(1);
		Assert.True(loose == null);
	}
}
