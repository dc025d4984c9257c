using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One speed level: its mode, limits, map sections (comma-separated LevelInfo ids) and texts.
/// </summary>
[System.Serializable]
public class SpeedLevel : IDataItem<string>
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
		return this.id.Equals(((SpeedLevel)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
