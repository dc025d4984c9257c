/*
 * Defines a two-value enum, DoNothing at 0 and EnableThenPlay at 1, with no logic attached.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
