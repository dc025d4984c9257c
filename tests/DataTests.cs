using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>The game's SQLite data through GameModel: the upgrade rule and parameterised values.</summary>
public class DataTests
{
	static object Sql(string dataDir, string sql)
	{
		using var connection = new SqliteConnection("Data Source=" + Path.Combine(dataDir, "SpeedCar.db") + ";Pooling=False");
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		return command.ExecuteScalar();
	}

	[Fact]
	public void SecondStartKeepsProgressAndRefreshesUpgradeColumns()
	{
		string dir;
		using (var game = new GameRun())
			dir = game.DataDir;
		Sql(dir, "UPDATE ClassicLevel SET complete = 1, name = 'OLD' WHERE id = 'classic_2';"
			+ "UPDATE CarConfig SET unlock = 1, isCheck = 1, iconName = 'old', unlockCount = 1 WHERE id = 'car_2'");

		using var again = new GameRun(dir);
		Assert.Contains("Label_jiangbei \"1/6\"", again.Screen);
		Assert.Contains("Label_che \"3/7\"", again.Screen);
		Assert.DoesNotContain("icon_new", again.Screen);
		Assert.Equal("LEVEL 2", Sql(dir, "SELECT name FROM ClassicLevel WHERE id = 'classic_2'"));
		Assert.Equal("icon_car_2|300", Sql(dir, "SELECT iconName || '|' || unlockCount FROM CarConfig WHERE id = 'car_2'"));
	}

	const string Quoted = "it's \"car\"'); DROP TABLE CarConfig; --";

	[Fact]
	public void QuotedValuesRoundTripThroughGameModel()
	{
		string dir;
		using (var game = new GameRun())
		{
			dir = game.DataDir;
			game.Inside(typeof(DataTests), nameof(SaveQuotedCar));
		}
		using var again = new GameRun(dir);
		Assert.Contains("Label_che \"3/7\"", again.Screen);
		again.Inside(typeof(DataTests), nameof(ReadCarAfterRestart));
	}

	/// <summary>Saves car_2 owned with a quoted, SQL-like text and reads it back from the database.</summary>
	public static void SaveQuotedCar(object host)
	{
		var car = GameModel.Instance.GetCar("car_2");
		car.unlock = true;
		car.unlockContext = Quoted;
		GameModel.Instance.model.Update(car);
		Assert.Equal(Quoted, GameModel.Instance.GetCar("car_2").unlockContext);
	}

	/// <summary>After a restart the table is whole, the car still owned, its text column from the seed file.</summary>
	public static void ReadCarAfterRestart(object host)
	{
		var car = GameModel.Instance.GetCar("car_2");
		Assert.True(car.unlock);
		Assert.NotEqual(Quoted, car.unlockContext);
		Assert.Equal(4, GameModel.Instance.GetMaxCarCount());
	}
}
