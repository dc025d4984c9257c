using UnityEngine;

/// <summary>
/// Turns a display model slowly around its up axis.
/// </summary>
public class DisplayAnimation : MonoBehaviour
{
	public float degreesPerSecond = 30f;

	void Update()
	{
		transform.localEulerAngles += new Vector3(0, degreesPerSecond * Time.deltaTime, 0);
	}
}
