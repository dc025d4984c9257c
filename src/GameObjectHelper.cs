using System;
using Song.Unity;
using UnityEngine;

/// <summary>
/// Small helpers for showing, hiding, layering and wiring scene nodes.
/// </summary>
public static class GameObjectHelper
{
	public enum BtnType
	{
		/// <summary>
		/// A plain click target.
		/// </summary>
		Normal
	}

	/// <summary>
	/// Activates or deactivates trans, or the node at childPath below it when a path is given.
	/// </summary>
	public static void SetActive(Transform trans, bool active, string childPath = null)
	{
		Transform target = childPath == null ? trans : trans.Find(childPath);
		if (target != null)
		{
			target.gameObject.SetActive(active);
		}
	}

	public static void SetLayer(GameObject go, int layer, bool recursive = true)
	{
		go.layer = layer;
		if (recursive)
		{
			for (int i = 0; i < go.transform.childCount; i++)
			{
				SetLayer(go.transform.GetChild(i).gameObject, layer, true);
			}
		}
	}

	public static void SetLayer(Transform trans, int layer, bool recursive = true)
	{
		SetLayer(trans.gameObject, layer, recursive);
	}

	public static void SetLayer(Transform trans, string layerName, bool recursive = true)
	{
		SetLayer(trans.gameObject, LayerMask.NameToLayer(layerName), recursive);
	}

	/// <summary>
	/// Takes a UI element off the screen.
	/// </summary>
	public static void UIHide(Transform trans)
	{
		trans.gameObject.SetActive(false);
	}

	/// <summary>
	/// Makes the node at path below parent call onClick when tapped. Only the Normal type exists;
	/// clearOld drops the handlers an earlier call added.
	/// </summary>
	public static NGUIClick AddButtonScriptInChild(Transform parent, string path, Action onClick, BtnType type, bool clearOld)
	{
		Transform node = parent.Find(path);
		if (node == null)
		{
			return null;
		}
		NGUIClick click = node.gameObject.AddMissingComponent<NGUIClick>();
		if (clearOld)
		{
			click.ClearClick();
		}
		click.onOriginClick += go => onClick();
		return click;
	}
}
