/*
 * Base for camera behaviours that act on an assigned Camera and can be played and stopped.
 */
using UnityEngine;

namespace Song.Unity.Cameras
{
	abstract public class AbsCameraEffect : MonoBehaviour
	{
		public Camera _Camera;
		
		abstract public void Play ();

		abstract public void Stop ();
	}
}
