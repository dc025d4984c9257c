/// <summary>
/// Transition identifiers; NullTransition is 0, followed by SawPlayer and LostPlayer.
/// </summary>
public enum Transition
{
    NullTransition,
    SawPlayer,
    LostPlayer
}
