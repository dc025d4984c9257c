/*
 * Keeps pooled objects as inactive children of this object, loaded from path or cloned from
 * goPrefab when that is set. InitPool creates size objects and RefreshPool tops up toward size.
 * Obtain reactivates the first inactive child. When all children are active, it grows by one if
 * isAuto is set and size is below maxSize. Each handed-out object passes through ResetGo, which
 * calls Reset on its RecycleObj components. Release reparents an object and deactivates it so it
 * can be obtained again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Song.Unity.GameObjects
{
	/// <summary>
	/// 对象池
	/// </summary>
	public class ObjectPool : MonoBehaviour
	{
		public int size;
		public string goName;
		public string path;
		public bool isAuto;
		public GameObject goPrefab;
		private Dictionary<GameObject, RecycleObj[]> cachedComps = new Dictionary<GameObject, RecycleObj[]> ();
		public int maxSize=200;
		/// <summary>
		/// 初始化时生成预定数量的物体
		/// </summary>
		public void InitPool ()
		{
		
			FillPool (size);
		}

		/// <summary>
		/// 根据当前存活数量和预定义的大小差值预分配
		/// </summary>
		public void RefreshPool ()
		{
			// All children count, active or not: size 10 with 7 children adds 3, while 12 children
			// give -2 and the loop adds nothing.
			FillPool (size - transform.childCount);
		}
		/// <summary>
		/// 填充池的物体数目到一定的数量
		/// </summary>
		private void FillPool (int count)
		{
			for (int i = 0; i < count; i++) {
				GameObject go;
				if(goPrefab==null){
				 	go = ResourcesMgr.Instance.LoadGo (path, true);
				}else{
					go = Instantiate (goPrefab) as GameObject;
				}
				if (go) {
					go.name = goName;
					go.transform.parent = transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;
					// Inactive is the state Obtain treats as free.
					go.SetActiveRecursively (false);
				} else {
					UnityEngine.Debug.LogError (path + "  null");
				}
			}
		}

		/// <summary>
		/// 取物体
		/// </summary>
		/// <returns></returns>
		public GameObject Obtain ()
		{
			for (int i = 0; i < transform.childCount; i++) {
				GameObject go = transform.GetChild (i).gameObject;
				//判断物体是否未活跃，未活跃则是可用的
				if (go.activeSelf == false) {
					go.SetActiveRecursively (true);
				} else {
					continue;
				}
				//重置物体
				return ResetGo (go);
			}
			// This is reached only when every child is active.
			if (isAuto) {
				if (size >= maxSize) {
					return null;
				}
				// Size is raised before loading, so the attempt counts toward maxSize even when
				// the load returns null.
				size++;
				GameObject go;
				if(goPrefab==null){
					go = ResourcesMgr.Instance.LoadGo (path, true);
				}else{
					go = Instantiate (goPrefab) as GameObject;
				}
				// A failed load returns null, as a full pool does.
				if (go == null) {
					return null;
				}
				go.name = goName;
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				return ResetGo (go);
			}
			return null;
		}

		private GameObject ResetGo (GameObject go)
		{
			// The grow path reaches here without the activation done in Obtain, so ResetGo
			// activates the object again.
			go.SetActiveRecursively (true);
			RecycleObj[] recycleObjs = null;
			cachedComps.TryGetValue (go,out recycleObjs);
			if (recycleObjs == null) {
				// With no cached entry, the RecycleObj components are looked up under the object
				// on this call.
				recycleObjs = go.GetComponentsInChildren<RecycleObj> ();
			}
			for (int i = 0; i < recycleObjs.Length; i++) {
				recycleObjs [i].Reset ();
			}                                                                                                                                                                            
			return go;
		}

		/// <summary>
		/// 释放物体
		/// </summary>
		/// <param name="go"></param>
		public void Release (GameObject go)
		{
			if (go) {
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				// Deactivating last marks the object as free for the next Obtain.
				go.SetActiveRecursively (false);
			}
		}
	}
}
