using System.Text;
using UnityEngine;

/// <summary>
/// Analytics events. The analytics service is not part of this build, so each event is logged with
/// its parameters, e.g. "[Flurry] Classic_enter name=LEVEL 1".
/// </summary>
public class FlurryLogger : jalriNor.Cs.Singleton<FlurryLogger>
{
	public void Charge(object id) { Log("Charge", "id", id); }

	public void Daily_Bonus(object id) { Log("Daily_Bonus", "id", id); }

	public void Gold_Spent(object id) { Log("Gold_Spent", "id", id); }

	public void Classic_enter(string name) { Log("Classic_enter", "name", name); }

	public void Classic_first_enter(string name) { Log("Classic_first_enter", "name", name); }

	public void Classic_first_pass(string name) { Log("Classic_first_pass", "name", name); }

	public void Endless_fail(string name, string circle, string distance) { Log("Endless_fail", "name", name, "circle", circle, "distance", distance); }

	public void Revive_count(string type, string circle, string score) { Log("Revive_count", "type", type, "circle", circle, "score", score); }

	public void FirstDay_Endless_pass(string circle) { Log("FirstDay_Endless_pass", "circle", circle); }

	public void FirstDay_Classic_pass(string count) { Log("FirstDay_Classic_pass", "count", count); }

	/// <summary>
	/// Logs the event name followed by its name=value pairs.
	/// </summary>
	private static void Log(string eventName, params object[] pairs)
	{
		var sb = new StringBuilder("[Flurry] ").Append(eventName);
		for (int i = 0; i + 1 < pairs.Length; i += 2)
		{
			sb.Append(' ').Append(pairs[i]).Append('=').Append(pairs[i + 1]);
		}
		Debug.Log(sb.ToString());
	}
}
