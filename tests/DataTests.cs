/*
 * Checks the game's SQLite store directly: one test edits a finished game's database and restarts
 * on the same folder to see progress kept while name and icon columns are rewritten, the other
 * saves quoted, SQL-like text through the game's model and reads it back whole.
 */
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>The game's SQLite data through GameModel: the upgrade rule and parameterised values.</summary>
public class DataTests
{
	internal static object Sql(string dataDir, string sql, params (string name, object value)[] values)
	{
		// Pooling is off so that disposing the connection closes the database file instead of
		// keeping it open in a pool.
		using var connection = new SqliteConnection("Data Source=" + Path.Combine(dataDir, "SpeedCar.db") + ";Pooling=False");
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		foreach (var (name, value) in values) command.Parameters.AddWithValue(name, value);
		return command.ExecuteScalar();
	}

	[Fact]
	public void SecondStartKeepsProgressAndRefreshesUpgradeColumns()
	{
		string dir;
		using (var game = new GameRun())
			dir = game.DataDir;
		// Level 2 is marked complete and car 2 owned, with stale text in their name, icon and
		// count columns for the restart to replace.
		Sql(dir, "UPDATE ClassicLevel SET complete = $on, name = $old WHERE id = $level;"
			+ "UPDATE CarConfig SET unlock = $on, isCheck = $on, iconName = $old, unlockCount = $on WHERE id = $car",
			("$on", 1), ("$old", "OLD"), ("$level", "classic_2"), ("$car", "car_2"));

		using var again = new GameRun(dir);
		Assert.Contains("Label_jiangbei \"1/6\"", again.Screen);
		Assert.Contains("Label_che \"3/7\"", again.Screen);
		Assert.DoesNotContain("icon_new", again.Screen);
		Assert.Equal("LEVEL 2", Sql(dir, "SELECT name FROM ClassicLevel WHERE id = $id", ("$id", "classic_2")));
		Assert.Equal("icon_car_2|300", Sql(dir, "SELECT iconName || '|' || unlockCount FROM CarConfig WHERE id = $id", ("$id", "car_2")));
	}

	[Fact]
	public void SavedTextWithQuotesComesBackWhole()
	{
		using var game = new GameRun();
		game.Inside(typeof(DataTests), nameof(SaveQuotedCar));
		// SQLite returns integers as long, hence the cast and 1L.
		Assert.Equal((1L, Quoted), ((long)Sql(game.DataDir, "SELECT unlock FROM CarConfig WHERE id = $id", ("$id", "car_2")),
			Sql(game.DataDir, "SELECT unlockContext FROM CarConfig WHERE id = $id", ("$id", "car_2"))));
		// A count that still comes back shows the table survived the saved text.
		Assert.Equal(4L, Sql(game.DataDir, "SELECT COUNT(*) FROM CarConfig"));
	}

	const string Quoted = "it's \"car\"'); DROP TABLE CarConfig; --";

	/// <summary>Saves car_2 owned with a quoted, SQL-like text through the game's own model.</summary>
	public static void SaveQuotedCar(object host)
	{
		var car = GameModel.Instance.GetCar("car_2");
		car.unlock = true;
		car.unlockContext = Quoted;
		GameModel.Instance.model.Update(car);
	}
}
