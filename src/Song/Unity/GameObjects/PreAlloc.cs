using System;
namespace Song.Unity.GameObjects
{
	/// <summary>
	/// 预先分配
	/// </summary>
	[Serializable]
	public class PreAlloc
	{
		/// <summary>
		/// 分配大小
		/// </summary>
		public int preAllocSize;
		/// <summary>
		/// 物体名
		/// </summary>
		public string name;
		/// <summary>
		/// 资源路径
		/// </summary>
		public string path;
	}
}
