// Stand-in for NGUI (Tasharen's UI kit): NGUITools helpers and UICamera, the way touches reach NGUI objects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Puts the object and all its descendants on the layer.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}
}

/// <summary>Sits on the UI camera; sends touch events to the touched object's scripts.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>Calls funcName(obj) on every script of go, if go is active.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
