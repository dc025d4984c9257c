/// <summary>
/// A section of a word level: its items (the words to collect among them) load and release like
/// any section's.
/// </summary>
public class CollectLevel : LevelSection
{
	public void LoadLevel()
	{
		PreLoad();
	}

	public void ReleaseItems()
	{
		ReleaseAllBarrierItems();
	}
}
