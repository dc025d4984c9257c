/*
 * Maps one daily bonus row holding an award type and count under an id key; equality compares ids,
 * and DataId mirrors id without being a column.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
[System.Serializable]
public class DailyBonus : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public string awardType;
	[Column(Upgrade =         true)]
	public int count;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((DailyBonus)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
