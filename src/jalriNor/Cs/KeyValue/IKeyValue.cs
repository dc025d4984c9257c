/*
 * Non-generic key-value contract; each get, set and contains method takes its key and value types
 * as type parameters on the call.
 */
namespace jalriNor.Cs.KeyValue
{
	/// <summary>
	/// Key value.
	/// </summary>
    public interface IKeyValue
    {
		TValue GetValue<TKey, TValue>(TKey key);

		void SetValue<TKey, TValue>(TKey key, TValue value);

		bool ContainsKey<TKey, TValue>(TKey key);

		bool ContainsValue<TKey, TValue>(TValue value);
    }
    
}
