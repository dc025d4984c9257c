using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One level section: the prefab path of its map.
/// </summary>
[System.Serializable]
public class LevelInfo : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public string path1;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((LevelInfo)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
