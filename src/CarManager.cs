using System.Collections;
using Control;
using Dreamteck.Splines;
using game.mode;
using Song.Unity;
using Song.Unity.Effect;
using SpeedCar.FingerInput;
using UnityEngine;

/// <summary>
/// The player's car (the object tagged "Car"): drives along the current road at its speed, meets
/// the items of the road's section and reports every event through GameEventHandler.
/// </summary>
public class CarManager : MonoBehaviour
{
	/// <summary>How far the car reaches to either side of its centre when meeting items.</summary>
	public float halfWidth = 0.8f;
	public Tail tail;

	public bool IsPlaying { get; private set; }
	public LevelSection curLevelSection { get; private set; }

	private SplineComputer road;
	private float roadLength;
	private int roads;
	private float gasSpeed;
	private float speedUpLeft;
	private CarFollower carFollower;
	private CarAppearance carAppearance;
	private CarBlink carBlink;

	public CarFollower follower
	{
		get { return carFollower ? carFollower : carFollower = GetComponent<CarFollower>(); }
	}

	public CarAppearance apperance
	{
		get { return carAppearance ? carAppearance : carAppearance = GetComponent<CarAppearance>(); }
	}

	public CarBlink blink
	{
		get { return carBlink ? carBlink : carBlink = GetComponent<CarBlink>(); }
	}

	public Transform carTrans
	{
		get { return transform; }
	}

	/// <summary>
	/// The road the car follows; setting it also takes the section of the road's map.
	/// </summary>
	public SplineComputer CurSplineComputer
	{
		get { return road; }
		set
		{
			road = value;
			roadLength = road.CalculateLength();
			curLevelSection = road.transform.parent.GetComponentInChildren<LevelSection>();
		}
	}

	/// <summary>
	/// MinSpeed, plus LevelUpAddSpeed per road passed and gasAddSpeed per gas, up to MaxSpeed; a
	/// speed-up adds SpeedUpAdd for SpeedUpDuration, up to SpeedUpMax.
	/// </summary>
	public float Speed
	{
		get
		{
			float speed = Mathf.Min(GameConfig.MinSpeed + roads * GameConfig.LevelUpAddSpeed + gasSpeed, GameConfig.MaxSpeed);
			return speedUpLeft > 0 ? Mathf.Min(speed + GameConfig.SpeedUpAdd, GameConfig.SpeedUpMax) : speed;
		}
	}

	public void Play()
	{
		IsPlaying = true;
	}

	public void Stop()
	{
		IsPlaying = false;
	}

	/// <summary>
	/// A new run on the given map: back to the start of its road's middle, normal speed, car shown.
	/// </summary>
	public void ResetRun(Map map)
	{
		SpeedCarFingerInput.Instance.offset = 0;
		roads = 0;
		gasSpeed = 0;
		speedUpLeft = 0;
		apperance.Reset();
		SetRoad(map, 10);
		if (tail.linePoints != null)
		{
			tail.reset();
		}
	}

	void SetRoad(Map map, float distance)
	{
		CurSplineComputer = map.Road;
		follower.SetDistance(distance);
	}

	void Update()
	{
		if (IsPlaying && speedUpLeft > 0)
		{
			speedUpLeft -= Time.deltaTime;
			if (speedUpLeft <= 0)
			{
				GameManager.Instance.SpeedUpEnd();
			}
		}
	}

	/// <summary>
	/// Moves the car forward: every item passed on the way is met, and at the road's end the car
	/// goes on to the next map.
	/// </summary>
	public void Travel(float distance)
	{
		float from = follower.curDistance;
		follower.curDistance += distance;
		if (curLevelSection != null)
		{
			curLevelSection.Pass(this, from, follower.curDistance);
		}
		if (IsPlaying && follower.curDistance >= roadLength)
		{
			var rest = follower.curDistance - roadLength;
			roads++;
			SetRoad(GameManager.Instance.currentGameMode.NextMap(), rest);
			GameEventHandler.Instance.Notify(GameEvent.OnNewRoad);
		}
	}

	/// <summary>
	/// The rules of meeting an item: it is touched when it reaches the car's sideways position.
	/// </summary>
	public void Meet(LevelSection.Spot spot)
	{
		var item = spot.item;
		bool touched = Mathf.Abs(SpeedCarFingerInput.Instance.offset - spot.x) <= item.halfWidth + halfWidth;
		var color = apperance.ColorState;
		switch (item.kind)
		{
			case RoadItem.Kind.Barrier:
				if (!touched)
				{
					// Passing a barrier of the car's own colour is a miss; the empty one is not.
					if (item.color != ColorState.SCORE_EMPTY && color.IsSameColor(item.color))
					{
						GameEventHandler.Instance.Notify(item.color.IsSpecialColor() ? GameEvent.MissSpecial : GameEvent.Miss);
					}
				}
				else if (color.IsSameColor(item.color))
				{
					curLevelSection.Collect(spot);
					GameEventHandler.Instance.Notify(CollideEvent(color, item.color));
				}
				else
				{
					Crash();
				}
				break;
			case RoadItem.Kind.Fence:
				if (touched)
				{
					Crash();
				}
				break;
			case RoadItem.Kind.Change:
				if (touched)
				{
					apperance.ChangeColorState(item.color);
					ColorThemeManager.Instance.SetTheme(item.color);
					GameEventHandler.Instance.Notify(GameEvent.ChangeColor);
				}
				break;
			case RoadItem.Kind.Coin:
				if (touched)
				{
					curLevelSection.Collect(spot);
					SingletonScript<EffectManager>.Instance.Play("jinbilizi", Vector3.zero, Vector3.zero, transform);
					DataManager.Instance.AddGold(1);
					GameEventHandler.Instance.Notify(GameEvent.CollideCoin);
				}
				break;
			case RoadItem.Kind.Gas:
				if (touched)
				{
					curLevelSection.Collect(spot);
					gasSpeed += GameConfig.gasAddSpeed;
					MessageCenter.SendMessage("addspeed", new KeyValuesUpdate("addspeed", GameConfig.gasAddSpeed));
					GameEventHandler.Instance.Notify(GameEvent.CollideGas);
				}
				break;
			case RoadItem.Kind.SpeedUp:
				if (touched)
				{
					if (speedUpLeft <= 0)
					{
						GameManager.Instance.SpeedUpStart();
					}
					speedUpLeft = GameConfig.SpeedUpDuration;
					SingletonScript<EffectManager>.Instance.Play("jiasu", Vector3.zero, Vector3.zero, transform, GameConfig.SpeedUpDuration);
					GameEventHandler.Instance.Notify(GameEvent.SpeedUp);
				}
				break;
			case RoadItem.Kind.EndPoint:
				GameEventHandler.Instance.Notify(GameEvent.OnEndPoint);
				break;
		}
	}

	/// <summary>
	/// CollideRed/Yellow/Blue for a common or empty-score hit, CollideSpecial... for the special
	/// barrier of the car's hue, CollideScoreEmtpy for the empty one.
	/// </summary>
	static GameEvent CollideEvent(ColorState car, ColorState barrier)
	{
		if (barrier == ColorState.SCORE_EMPTY)
		{
			return GameEvent.CollideScoreEmtpy;
		}
		bool special = Utils.IsSpecialBarrier(car, barrier);
		switch (car)
		{
			case ColorState.RED:
				return special ? GameEvent.CollideSpecialRed : GameEvent.CollideRed;
			case ColorState.YELLOW:
				return special ? GameEvent.CollideSpecialYellow : GameEvent.CollideYellow;
			default:
				return special ? GameEvent.CollideSpecialBlue : GameEvent.CollideBlue;
		}
	}

	/// <summary>
	/// A barrier of another colour or a fence ends the run, unless the car is invincible.
	/// </summary>
	void Crash()
	{
		if (!GameManager.Instance.Unvincible)
		{
			GameManager.Instance.OnFail();
		}
	}

	public void FailedCrashEffect()
	{
		SingletonScript<EffectManager>.Instance.Play("boom", Vector3.zero, Vector3.zero, transform);
		apperance.SetVisible(false);
	}

	/// <summary>
	/// The camera zooms in and back out over one second when a level is won.
	/// </summary>
	public void ClassicWinFovEffect()
	{
		StartCoroutine(WinFovC());
	}

	IEnumerator WinFovC()
	{
		var camera = Camera.main;
		for (float t = 0; t < 1; t += Time.deltaTime)
		{
			camera.fieldOfView = GameConfig.InitFov - 15 * (1 - Mathf.Abs(2 * t - 1));
			yield return null;
		}
		camera.fieldOfView = GameConfig.InitFov;
	}
}
