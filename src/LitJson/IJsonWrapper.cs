/*
 * Contract for a JSON value that can act as a list, an ordered dictionary or a scalar. The Is
 * properties report the current kind, the Get and Set pairs read or write the scalar, and
 * SetJsonType changes the kind. ToJson serializes to a string or into a JsonWriter. WrapperFactory
 * builds new wrappers.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsArray { get; }

        bool IsBoolean { get; }

        bool IsDouble { get; }

        bool IsInt { get; }

        bool IsLong { get; }

        bool IsObject { get; }

        bool IsString { get; }

        bool GetBoolean();

        double GetDouble();

        int GetInt();

        JsonType GetJsonType();

        long GetLong();

        string GetString();

        void SetBoolean(bool val);

        void SetDouble(double val);

        void SetInt(int val);

        void SetJsonType(JsonType type);

        void SetLong(long val);

        void SetString(string val);

        string ToJson();

        void ToJson(JsonWriter writer);
    }

    public delegate IJsonWrapper WrapperFactory();
}
