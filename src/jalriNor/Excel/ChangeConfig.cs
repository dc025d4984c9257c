/*
 * Maps one row of the change table: an id key, a name, a pre-allocation size, and, for each of
 * red, yellow and green, a name and path in short, double and long variants, nine name and path
 * pairs in all. DataId mirrors id for IDataItem and is excluded from the columns.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
[System.Serializable]
public class ChangeConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public string name;
	[Column(Upgrade =         true)]
	public int preAllocSize;
	[Column(Upgrade =         true)]
	public string redNameShort;
	[Column(Upgrade =         true)]
	public string redPathShort;
	[Column(Upgrade =         true)]
	public string redNameDouble;
	[Column(Upgrade =         true)]
	public string redPathDouble;
	[Column(Upgrade =         true)]
	public string redNameLong;
	[Column(Upgrade =         true)]
	public string redPathLong;
	[Column(Upgrade =         true)]
	public string yellowNameShort;
	[Column(Upgrade =         true)]
	public string yellowPathShort;
	[Column(Upgrade =         true)]
	public string yellowNameDouble;
	[Column(Upgrade =         true)]
	public string yellowPathDouble;
	[Column(Upgrade =         true)]
	public string yellowNameLong;
	[Column(Upgrade =         true)]
	public string yellowPathLong;
	[Column(Upgrade =         true)]
	public string greenNameShort;
	[Column(Upgrade =         true)]
	public string greenPathShort;
	[Column(Upgrade =         true)]
	public string greenNameDouble;
	[Column(Upgrade =         true)]
	public string greenPathDouble;
	[Column(Upgrade =         true)]
	public string greenNameLong;
	[Column(Upgrade =         true)]
	public string greenPathLong;

	public override bool Equals(object obj)
	{
		// Compares ids only, after an unchecked cast, so passing null or an object of another type
		// throws instead of returning false.
		return this.id.Equals(((ChangeConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
