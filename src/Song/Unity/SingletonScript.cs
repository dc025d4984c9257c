namespace Song.Unity
{
	/// <summary>
	/// The singleton base most game scripts use: Instance and the Awake slot logic come from
	/// jalriNor.Unity.SingletonScript (an instance object is named "_" + type name); Awake is public
	/// and virtual so scripts override it and call base.Awake().
	/// </summary>
	public class SingletonScript<T> : jalriNor.Unity.SingletonScript<T> where T : SingletonScript<T>
	{
		public new virtual void Awake()
		{
			base.Awake();
		}
	}
}
