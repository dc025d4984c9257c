using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// A road and tail pair sold as one skin, unlocked like a car (type "gold" with unlockCount as the
/// price, or a GameContext counter key with unlockCount as the target).
/// </summary>
[System.Serializable]
public class RoadTailConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int sort;
	[Column(Upgrade =         true)]
	public string roadID;
	[Column(Upgrade =         true)]
	public string tailID;
	[Column(Upgrade =         true)]
	public string iconName;
	[Column(Upgrade =         true)]
	public string type;
	[Column(Upgrade =         true)]
	public string unlockContext;
	/// <summary>
	/// Player progress, not config: no Upgrade flag, so a restart keeps the saved value.
	/// </summary>
	public bool unlock;
	public bool isCheck;
	[Column(Upgrade =         true)]
	public int unlockCount;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((RoadTailConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
