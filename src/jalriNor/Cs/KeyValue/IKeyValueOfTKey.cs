/*
 * Adds a TKey type parameter to IKeyValue but redeclares the base methods with renamed type
 * parameters, which hides them.
 */
namespace jalriNor.Cs.KeyValue
{
    public interface IKeyValue<TKey> : IKeyValue
    {
		TValue GetValue<T0, TValue>(T0 key);

		void SetValue<T0, TValue>(T0 key, TValue value);

		bool ContainsKey<T0, TValue>(T0 key);

		bool ContainsValue<T0, TValue>(TValue value);
    }
}
