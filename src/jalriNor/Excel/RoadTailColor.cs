using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{ 
/// <summary>
/// Whether the tails on the road with this id use the light colours.
/// </summary>
[System.Serializable]
public class RoadTailColor : IDataItem<string>
{
	[Column(IsPrimaryKey = true)]
	public string id;
	[Column(Upgrade =         true)]
	public bool tail_color;

	public override bool Equals(object obj)
	{
		return this.id.Equals(((RoadTailColor)obj).id);
	}


	[Column(Ignore =  true)]
	public virtual string DataId
	{
		get{ return this.id;}
		set{ this.id = value;}
	}
}
}
