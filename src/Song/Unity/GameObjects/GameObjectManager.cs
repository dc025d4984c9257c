/*
 * A name-keyed pool in which each direct child is a slot holding spare objects of one kind. On
 * Awake every GameObjectItem below this object fills its slot. Obtain activates and returns the
 * first child of the first slot whose name matches. Release puts an object back into the slot
 * named like it and parks it far away.
 */
using UnityEngine;

namespace Song.Unity.GameObjects
{
	public class GameObjectManager : SingletonScript<GameObjectManager>
	{
		public override void Awake ()
		{
			base.Awake ();
			LoadGameObjects ();
		}
		/// <summary>
		/// 加载物体
		/// </summary>
		/// <returns></returns>
		void LoadGameObjects ()
		{		
			GameObjectItem[] pools = GetComponentsInChildren<GameObjectItem>();
			for (int i = 0; i < pools.Length; i++) {
				pools [i].LoadGo ();
			}
		}
		/// <summary>
		/// 取物体
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public GameObject Obtain (string name)
		{
			for (int i = 0; i < transform.childCount; i++) {
				Transform slot = transform.GetChild (i);
				// Obtain does not detach the object, so until the caller reparents it, a later
				// call returns the same first child again.
				if (slot.gameObject.name.Equals (name) && slot.childCount > 0) {
					slot.GetChild (0).gameObject.SetActiveRecursively (true);
					return slot.GetChild (0).gameObject;
				}
			}
			
			return null;
		}
		/// <summary>
		/// 释放物体
		/// </summary>
		/// <param name="go"></param>
		public void Release (GameObject go)
		{
			if (go) {
				for (int i = 0; i < transform.childCount; i++) {
					Transform slot = transform.GetChild (i);
					// Matching uses the object's own name, which LoadGo set to the slot name; an
					// object with no matching slot is left as it is.
					if (slot.gameObject.name.Equals (go.name)) {
						go.transform.parent = slot;
						go.transform.eulerAngles = Vector3.zero;
						go.transform.position = new Vector3 (-10000f, -10000f, -10000f);
					}
				}
			}
		}
	}
}
