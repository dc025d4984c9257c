/// <summary>
/// Eight cell states numbered 0 to 7: empty, three colors, their special forms, then score-empty.
/// </summary>
public enum ColorState
{
    EMPTY = 0,

    RED = 1,

    YELLOW = 2,

    BLUE = 3,

    RED_SPECIAL = 4,

    YELLOW_SPECIAL = 5,

    BLUE_SPECIAL = 6,

    SCORE_EMPTY = 7
}
