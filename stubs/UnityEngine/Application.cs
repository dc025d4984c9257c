// Stand-in for the Unity engine (UnityEngine): Application (scene loads, persistent data folder, Quit), PlayerPrefs (a JSON file), Screen, SystemInfo, Debug and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;
		/// <summary>Environment variable PERSISTENT_DATA_PATH (read on first use), else &lt;current dir&gt;/SaveData; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					dataPath = string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "SaveData") : p;
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Scenes hold no content: when done (after two frames) every root without DontDestroyOnLoad is destroyed.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation(2, Engine.UnloadScene);
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	/// <summary>Kept in &lt;persistentDataPath&gt;/PlayerPrefs.json, written on every change.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; Save(); }
		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
	}

	public static class Screen
	{
		public static int width => 480;
		public static int height => 800;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects => true;
	}

	/// <summary>Writes to standard error, so standard output stays the host's screen.</summary>
	public static class Debug
	{
		public static void Log(object message) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		public static void LogException(Exception exception) => Write("Exception", exception);
		static void Write(string kind, object message) => Console.Error.WriteLine("[Unity " + kind + "] " + message);
	}

	/// <summary>Layers: Default 0, UI 5 and the game's own layers at fixed numbers 8..13.</summary>
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "", "", "", "", "UI", "", "", "skin", "ui_road", "map", "up", "tail", "top_camera" };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
	}
}
