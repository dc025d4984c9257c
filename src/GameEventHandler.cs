using Control;
using game.mode;
using Song.Unity;

/// <summary>
/// Passes every game event to the sound manager and to the current game mode.
/// </summary>
public class GameEventHandler : SingletonScript<GameEventHandler>
{
	public void Notify(GameEvent e)
	{
		SoundManager.Instance.OnGameEvent(e);
		var mode = GameManager.Instance.currentGameMode;
		if (mode != null)
		{
			mode.OnGameEvent(e);
		}
	}
}
