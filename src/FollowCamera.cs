using UnityEngine;

/// <summary>
/// Keeps the camera at an offset from its target; while playAni is on, an animation moves it instead.
/// </summary>
public class FollowCamera : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;
	public bool playAni;

	void LateUpdate()
	{
		if (!playAni && target != null)
		{
			transform.position = target.position + offset;
		}
	}
}
