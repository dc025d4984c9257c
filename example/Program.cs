using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Does Unity's part of starting the game and no more: creates the objects the first scene holds,
/// runs frames and drives the game with text commands. Tests start the game through this class.
/// </summary>
public class GameHost {
	/// <summary>Seconds run after each command so tweens and page transits settle.</summary>
	public const float SettleSeconds = 0.3f;

	private bool quit;

	/// <summary>The screens printed every 0.1 s of the start until the main page shows: the loading page and its bar.</summary>
	public string StartScreens { get; private set; }

	/// <summary>True after "quit" or once the game called Application.Quit.</summary>
	public bool Stopped { get { return quit || EngineHost.QuitRequested; } }

	/// <summary>
	/// Applies the developer switches (e.g. "Release.raceMode=true"), creates the first scene's
	/// objects (the UI manager before GameLaunch, so UIManager.Instance exists before its Start)
	/// and runs frames until the main page shows, printing the screen every 0.1 s of the way.
	/// </summary>
	public GameHost(params string[] switches) {
		foreach (string s in switches) {
			Switch(s);
		}
		new GameObject("SpeedCarUIManager").AddComponent<SpeedCarUIManager>();
		new GameObject("GameLaunch").AddComponent<Game.GameLaunch>();
		for (int i = 0; i < 300 && NGUIHost.Find("Main_bg") == null; i++) {
			EngineHost.RunSeconds(0.1f);
			StartScreens += NGUIHost.Screen() + "\n";
		}
		EngineHost.RunSeconds(1f);
	}

	/// <summary>
	/// Sets a static field from "Type.Field=value"; the type is looked up by its full name in the
	/// assemblies loaded with the game.
	/// </summary>
	public static void Switch(string assignment) {
		int eq = assignment.IndexOf('=');
		int dot = eq < 0 ? -1 : assignment.LastIndexOf('.', eq);
		if (dot < 0) {
			throw new ArgumentException("switch must look like Type.Field=value: " + assignment);
		}
		string typeName = assignment.Substring(0, dot), fieldName = assignment.Substring(dot + 1, eq - dot - 1);
		Assembly[] loaded = { typeof(SpeedCarUIManager).Assembly, typeof(DoodlePlatform).Assembly };
		Type type = loaded.Concat(AssemblyLoadContext.GetLoadContext(typeof(GameHost).Assembly).Assemblies)
			.Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
		FieldInfo field = type == null ? null
			: type.GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (field == null) {
			throw new ArgumentException("no static field " + typeName + "." + fieldName);
		}
		field.SetValue(null, Convert.ChangeType(assignment.Substring(eq + 1), field.FieldType, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Runs one command (tap NAME, press NAME, drag NAME DX, steer DX, back, wait SECONDS, screen,
	/// ad, quit) and returns the screen, or a line "error: ..." when it cannot be done.
	/// </summary>
	public string Execute(string commandLine) {
		string line = commandLine.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		float settle = SettleSeconds;
		try {
			switch (command) {
			case "tap":
				NGUIHost.Tap(arg);
				break;
			case "press":
				NGUIHost.Press(arg);
				break;
			case "drag":
				int cut = arg.LastIndexOf(' ');
				NGUIHost.Drag(cut < 0 ? arg : arg.Substring(0, cut), Number(arg.Substring(cut + 1)));
				break;
			case "steer":
				EngineHost.Steer(Number(arg));
				break;
			case "back":
				EngineHost.KeyPress(KeyCode.Escape);
				break;
			case "wait":
				EngineHost.RunSeconds(Number(arg));
				settle = 0;
				break;
			case "ad":
				DoodlePlatform.MakeVideoAdReady();
				break;
			case "screen":
			case "":
				settle = 0;
				break;
			case "quit":
				quit = true;
				settle = 0;
				break;
			default:
				return "error: unknown command '" + line + "'";
			}
			EngineHost.RunSeconds(settle);
			return NGUIHost.Screen();
		} catch (Exception e) {
			return "error: " + e.Message;
		}
	}

	private static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Arguments are developer switches; commands come from standard input, one per line.
	/// </summary>
	public static void Main(string[] args) {
		GameHost host = new GameHost(args);
		Console.Write(host.StartScreens);
		Console.WriteLine(host.Execute("screen"));
		string line;
		while (!host.Stopped && (line = Console.ReadLine()) != null) {
			Console.WriteLine(host.Execute(line));
		}
	}
}
