/*
 * Maps one row of the car table, keyed by id, with display data, sort order, unlock text and
 * count. The unlock and isCheck fields have no Column attribute; GameModel counts unlock and sets
 * isCheck when it marks cars as seen. Equality compares ids only, and DataId mirrors id outside
 * the stored columns.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
[System.Serializable]
public class CarConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int sort;
	[Column(Upgrade =         true)]
	public string name;
	[Column(Upgrade =         true)]
	public string pathRed;
	[Column(Upgrade =         true)]
	public string pathYellow;
	[Column(Upgrade =         true)]
	public string pathGreen;
	[Column(Upgrade =         true)]
	public string iconName;
	[Column(Upgrade =         true)]
	public string type;
	[Column(Upgrade =         true)]
	public string unlockContext;
	public bool unlock;
	public bool isCheck;
	[Column(Upgrade =         true)]
	public int unlockCount;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((CarConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
