/*
 * Adapts a generic enumerator of string/JsonData pairs to the non-generic IDictionaryEnumerator.
 * MoveNext and Reset are forwarded, and the current pair is exposed as a DictionaryEntry, a key or
 * a value.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
	internal class OrderedDictionaryEnumerator : IEnumerator,
                                               IDictionaryEnumerator
    {
		IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;
        
		public OrderedDictionaryEnumerator (
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }

		public object Current {
			get { return Entry; }
		}

		public DictionaryEntry Entry {
			get {
				// A new DictionaryEntry is built on each read, so Current boxes a fresh struct on
				// every call.
				KeyValuePair<string, JsonData> curr = list_enumerator.Current;
				return new DictionaryEntry (curr.Key, curr.Value);
			}
		}

		public object Key {
			get { return list_enumerator.Current.Key; }
		}

		public object Value {
			get { return list_enumerator.Current.Value; }
		}

		public bool MoveNext ()
		{
			return list_enumerator.MoveNext ();
		}

		public void Reset ()
		{
			list_enumerator.Reset ();
		}
	}
}
