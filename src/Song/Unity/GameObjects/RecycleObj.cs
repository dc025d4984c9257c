using UnityEngine;
using Song.Unity;

namespace Song.Unity.GameObjects
{
	/// <summary>
	/// 物体回收
	/// </summary>
	abstract public class RecycleObj : MonoBehaviour
	{
		/// <summary>
		/// 重置
		/// </summary>
		abstract public void Reset();
	}
}
