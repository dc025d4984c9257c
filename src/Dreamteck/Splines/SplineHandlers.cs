/*
 * Declares two parameterless void delegate types for spline events and no other members.
 */
namespace Dreamteck.Splines
{
    public delegate void EmptySplineHandler();

    public delegate void SplineReachHandler();
}
