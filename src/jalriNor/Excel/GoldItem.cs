using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One coin shop item, addressed by its position in the table: type "gold" adds count coins,
/// "adfree" removes ads.
/// </summary>
[System.Serializable]
public class GoldItem : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public string type;
	[Column(Upgrade =         true)]
	public int count;
	[Column(Upgrade =         true)]
	public string price_dollars;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((GoldItem)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
