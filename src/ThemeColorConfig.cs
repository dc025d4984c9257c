/*
 * Singleton component holding per-color theme values for sky, buildings, roads and trails as
 * public fields, with lookups that pick trail start and end colors and the building color scale
 * for a ColorState.
 */
using UnityEngine;
public class ThemeColorConfig:SingletonComponent<ThemeColorConfig> {
    public Vector3 skyBlue;
    public Vector3 skyYellow;
    public Vector3 skyRed;
    public Vector3 buildingBlue;
    public Vector3 buildingYellow;
    public Vector3 buildingRed;
    public Color roadBlue;
    public Color roadYellow;
    public Color roadRed;

    /// <summary>
    /// Each trail start and end pair defaults to the same plain Unity color, so a trail has no
    /// gradient until these serialized fields are changed.
    /// </summary>
    public Color tailBlueStart=Color.blue;
    public Color tailBlueEnd = Color.blue;

    public Color tailRedStart = Color.red;
    public Color tailRedEnd = Color.red;
    public Color tailYellowStart = Color.yellow;
    public Color tailYellowEnd = Color.yellow;

    public Color heavyTailBlueStart = Color.blue;
    public Color heavyTailBlueEnd = Color.blue;

    public Color heavyTailRedStart = Color.red;
    public Color heavyTailRedEnd = Color.red;
    public Color heavyTailYellowStart = Color.yellow;
    public Color heavyTailYellowEnd = Color.yellow;
    /// <summary>
    /// isLight true picks the tail fields and false the heavyTail fields. BLUE and RED have their
    /// own branches, and any other state, YELLOW included, gets the yellow pair.
    /// </summary>
    public Color GetTailColorStart(ColorState color, bool isLight)
    {
        if(color==ColorState.BLUE)
        {
            return isLight?tailBlueStart: heavyTailBlueStart;
        }
        else if(color==ColorState.RED)
        {
            return isLight ? tailRedStart : heavyTailRedStart;
            }
        return isLight?tailYellowStart: heavyTailYellowStart;
    }

    /// <summary>
    /// Branches mirror GetTailColorStart, so a new color state must be added to both to keep start
    /// and end colors matched.
    /// </summary>
    public Color GetTailColorEnd(ColorState color,bool isLight)
    {
        if (color == ColorState.BLUE)
        {
            return isLight ? tailBlueEnd : heavyTailBlueEnd;
        }
        else if (color == ColorState.RED)
        {
            return isLight ? tailRedEnd : heavyTailRedEnd;
        }
        return isLight ? tailYellowEnd : heavyTailYellowEnd;
    }

    /// <summary>
    /// Unlike the tail lookups, YELLOW has its own case here, and any unmatched state falls back to
    /// buildingBlue.
    /// </summary>
    public Vector3 GetBuildingColorScale(ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
                return buildingRed;
            case ColorState.YELLOW:
                return buildingYellow;
            case ColorState.BLUE:
                return buildingBlue;
        }
        return buildingBlue;
    }
}
