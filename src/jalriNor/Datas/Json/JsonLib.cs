/*
 * Contract for a JSON backend that turns strings into objects and objects into strings.
 */
namespace jalriNor.Datas.Json
{
    public interface JsonLib
    {
        T JsonToObject<T>(string json);
        object JsonToObject(string json, System.Type type);
        string ObjectToJson<T>(T t);
    }
}
