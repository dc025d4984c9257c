/// <summary>
/// A message body: a key and its value.
/// </summary>
public class KeyValuesUpdate
{
	public readonly string key;
	public readonly object Values;

	public KeyValuesUpdate(string key, object values)
	{
		this.key = key;
		Values = values;
	}
}
