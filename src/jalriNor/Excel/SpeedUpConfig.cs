/*
 * One row of the SpeedUpConfig table; SqliteOrmModel makes a column from each public field and
 * finds the row by id.
 */
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// One speed-up pickup row: its pool name and prefab path.
/// </summary>
[System.Serializable]
public class SpeedUpConfig : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	/// <summary>
	/// Upgrade rewrites only the Upgrade-flagged columns, looking the row up by its id.
	/// </summary>
	[Column(Upgrade =         true)]
	public int preAllocSize;
	[Column(Upgrade =         true)]
	public string prefabName;
	[Column(Upgrade =         true)]
	public string prefabPath;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((SpeedUpConfig)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
