using Control;
using UnityEngine;

namespace SpeedCar.FingerInput
{
	/// <summary>
	/// Steering: a one-finger drag while the car plays, unpaused, moves the car sideways; a drag across the
	/// whole screen width moves it by twice GameConfig.MOVE_WIDTH, within ±MOVE_WIDTH.
	/// </summary>
	public class SpeedCarFingerInput : SingletonComponent<SpeedCarFingerInput>
	{
		/// <summary>Sideways offset of the car from the road's middle, right positive.</summary>
		public float offset;

		private bool dragging;
		private float lastX;

		/// <summary>
		/// Forgets the finger, so a touch held before is not read as a drag; the car keeps its offset.
		/// </summary>
		public void Reset()
		{
			dragging = false;
		}

		void Update()
		{
			if (Input.touchCount == 0 || !GameManager.Instance.Car.IsPlaying || Time.timeScale == 0)
			{
				dragging = false;
				return;
			}
			var touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began || !dragging)
			{
				dragging = true;
				lastX = touch.position.x;
				return;
			}
			float dx = touch.position.x - lastX;
			lastX = touch.position.x;
			offset = Mathf.Clamp(offset + dx / Screen.width * 2 * GameConfig.MOVE_WIDTH, -GameConfig.MOVE_WIDTH, GameConfig.MOVE_WIDTH);
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				dragging = false;
			}
		}
	}
}
