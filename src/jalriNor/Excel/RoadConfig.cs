using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One road skin: its menu model, its in-game material and its icon.
/// </summary>
[System.Serializable]
public class RoadConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int sort;
	[Column(Upgrade =         true)]
	public string uiPath;
	[Column(Upgrade =         true)]
	public string mPath;
	[Column(Upgrade =         true)]
	public string iconName;
	/// <summary>
	/// Player progress, not config: no Upgrade flag, so a restart keeps the saved value.
	/// </summary>
	public bool unlock;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((RoadConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
