/*
 * Fills this slot with count copies of go, each named after the slot and parked at -10000 on every
 * axis. The matching name lets GameObjectManager find the slot and return objects to it.
 */
using UnityEngine;

namespace Song.Unity.GameObjects
{
	public class GameObjectItem : MonoBehaviour
	{
		/// <summary>
		/// 物体数量
		/// </summary>
		public int count;
		/// <summary>
		/// 物体
		/// </summary>
		public GameObject go;
		
		/// <summary>
		/// 加载物体
		/// </summary>
		/// <returns></returns>
		public void LoadGo ()
		{
			for (int i = 0; i < count; i++) {
				GameObject gameObj = Instantiate (go) as GameObject;
				gameObj.name = transform.name;
				gameObj.transform.parent = transform;
				gameObj.transform.eulerAngles = Vector3.zero;
				// The parking spot is the same one that GameObjectManager.Release uses.
				gameObj.transform.position = new Vector3 (-10000f, -10000f, -10000f);
			}
		}
	}
}
