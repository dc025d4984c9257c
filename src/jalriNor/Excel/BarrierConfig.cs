/*
 * Maps one row of the barrier table: an id primary key plus a name, a pre-allocation size, and a
 * name and path for each of red, yellow and green. Two instances are equal when their ids are
 * equal, and DataId exposes the id without being stored as a column.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
[System.Serializable]
public class BarrierConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public string name;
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
		return this.id.Equals(((BarrierConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
