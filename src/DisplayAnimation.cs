using UnityEngine;

/// <summary>
/// Turns a display model slowly around its up axis.
/// </summary>
public class DisplayAnimation : MonoBehaviour
{
	private const float DegreesPerSecond = 30f;

	void Update()
	{
		transform.localEulerAngles += new Vector3(0, DegreesPerSecond * Time.deltaTime, 0);
	}
}
