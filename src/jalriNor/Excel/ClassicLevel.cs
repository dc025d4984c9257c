/*
 * Maps one classic level row: an id key, the levelIndex that GameModel.GetClassicLevel searches
 * on, and display, target and limit data. firstStart and complete have no Column attribute;
 * GameModel counts complete rows for progress. Equality compares ids only.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
[System.Serializable]
public class ClassicLevel : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int levelIndex;
	[Column(Upgrade =         true)]
	public int giftIcon;
	[Column(Upgrade =         true)]
	public string name;
	[Column(Upgrade =         true)]
	public string levelInfo;
	public bool firstStart;
	public bool complete;
	[Column(Upgrade =         true)]
	public string target;
	[Column(Upgrade =         true)]
	public string tip;
	[Column(Upgrade =         true)]
	public int gameMode;
	[Column(Upgrade =         true)]
	public int maxScore;
	[Column(Upgrade =         true)]
	public float maxTime;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((ClassicLevel)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
