using UnityEngine;

/// <summary>
/// Blinks the car (model on and off every 0.1 s, trail flashing) while it is invincible.
/// </summary>
public class CarBlink : MonoBehaviour
{
	private const float Interval = 0.1f;

	private bool blinking;
	private float time;

	public void SetBlink(bool on)
	{
		var car = GetComponent<CarManager>();
		blinking = on;
		time = 0;
		if (on)
		{
			car.tail.Invincible();
		}
		else
		{
			car.tail.InvincibleOff();
			car.apperance.SetVisible(true);
		}
	}

	void Update()
	{
		if (blinking)
		{
			time += Time.deltaTime;
			GetComponent<CarManager>().apperance.SetVisible((int)(time / Interval) % 2 == 1);
		}
	}
}
