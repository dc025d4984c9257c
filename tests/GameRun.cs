using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json.Nodes;
using Xunit;

// Games share static state (singletons, settings), so each test runs its own game in a fresh
// AssemblyLoadContext; the environment variable for the data folder is process wide, so tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game started the way the example host starts it, with its own data folder. Commands and
/// screens cross the load context boundary as strings only.
/// </summary>
public sealed class GameRun : IDisposable
{
	static readonly string[] GameAssemblies = { "Assembly-CSharp", "Stubs", "SpeedCar", "Tests" };

	sealed class GameLoadContext : AssemblyLoadContext
	{
		public GameLoadContext() : base(isCollectible: true) { }

		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(GameAssemblies, name.Name) < 0) return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	readonly GameLoadContext context = new GameLoadContext();
	readonly object host;
	readonly MethodInfo execute;
	readonly TextWriter error = Console.Error;
	readonly StringWriter log = new StringWriter();

	public string DataDir { get; }
	public string Screen { get; private set; }

	/// <summary>The screens the host printed while the game started (the loading page).</summary>
	public string StartScreens { get; }

	/// <summary>What the game logged (Debug.Log writes to standard error), e.g. "DoodlePlatform toast: ...".</summary>
	public string Log => log.ToString();

	/// <summary>Starts a game; a null folder means a new, empty one.</summary>
	public GameRun(string dataDir = null, params string[] switches)
	{
		DataDir = dataDir ?? Seed(null);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataDir);
		Console.SetError(log);
		var hostType = context.LoadFromAssemblyName(new AssemblyName("SpeedCar")).GetType("GameHost", true);
		try { host = Activator.CreateInstance(hostType, new object[] { switches }); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); throw; }
		execute = hostType.GetMethod("Execute");
		StartScreens = (string)hostType.GetProperty("StartScreens").GetValue(host);
		Do("screen");
	}

	/// <summary>
	/// A data folder (a new one for null) whose saved prefs also hold these values, ints as ints and
	/// the rest as text, the way PlayerPrefs keeps them.
	/// </summary>
	public static string Seed(string dataDir, params (string key, object value)[] prefs)
	{
		dataDir ??= Directory.CreateTempSubdirectory("speedcar-").FullName;
		string path = Path.Combine(dataDir, "PlayerPrefs.json");
		var saved = JsonNode.Parse(File.Exists(path) ? File.ReadAllText(path) : "{}");
		foreach (var (key, value) in prefs)
		{
			string part = value is int ? "ints" : "strings";
			saved[part] ??= new JsonObject();
			saved[part][key] = value is int i ? i : value.ToString();
		}
		File.WriteAllText(path, saved.ToJsonString());
		return dataDir;
	}

	/// <summary>A saved pref as text (bools as 0 or 1), null if never saved.</summary>
	public string Saved(string key)
	{
		var saved = JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, "PlayerPrefs.json")));
		return (saved["ints"]?[key] ?? saved["strings"]?[key])?.ToString();
	}

	/// <summary>Lets the game run until the screen shows text (at most the given seconds).</summary>
	public string WaitFor(string text, float seconds = 30)
	{
		for (float t = 0; t < seconds && !Screen.Contains(text); t += 0.5f) Do("wait 0.5");
		Assert.Contains(text, Screen);
		return Screen;
	}

	/// <summary>Runs one host command and returns the screen printed after it.</summary>
	public string Do(string command)
	{
		Screen = Invoke(execute, command);
		return Screen;
	}

	/// <summary>
	/// Runs a static test method inside this game's load context, so it sees the game's own
	/// objects; the method takes the host object.
	/// </summary>
	public void Inside(Type type, string method)
	{
		var inner = context.LoadFromAssemblyName(new AssemblyName("Tests")).GetType(type.FullName, true);
		Invoke(inner.GetMethod(method), host);
	}

	string Invoke(MethodInfo method, params object[] args)
	{
		try { return method.Invoke(method.IsStatic ? null : host, args) as string; }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); throw; }
	}

	public void Dispose()
	{
		Console.SetError(error);
		context.Unload();
	}
}
