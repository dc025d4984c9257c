/*
 * Contract that exposes a read-write identifier of the generic IdType.
 */
namespace jalriNor.Datas.Sqlites.Orm
{
    public interface IDataItem<IdType>
    {
        IdType DataId { get; set; }
    }
}
