using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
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

	public string DataDir { get; }
	public string Screen { get; private set; }

	/// <summary>Starts a game; a null folder means a new, empty one.</summary>
	public GameRun(string dataDir = null, params string[] switches)
	{
		DataDir = dataDir ?? Directory.CreateTempSubdirectory("speedcar-").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataDir);
		var hostType = context.LoadFromAssemblyName(new AssemblyName("SpeedCar")).GetType("GameHost", true);
		try { host = Activator.CreateInstance(hostType, new object[] { switches }); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); throw; }
		execute = hostType.GetMethod("Execute");
		Do("screen");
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
		context.Unload();
	}
}
