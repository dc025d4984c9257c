using UnityEngine;

/// <summary>
/// Repeating interval timer: Update adds the frame time and returns true each time another interval
/// has passed. Game timers run on scaled time; scaledTime false uses unscaled time (UI and system
/// timers that must keep going while the game is paused).
/// </summary>
public class TimeAcc
{
	private readonly float interval;
	private readonly bool scaledTime;
	private float time;

	public TimeAcc(float interval, bool scaledTime = true)
	{
		this.interval = interval;
		this.scaledTime = scaledTime;
	}

	public bool Update()
	{
		time += scaledTime ? Time.deltaTime : Time.unscaledDeltaTime;
		if (time < interval)
		{
			return false;
		}
		time -= interval;
		if (time >= interval)
		{
			time = 0;
		}
		return true;
	}

	public void Reset()
	{
		time = 0;
	}
}
