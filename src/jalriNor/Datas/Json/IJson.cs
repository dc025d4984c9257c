/*
 * Contract for an object that fills itself from a JSON string through Parse.
 */
namespace jalriNor.Datas.Json
{
    public interface IJson
    {
        void Parse(string json);
    }
}
