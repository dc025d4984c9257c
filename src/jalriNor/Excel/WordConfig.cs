using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One word item row, with a pool name and path for each of the three colours.
/// </summary>
[System.Serializable]
public class WordConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int preAllocSize;
	[Column(Upgrade =         true)]
	public string redName;
	[Column(Upgrade =         true)]
	public string redPath;
	[Column(Upgrade =         true)]
	public string yellowName;
	[Column(Upgrade =         true)]
	public string yellowPath;
	[Column(Upgrade =         true)]
	public string greenName;
	[Column(Upgrade =         true)]
	public string greenPath;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((WordConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
