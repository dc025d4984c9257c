using SpeedCar.FingerInput;
using UnityEngine;

/// <summary>
/// Keeps the car on its road: curDistance along CarManager.CurSplineComputer, moved forward at the
/// car's speed while autoFollow is on and the car plays, shifted sideways by the finger input.
/// </summary>
public class CarFollower : MonoBehaviour
{
	public bool autoFollow = true;
	public float curDistance;

	private CarManager car;

	private CarManager Car
	{
		get
		{
			if (car == null)
			{
				car = GetComponent<CarManager>();
			}
			return car;
		}
	}

	public void SetDistance(float distance)
	{
		curDistance = distance;
		Place();
	}

	void Update()
	{
		if (autoFollow && Car.IsPlaying)
		{
			Car.Travel(Car.Speed * Time.deltaTime);
			Place();
		}
	}

	/// <summary>
	/// Puts the car at curDistance on its road, offset to the right by the steering offset.
	/// </summary>
	void Place()
	{
		var road = Car.CurSplineComputer;
		if (road == null)
		{
			return;
		}
		var point = road.Evaluate(road.Travel(0, curDistance));
		transform.position = Utils.GetPos(point.position, point.direction, -SpeedCarFingerInput.Instance.offset);
	}
}
