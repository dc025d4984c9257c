using UnityEngine;

/// <summary>
/// Base of the old level managers that lay out and refresh the sections of a round.
/// </summary>
public abstract class AbsLevelManager : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	public virtual void Restart()
	{
	}

	public virtual void OnRevive()
	{
	}

	public virtual void ChangeRoad()
	{
	}

	public abstract void Release();

	public abstract bool ChangeSpline();

	public abstract void ResetSpline();
}
