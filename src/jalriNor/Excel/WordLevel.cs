using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One word (collect) level: its mode, map sections (comma-separated LevelInfo ids) and how many of
/// each item to collect.
/// </summary>
[System.Serializable]
public class WordLevel : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public int levelIndex;
	[Column(Upgrade =         true)]
	public string name;
	[Column(Upgrade =         true)]
	public string levelInfo;
	/// <summary>
	/// Player progress, not config: no Upgrade flag, so a restart keeps the saved value.
	/// </summary>
	public bool firstStart;
	public bool complete;
	[Column(Upgrade =         true)]
	public int gameMode;
	[Column(Upgrade =         true)]
	public int spannerCount;
	[Column(Upgrade =         true)]
	public int hammerCount;
	[Column(Upgrade =         true)]
	public int toolkitCount;
	[Column(Upgrade =         true)]
	public int screwCount;
	[Column(Upgrade =         true)]
	public int screwdriverCount;
	[Column(Upgrade =         true)]
	public int nutCount;
	[Column(Upgrade =         true)]
	public int sprayCount;
	[Column(Upgrade =         true)]
	public int boxCount;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((WordLevel)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
