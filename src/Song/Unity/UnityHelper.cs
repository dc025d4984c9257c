using UnityEngine;

namespace Song.Unity
{
	public static class UnityHelper
	{
		/// <summary>
		/// Depth-first search of every descendant of go (inactive ones included) for a node with that
		/// name; null when there is none.
		/// </summary>
		public static Transform FindTheChildNode(GameObject go, string name)
		{
			Transform parent = go.transform;
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name == name)
				{
					return child;
				}
				Transform found = FindTheChildNode(child.gameObject, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
