using UnityEngine;

/// <summary>
/// What a pooled road item is when the car meets it: its kind, its colour and how far it reaches
/// to either side of its centre.
/// </summary>
public class RoadItem : MonoBehaviour
{
	public enum Kind
	{
		Decor,
		Barrier,
		Fence,
		Change,
		Coin,
		Gas,
		SpeedUp,
		EndPoint
	}

	public Kind kind;
	public ColorState color;
	public float halfWidth = 1.2f;
}
