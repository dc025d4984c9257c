/*
 * Keeps the camera at positionOffset from the target each LateUpdate, starting on Awake, but only
 * while the game manager's car reports it is playing.
 */
using UnityEngine;
using Control;

namespace Song.Unity.Cameras
{
	public class FollowEffect : AbsCameraEffect
	{
		public Transform targetTrans;
		public Vector3 positionOffset;
		public bool isPlaying;
		private void Awake ()
		{
			Play();
		}
		override public void Play ()
		{
			isPlaying = true;
		}

		override public void Stop ()
		{
			isPlaying = false;
		}
		private void LateUpdate ()
		{
			if (!GameManager.Instance.Car.IsPlaying) {
				return;
			}
			if (isPlaying) {
				_Camera.transform.position = positionOffset + targetTrans.position;
			}
		}
		/// <summary>
		/// Snaps the camera to the target at once, even when the effect is stopped or the car is
		/// not playing.
		/// </summary>
		public void Reset()
		{
			_Camera.transform.position = positionOffset + targetTrans.position;
		}
	}
}
