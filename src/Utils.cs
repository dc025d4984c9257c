/*
 * Static helpers that turn ColorState and WordState values into fixed name strings, decide how
 * colors match, and evaluate curves. Each name lookup is a switch on the enum that falls through
 * to string.Empty for any value it does not list, so callers must handle an empty result. The
 * color predicates treat each hue's normal and special values as one family, and SCORE_EMPTY acts
 * as a wildcard barrier. The curve functions are pure: Bernstein-form Bézier curves of five, eight
 * and ten control points with analytic derivatives, plus a cubic Catmull-Rom-style spline with a
 * numeric tangent. Nothing here keeps state.
 */
using UnityEngine;
using System;
using jalriNor.Excel;

public static class Utils
{
    /// <summary>
    /// Shifts pos by delta units along the axis perpendicular to both dir and world up. Example:
    /// dir (0,0,1) gives R = (-1,0,0), so GetPos(origin, forward, 2) returns (-2,0,0). If dir is
    /// parallel to up, the cross product is zero, normalizing keeps it zero, and pos comes back
    /// unchanged.
    /// </summary>
    public static Vector3 GetPos(Vector3 pos, Vector3 dir, float delta)
    {
        Vector3 R = Vector3.Cross(dir, Vector3.up).normalized;
        return pos + R * delta;
    }

    /// <summary>
    /// Extension method that maps each of the eight WordState values to a key ending in "_count";
    /// any other value gives an empty string.
    /// </summary>
    public static string GetWordString(this WordState wordState)
    {
        switch (wordState)
        {
            case WordState.SPANNER:
                return "spanner_count";
            case WordState.HAMMER:
                return "hammer_count";
            case WordState.TOOLKIT:
                return "toolkit_count";
            case WordState.SCREW:
                return "screw_count";
            case WordState.SCREWDRIVER:
                return "screwdriver_count";
            case WordState.NUT:
                return "nut_count";
            case WordState.SPRAY:
                return "spray_count";
            case WordState.BOX:
                return "box_count";
        }
        return string.Empty;
    }

    /// <summary>
    /// GetWordPicYes builds on this result, so renaming an entry here renames both picture names
    /// for that word.
    /// </summary>
    public static string GetWordPicNo(WordState wordState)
    {
        switch (wordState)
        {
            case WordState.SPANNER:
                return "banshou";
            case WordState.HAMMER:
                return "chuizi";
            case WordState.TOOLKIT:
                return "gongjuxiang";
            case WordState.SCREW:
                return "luosi";
            case WordState.SCREWDRIVER:
                return "luosidao";
            case WordState.NUT:
                return "niu";
            case WordState.SPRAY:
                return "penqi";
            case WordState.BOX:
                return "xiangzi";
        }
        return string.Empty;
    }

    public static string GetWordPicYes(WordState wordState)
    {
        // Appends "_s" to the GetWordPicNo name, e.g. SPANNER gives "banshou_s"; an unlisted value
        // gives just "_s", not an empty string.
        return GetWordPicNo(wordState) + "_s";
    }

    public static string GetGasName(this ColorState color)
    {
        // Only the three plain colors have a gas name; special colors and SCORE_EMPTY give an
        // empty string.
        switch (color)
        {
            case ColorState.RED:
                return "redGas";
            case ColorState.BLUE:
                return "blueGas";
            case ColorState.YELLOW:
                return "yellowGas";
        }
        return string.Empty;
    }

    /// <summary>
    /// Gets the name of the barrier.
    /// </summary>
    /// <returns>The barrier name.</returns>
    /// <param name="colorState">Color state.</param>
    public static string GetBarrierName(ColorState colorState)
    {
        // Covers the three plain colors, their special variants and SCORE_EMPTY; it is the only
        // name lookup here that gives SCORE_EMPTY a name.
        switch (colorState)
        {
            case ColorState.YELLOW:
                return "yellowBarrier";
            case ColorState.RED:
                return "redBarrier";
            case ColorState.BLUE:
                return "blueBarrier";
            case ColorState.YELLOW_SPECIAL:
                return "yellowBarrierSpecial";
            case ColorState.RED_SPECIAL:
                return "redBarrierSpecial";
            case ColorState.BLUE_SPECIAL:
                return "blueBarrierSpecial";
            case ColorState.SCORE_EMPTY:
                return "EmptyBarrier";
        }
        return string.Empty;
    }

    public static string GetWordName(ColorState colorState, WordState wordState)
    {
        // Builds the name in two steps: the word part from wordState, then a color prefix from
        // colorState. Example: RED with HAMMER gives "redHammer" and BLUE with NUT gives
        // "greenNut". An unlisted word still yields a bare prefix such as "red", but an unlisted
        // color, special ones included, gives an empty string whatever the word.
        string word = string.Empty;
        switch (wordState)
        {
            case WordState.SPANNER:
                word = "Spanner";
                break;
            case WordState.HAMMER:
                word = "Hammer";
                break;
            case WordState.TOOLKIT:
                word = "Toolkit";
                break;
            case WordState.SCREW:
                word = "Screw";
                break;
            case WordState.SCREWDRIVER:
                word = "Screwdriver";
                break;
            case WordState.NUT:
                word = "Nut";
                break;
            case WordState.SPRAY:
                word = "Spray";
                break;
            case WordState.BOX:
                word = "Box";
                break;
            default:
                word = string.Empty;
                break;
        }
        switch (colorState)
        {
            case ColorState.RED:
                return "red" + word;
            case ColorState.YELLOW:
                return "yellow" + word;
            case ColorState.BLUE:
                return "green" + word;
        }
        return string.Empty;
    }

    /// <summary>
    /// change
    /// </summary>
    /// <returns>The name.</returns>
    /// <param name="colorState">Color state.</param>
    public static string GetChangeName(ColorState colorState)
    {
        // BLUE maps to the "green" prefix here, as in GetWordName and GetCarName; special colors
        // give an empty string.
        switch (colorState)
        {
            case ColorState.YELLOW:
                return "yellowChange";
            case ColorState.RED:
                return "redChange";
            case ColorState.BLUE:
                return "greenChange";
        }
        return string.Empty;
    }

    public static string GetShortChangeName(ColorState colorState, bool isDouble)
    {
        // isDouble picks the "Double" suffix over "Short" for the same color prefix, e.g. (RED,
        // true) gives "redChangeDouble".
        switch (colorState)
        {
            case ColorState.YELLOW:
                return isDouble ? "yellowChangeDouble" : "yellowChangeShort";
            case ColorState.RED:
                return isDouble ? "redChangeDouble" : "redChangeShort";
            case ColorState.BLUE:
                return isDouble ? "greenChangeDouble" : "greenChangeShort";
        }
        return string.Empty;
    }

    /// <summary>
    /// The name of the game object road
    /// </summary>
    /// <returns>The road name.</returns>
    public static string GetRoadName()
    {
        return "road";
    }

    public static string GetSceneName()
    {
        // A fixed object name; like GetRoadName and GetSpeedUp, it takes no input and never
        // varies.
        return "scene";
    }

    public static string GetSpeedUp()
    {
        return "speedUp";
    }

    public static string GetCarName(ColorState colorState)
    {
        // Uses the same three-color mapping as GetChangeName with a "Car" suffix; any other value
        // gives an empty string.
        switch (colorState)
        {
            case ColorState.YELLOW:
                return "yellowCar";
            case ColorState.RED:
                return "redCar";
            case ColorState.BLUE:
                return "greenCar";
        }
        return string.Empty;
    }

    public static string GetCarPath(ColorState colorState, CarConfig carConfig)
    {
        // The result is whatever carConfig holds for the hue. carConfig is only dereferenced for
        // the three plain colors; any other color returns an empty string without reading it.
        switch (colorState)
        {
            case ColorState.YELLOW:
                return carConfig.pathYellow;
            case ColorState.RED:
                return carConfig.pathRed;
            case ColorState.BLUE:
                return carConfig.pathGreen;
        }
        return string.Empty;
    }

    /// <summary>
    /// tail
    /// </summary>
    /// <returns>The tail name.</returns>
    public static string GetTailName()
    {
        return "tail";
    }

    /// <summary>
    /// 时速
    /// </summary>
    /// <returns>The level speed name.</returns>
    public static string GetLevelSpeedName()
    {
        return "levelSpeed";
    }

    public static string GetLevelSpeedPath()
    {
        // A prefab path paired with GetLevelSpeedName; GetLevelEndPath pairs with GetLevelEndName
        // the same way.
        return "Prefabs/Other/LevelSpeed";
    }

    /// <summary>
    /// 关卡结束
    /// </summary>
    /// <returns>The level end name.</returns>
    public static string GetLevelEndName()
    {
        return "levelEnd";
    }

    public static string GetLevelEndPath()
    {
        return "Prefabs/Other/LevelEnd";
    }

    public static string GetIcon(string id)
    {
        return "che_3";
    }

    public static string GetEffectName(ColorState colorState)
    {
        // Each special color shares the effect name of its plain hue, so RED and RED_SPECIAL give
        // the same string; SCORE_EMPTY and other values give an empty string.
        switch (colorState)
        {
            case ColorState.YELLOW:
                return "lizi_zhuangji_huang";
            case ColorState.RED:
                return "lizi_zhuangji_hong";
            case ColorState.BLUE:
                return "lizi_zhuangji_lan";
            case ColorState.YELLOW_SPECIAL:
                return "lizi_zhuangji_huang";
            case ColorState.RED_SPECIAL:
                return "lizi_zhuangji_hong";
            case ColorState.BLUE_SPECIAL:
                return "lizi_zhuangji_lan";
        }
        return string.Empty;
    }

    public static string GetChangeEffectName(ColorState colorState)
    {
        // Unlike GetEffectName, only the three plain colors have a change effect; special variants
        // give an empty string.
        switch (colorState)
        {
            case ColorState.RED:
                return "lizi_change_hong";
            case ColorState.YELLOW:
                return "lizi_change_huang";
            case ColorState.BLUE:
                return "lizi_change_lan";
        }
        return string.Empty;
    }

    /// <summary>
    /// Extension method that compares by hue family: a color and its special variant match in
    /// either direction. Example: BLUE against BLUE_SPECIAL and BLUE_SPECIAL against BLUE are both
    /// true, while RED against BLUE is false.
    /// </summary>
    public static bool IsSameColor(this ColorState colorState, ColorState barrier)
    {
        // A SCORE_EMPTY barrier matches any color, including SCORE_EMPTY itself and values outside
        // the three families.
        if (barrier == ColorState.SCORE_EMPTY)
            return true;
        if (colorState == ColorState.BLUE || colorState == ColorState.BLUE_SPECIAL)
        {
            if (barrier == ColorState.BLUE || barrier == ColorState.BLUE_SPECIAL)
                return true;
        }
        if (colorState == ColorState.RED || colorState == ColorState.RED_SPECIAL)
        {
            if (barrier == ColorState.RED || barrier == ColorState.RED_SPECIAL)
                return true;
        }
        if (colorState == ColorState.YELLOW || colorState == ColorState.YELLOW_SPECIAL)
        {
            if (barrier == ColorState.YELLOW || barrier == ColorState.YELLOW_SPECIAL)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Stricter than IsSameColor: it is true only when a plain color meets the special variant of
    /// its own hue. A special colorState always gives false, e.g. (RED_SPECIAL, RED_SPECIAL) is
    /// false, and SCORE_EMPTY on either side is false as well.
    /// </summary>
    public static bool IsSpecialBarrier(ColorState colorState, ColorState barrier)
    {
        if (colorState == ColorState.BLUE && barrier == ColorState.BLUE_SPECIAL)
            return true;
        if (colorState == ColorState.RED && barrier == ColorState.RED_SPECIAL)
            return true;
        if (colorState == ColorState.YELLOW && barrier == ColorState.YELLOW_SPECIAL)
            return true;
        return false;
    }

    public static bool IsSpecialColor(this ColorState color)
    {
        // IsSpecialColor and IsNormalColor each list three values; SCORE_EMPTY and any other value
        // belong to neither, so both return false for it.
        switch (color)
        {
            case ColorState.RED_SPECIAL:
            case ColorState.YELLOW_SPECIAL:
            case ColorState.BLUE_SPECIAL:
                return true;
        }
        return false;
    }

    public static bool IsNormalColor(this ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
            case ColorState.YELLOW:
            case ColorState.BLUE:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 获取五次贝塞尔曲线上的位置。
    /// </summary>
    public static Vector3 GetBezierat(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, float t)
    {
        // Quartic Bernstein form with weights 1, 4, 6, 4, 1 over five control points. t = 0
        // returns a, t = 1 returns e, and the weights sum to 1 for every t; at t = 0.5 each weight
        // is its coefficient over 16, so c counts 6/16. t is not clamped, so values outside 0 to 1
        // extrapolate.
        return (float) Math.Pow(1 - t, 4)*a + 4*(float) Math.Pow(1 - t, 3)*t*b + 6*(float) Math.Pow(1 - t, 2)*
               (float) Math.Pow(t, 2)*c + 4*(1 - t)*(float) Math.Pow(t, 3)*d + (float) Math.Pow(t, 4)*e;
    }

    /// <summary>
    /// The analytic derivative of the same quartic with respect to t, for one coordinate, divided
    /// by length; passing 1 gives the raw derivative. Example: with a to e = 0, 1, 2, 3, 4 the
    /// curve is 4t, so the result is 4/length for every t. A length of zero yields infinity or NaN,
    /// as double division does.
    /// </summary>
    public static double GetBezieratTangent(float a, float b, float c, float d, float e, float t, float length)
    {
        return (-4f*a*Math.Pow(1 - t, 3) + 4f*b*(Math.Pow(1 - t, 3) - 3 * t * Math.Pow(1 - t, 2)) +
                6*c*(2*t*Math.Pow(1 - t, 2) - 2*(1 - t)*Math.Pow(t, 2)) +
                4*d*(3*(1 - t)*Math.Pow(t, 2) - Math.Pow(t, 3)) + 4*e*Math.Pow(t, 3))/length;
    }

    /// <summary>
    /// Degree-nine Bernstein form over ten scalar control points with weights 1, 9, 36, 84, 126,
    /// 126, 84, 36, 9, 1; it returns p0 at t = 0 and p9 at t = 1.
    /// </summary>
    public static double Get10Bezierat(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9,
        float t)
    {
        return Math.Pow((1 - t), 9)*p0 + 9*Math.Pow((1 - t), 8)*t*p1 +
               36*Math.Pow((1 - t), 7)*Math.Pow(t, 2)*p2 +
               84*Math.Pow((1 - t), 6)*Math.Pow(t, 3)*p3 +
               126*Math.Pow((1 - t), 5)*Math.Pow(t, 4)*p4 +
               126*Math.Pow((1 - t), 4)*Math.Pow(t, 5)*p5 +
               84*Math.Pow((1 - t), 3)*Math.Pow(t, 6)*p6 +
               36*Math.Pow((1 - t), 2)*Math.Pow(t, 7)*p7 + 9*Math.Pow((1 - t), 1)*Math.Pow(t, 8)*p8 + Math.Pow(t, 9)*p9;
    }

    /// <summary>
    /// The derivative of Get10Bezierat with respect to t, taken term by term with the product rule
    /// and divided by length. At t = 0 only the first two terms survive, giving 9 * (p1 - p0) /
    /// length, and evenly spaced points 0 to 9 give a constant 9/length.
    /// </summary>
    public static double Get10BezieratTangent(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9,
        float t, float length)
    {
        return (-9f*p0*Math.Pow((1 - t), 8) + 9*p1*(Math.Pow((1 - t), 8) - 8*t*Math.Pow((1 - t), 7)) +
                36*p2*(2*t*Math.Pow((1 - t), 7) - 7*Math.Pow((1 - t), 6)*Math.Pow(t, 2)) +
                84*p3*(3*Math.Pow((1 - t), 6)*Math.Pow(t, 2) - 6*Math.Pow((1 - t), 5)*Math.Pow(t, 3)) +
                126*p4*(4*Math.Pow((1 - t), 5)*Math.Pow(t, 3) - 5*Math.Pow((1 - t), 4)*Math.Pow(t, 4)) +
                126*p5*(5*Math.Pow((1 - t), 4)*Math.Pow(t, 4) - 4*Math.Pow((1 - t), 3)*Math.Pow(t, 5)) +
                84*p6*(6*Math.Pow((1 - t), 3)*Math.Pow(t, 5) - 3*Math.Pow((1 - t), 2)*Math.Pow(t, 6)) +
                36*p7*(7*Math.Pow((1 - t), 2)*Math.Pow(t, 6) - 2*(1 - t)*Math.Pow(t, 7)) +
                9*p8*(8*(1 - t)*Math.Pow(t, 7) - Math.Pow(t, 8)) +
                9*p9*Math.Pow(t, 8))/length;
    }

    /// <summary>
    /// Degree-seven form with weights 1, 7, 21, 35, 35, 21, 7, 1 over eight control points; it
    /// returns p0 at t = 0 and p7 at t = 1.
    /// </summary>
    public static double Get8Bezierat(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float t)
    {
        return Math.Pow((1 - t), 7)*p0 + 7*Math.Pow((1 - t), 6)*t*p1 +
               21*Math.Pow((1 - t), 5)*Math.Pow(t, 2)*p2 +
               35*Math.Pow((1 - t), 4)*Math.Pow(t, 3)*p3 +
               35*Math.Pow((1 - t), 3)*Math.Pow(t, 4)*p4 +
               21*Math.Pow((1 - t), 2)*Math.Pow(t, 5)*p5 + 7*(1 - t)*Math.Pow(t, 6)*p6 + Math.Pow(t, 7)*p7;
    }

    public static double Get8BezieratTangent(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7,
        float t, float length)
    {
        // The derivative of Get8Bezierat divided by length; at t = 0 only the first two terms
        // survive, giving 7 * (p1 - p0) / length.
        return (-7f*p0*Math.Pow((1 - t), 6) + 7*p1*(Math.Pow((1 - t), 6) - 6*Math.Pow((1 - t), 5)*t) +
                21*p2*(2*Math.Pow((1 - t), 5)*t - 5*Math.Pow((1 - t), 4)*Math.Pow(t, 2)) +
                35*p3*(3*Math.Pow((1 - t), 4)*Math.Pow(t, 2) - 4*Math.Pow((1 - t), 3)*Math.Pow(t, 3)) +
                35*p4*(4*Math.Pow((1 - t), 3)*Math.Pow(t, 3) - 3*Math.Pow((1 - t), 2)*Math.Pow(t, 4)) +
                21*p5*(5*Math.Pow((1 - t), 2)*Math.Pow(t, 4) - 2*(1 - t)*Math.Pow(t, 5)) +
                7*p6*(6*(1 - t)*Math.Pow(t, 5) - Math.Pow(t, 6)) + 7*p7*Math.Pow(t, 6))/length;
    }

    /// <summary>
    /// 求取两个点之间，catmullrom曲线上的一个点
    /// </summary>
    /// <param name="p0">we only use p1-p2</param>
    /// <param name="p1">p1</param>
    /// <param name="p2">p2</param>
    /// <param name="p3">we only use p1-p2</param>
    /// <param name="t">control point factor</param>
    public static Vector3 CatmullRomPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // In some cases you will find people using 'Tension' as a parameter. 
        // Placing 1f in place of the tension will return the regular Catmul-Rom Spline
        // and placing 0f will return straight lines between points.
        //       
        // 1f = Catmul-Rom Spline
        // 0.5f = Cardinal Spline
        // 1f > Kochanek-Bartels Spline 
        float tension = 0.5f;

        //Note: It is common to see that small t are deviations from p0 to p1
        Vector3 a = p1;
        // Cubic coefficients in powers of t. With tension 0.5 the curve is at p1 when t = 0, and
        // at t = 1 the sum a+b+c+d collapses to p2. Its slope at t = 0 is b, half of p2 - p0, so
        // p0 and p3 only shape the slopes.
        Vector3 b = (p2 - p0)*tension;
        Vector3 c = (p2 - p1)*3 - (p3 - p1)*tension - (p2 - p0)*2*tension;
        Vector3 d = (p2 - p1)*-2f + (p3 - p1)*tension + (p2 - p0)*tension;

        // The cubic is evaluated directly as d·t³ + c·t² + b·t + a, and t is not clamped to 0 to
        // 1.
        Vector3 pos = d*t*t*t + c*t*t + b*t + a;

        return pos;
    }

    /// <summary>
    /// 求取两个点之间，catmullrom曲线上的一个点
    /// </summary>
    /// <param name="p0">we only use p1-p2</param>
    /// <param name="p1">p1</param>
    /// <param name="p2">p2</param>
    /// <param name="p3">we only use p1-p2</param>
    /// <param name="t">control point factor</param>
    public static float CatmullRomValue(float p0, float p1, float p2, float p3, float t)
    {
        // In some cases you will find people using 'Tension' as a parameter. 
        // Placing 1f in place of the tension will return the regular Catmul-Rom Spline
        // and placing 0f will return straight lines between points.
        //       
        // 1f = Catmul-Rom Spline
        // 0.5f = Cardinal Spline
        // 1f > Kochanek-Bartels Spline 
        float tension = 0.5f;

        //Note: It is common to see that small t are deviations from p0 to p1
        float a = p1;
        // Uses the same coefficients as CatmullRomPoint on a single float; the two stay consistent
        // only while both keep the same formulas and tension.
        float b = (p2 - p0)*tension;
        float c = (p2 - p1)*3 - (p3 - p1)*tension - (p2 - p0)*2*tension;
        float d = (p2 - p1)*-2f + (p3 - p1)*tension + (p2 - p0)*tension;

        // Example: p0 to p3 = 0, 0, 1, 1 gives a = 0, b = 0.5, c = 1.5 and d = -1, so t = 0.5
        // yields -0.125 + 0.375 + 0.25 = 0.5.
        float pos = d*t*t*t + c*t*t + b*t + a;

        return pos;
    }

    /// <summary>
    /// 求取曲线的正切
    /// </summary>
    public static float CatmullRomTangent(float p0, float p1, float p2, float p3, float t)
    {
        // Near either end, with t below 0.02 or above 0.98, the slope is reported as 0 instead of
        // computed, so callers see a flat tangent there even where the curve is steep.
        if (t < 0.02 || t > 0.98)
            return 0;
        // A central difference with a step of 0.01 on each side, divided by the 0.02 span. For the
        // 0, 0, 1, 1 example at t = 0.5 it gives about 1.25, which is the exact derivative 3dt² +
        // 2ct + b.
        return (CatmullRomValue(p0, p1, p2, p3, t + 0.01f) - CatmullRomValue(p0, p1, p2, p3, t - 0.01f))/0.02f;
    }
}
