using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheMainPageWithTheSavedCounts()
	{
		using var game = new GameRun();
		Assert.Contains("PageMain", game.Screen);
		Assert.Contains("lb_best_score \"0\"", game.Screen);
		Assert.Contains("Label_jiangbei \"0/6\"", game.Screen);
		Assert.Contains("Label_che \"2/7\"", game.Screen);
		Assert.Contains("lb_num_coin \"0\"", game.Screen);
	}
}
