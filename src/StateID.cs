/// <summary>
/// State identifiers for a state machine; NullStateID takes the value 0.
/// </summary>
public enum StateID
{
    NullStateID,
    ChasingPlayer,
    FollowingPath
}
