/*
 * Each saved property passes its own name, via CallerMemberName, to Pref, which reads or writes
 * PlayerPrefs through GetKvPref and SetKvPref; per-run properties go through GetKv and SetKv on
 * the in-memory kv map. Both setters read the old value first and hand it to Notify, which calls
 * that key's listeners only when the value changed. SetKv also records a typed reset action per
 * key, which ResetKv replays and then discards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The game's key-value state. Per-run values (level_score, level_circle, word_count and the word
/// item counts) live in memory and ResetKv clears them; every other value is saved through
/// PlayerPrefs under its property name. Listeners registered for a key hear (key, old, new) on every
/// change.
/// </summary>
public class GameContext : jalriNor.Cs.Singleton<GameContext>
{
	/// <summary>
	/// Saved values whose default is not the type's default.
	/// </summary>
	private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>
	{
		{ "setting_sound", true }, { "setting_music", true }, { "setting_notify", true }, { "setting_shock", true },
		{ "car_config", "car_1" }, { "road_config", "road_1" }, { "tail_config", "tail_1" },
		{ "barrier_config", "1" }, { "special_config", "1" }, { "change_config", "1" }, { "speedup_config", "1" },
	};

	private readonly Dictionary<string, object> kv = new Dictionary<string, object>();
	private readonly Dictionary<string, Action> resets = new Dictionary<string, Action>();
	private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public int gold_count { get { return Pref<int>(); } set { Pref(value); } }
	public int endless_best_score { get { return Pref<int>(); } set { Pref(value); } }
	public int endless_best_circle { get { return Pref<int>(); } set { Pref(value); } }
	public int login_count { get { return Pref<int>(); } set { Pref(value); } }
	public int login_finish_count { get { return Pref<int>(); } set { Pref(value); } }
	public int level_finish_count { get { return Pref<int>(); } set { Pref(value); } }
	public int classic_complete_count { get { return Pref<int>(); } set { Pref(value); } }
	public int daily_count { get { return Pref<int>(); } set { Pref(value); } }
	public int claimed_count { get { return Pref<int>(); } set { Pref(value); } }
	public int life_count { get { return Pref<int>(); } set { Pref(value); } }
	public int revive_count { get { return Pref<int>(); } set { Pref(value); } }
	public long last_login_time { get { return Pref<long>(); } set { Pref(value); } }
	public bool setting_sound { get { return Pref<bool>(); } set { Pref(value); } }
	public bool setting_music { get { return Pref<bool>(); } set { Pref(value); } }
	public bool setting_notify { get { return Pref<bool>(); } set { Pref(value); } }
	public bool setting_shock { get { return Pref<bool>(); } set { Pref(value); } }
	public bool tutor_finished { get { return Pref<bool>(); } set { Pref(value); } }
	public bool daily_first_complete { get { return Pref<bool>(); } set { Pref(value); } }
	public bool rate { get { return Pref<bool>(); } set { Pref(value); } }
	public bool adfree { get { return Pref<bool>(); } set { Pref(value); } }
	public string car_config { get { return Pref<string>(); } set { Pref(value); } }
	public string road_config { get { return Pref<string>(); } set { Pref(value); } }
	public string tail_config { get { return Pref<string>(); } set { Pref(value); } }
	public string barrier_config { get { return Pref<string>(); } set { Pref(value); } }
	public string special_config { get { return Pref<string>(); } set { Pref(value); } }
	public string change_config { get { return Pref<string>(); } set { Pref(value); } }
	public string speedup_config { get { return Pref<string>(); } set { Pref(value); } }

	public int level_score { get { return GetKv<int>("level_score"); } set { SetKv("level_score", value); } }
	public int level_circle { get { return GetKv<int>("level_circle"); } set { SetKv("level_circle", value); } }
	public int word_count { get { return GetKv<int>("word_count"); } set { SetKv("word_count", value); } }

	/// <summary>
	/// Called with no key argument, so key is the calling property's name, e.g. gold_count reads
	/// the PlayerPrefs key "gold_count".
	/// </summary>
	private T Pref<T>([CallerMemberName] string key = null)
	{
		return GetKvPref<T>(key);
	}

	private void Pref<T>(T value, [CallerMemberName] string key = null)
	{
		SetKvPref(key, value);
	}

	/// <summary>
	/// Whether key is a saved value: one saved before, or one of the properties above (a counter
	/// not yet raised counts from its default).
	/// </summary>
	public bool ContainsKvPref(string key)
	{
		// Any public property name passes the second test even before it is first written, so a
		// key not yet in PlayerPrefs still counts.
		return PlayerPrefs.HasKey(key) || typeof(GameContext).GetProperty(key) != null;
	}

	/// <summary>
	/// The saved value, or its default when never saved.
	/// </summary>
	public T GetKvPref<T>(string key)
	{
		object def;
		// Keys absent from defaults fall back to default(T): 0 for int and long, false for bool.
		if (!defaults.TryGetValue(key, out def))
		{
			def = default(T);
		}
		object value;
		if (typeof(T) == typeof(int))
		{
			value = PlayerPrefs.GetInt(key, (int)def);
		}
		else if (typeof(T) == typeof(bool))
		{
			// Bools are stored as ints: setting_sound never saved gives GetInt(key, 1), and 1 != 0
			// yields true.
			value = PlayerPrefs.GetInt(key, (bool)def ? 1 : 0) != 0;
		}
		else
		{
			// Other types, such as last_login_time's long, are stored as invariant-culture text
			// and parsed back with ChangeType; a long never saved reads "0" and becomes 0L.
			string text = PlayerPrefs.GetString(key, Convert.ToString(def, CultureInfo.InvariantCulture));
			value = typeof(T) == typeof(string) ? text : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
		}
		return (T)value;
	}

	private void SetKvPref<T>(string key, T value)
	{
		// Read before writing so Notify receives the value being replaced.
		T old = GetKvPref<T>(key);
		if (value is int)
		{
			PlayerPrefs.SetInt(key, (int)(object)value);
		}
		else if (value is bool)
		{
			PlayerPrefs.SetInt(key, (bool)(object)value ? 1 : 0);
		}
		else
		{
			PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
		}
		// Each set is written to disk at once rather than when the application quits.
		PlayerPrefs.Save();
		Notify(key, old, value);
	}

	/// <summary>
	/// A per-run value; the type's default when not set this run.
	/// </summary>
	public T GetKv<T>(string key)
	{
		object value;
		// The value must be read with the same T it was set with; a stored int read as long makes
		// the unboxing cast throw.
		return kv.TryGetValue(key, out value) ? (T)value : default(T);
	}

	public void SetKv<T>(string key, T value)
	{
		T old = GetKv<T>(key);
		kv[key] = value;
		// The closure keeps T, so ResetKv can restore each key's default without knowing its type;
		// repeated sets of one key just overwrite the entry.
		resets[key] = () => SetKv(key, default(T));
		Notify(key, old, value);
	}

	/// <summary>
	/// Clears every per-run value back to its default; listeners hear the change.
	/// </summary>
	public void ResetKv()
	{
		// Each reset calls SetKv, which rewrites resets, so the actions are copied first to avoid
		// changing the dictionary while enumerating it; listeners hear, e.g., level_score go from
		// 120 to 0.
		foreach (Action reset in new List<Action>(resets.Values))
		{
			reset();
		}
		// The resets left default entries in kv and resets; clearing both leaves no trace of the
		// run.
		kv.Clear();
		resets.Clear();
	}

	public void RegisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(key, out list))
		{
			list = listeners[key] = new List<Delegate>();
		}
		list.Add(listener);
	}

	public void UnregisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
	{
		List<Delegate> list;
		if (listeners.TryGetValue(key, out list))
		{
			// Only the first matching delegate is removed, so one registered twice needs two
			// calls.
			list.Remove(listener);
		}
	}

	private void Notify<T>(string key, T old, T value)
	{
		List<Delegate> list;
		// Setting a value to what it already holds, e.g. gold_count 5 to 5, notifies nobody.
		if (EqualityComparer<T>.Default.Equals(old, value) || !listeners.TryGetValue(key, out list))
		{
			return;
		}
		// The copy lets a listener register or unregister during dispatch; each listener must have
		// been registered with the same T the setter uses, or the cast throws.
		foreach (Delegate listener in list.ToArray())
		{
			((Action<string, T, T, object[]>)listener)(key, old, value, new object[0]);
		}
	}
}
