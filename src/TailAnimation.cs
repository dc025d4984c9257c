using UnityEngine;

/// <summary>
/// Lets the trails on the skin page float up and down while it is enabled.
/// </summary>
public class TailAnimation : MonoBehaviour
{
	public Transform target;
	private const float Height = 0.3f;
	private const float Period = 2f;

	private float time;

	void Update()
	{
		time += Time.deltaTime;
		// A triangle wave: up for half the period, down for the other half.
		float phase = time % Period / Period;
		target.localPosition = new Vector3(target.localPosition.x, Height * (1 - Mathf.Abs(2 * phase - 1)), target.localPosition.z);
	}
}
