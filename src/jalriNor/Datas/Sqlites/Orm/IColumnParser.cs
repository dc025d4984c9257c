/*
 * Contract for a column value that fills itself from a string.
 */
namespace jalriNor.Datas.Sqlites.Orm
{
    public interface IColumnParser
    {
        void FromString(string str);
    }
}
