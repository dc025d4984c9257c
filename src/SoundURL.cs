/// <summary>
/// Names the sound and music clips by string keys held in public static fields that are not
/// readonly, so any code can reassign a key. GetChangeURL builds the color-change key by appending
/// a color word to fx_change_. RED gives fx_change_red and BLUE gives fx_change_blue. Every other
/// ColorState, YELLOW included, falls through to fx_change_yellow.
/// </summary>
public class SoundURL
{
    public static string BGM_MAIN = "m_bgm";
    public static string FX_BUTTON = "fx_button";
    public static string FX_COIN = "fx_coin";
    public static string FX_LOSE = "fx_lose";
    public static string FX_NEWROUND = "fx_newround";
    public static string FX_SPEEDUP = "fx_speedup";
    public static string FX_LITTLE_SPEEDUP = "fx_little_speedup";
    public static string FX_FLY = "fx_fly";
    public static string FX_SPSCORE = "fx_spscore";

    public static string FX_START1 = "fx_start1";
    public static string FX_START2 = "fx_start2";
    public static string FX_WIN = "fx_win";


    public static string FX_SCORE = "fx_score";
    public static string FX_SCORE1 = "fx_score1";
    public static string FX_SCORE2 = "fx_score2";
    public static string FX_SCORE3 = "fx_score3";
    public static string FX_SCORE4 = "fx_score4";
    public static string FX_SCORE5 = "fx_score5";
    public static string FX_SCORE6 = "fx_score6";
    public static string FX_REWARD = "fx_reward";
    public static string FX_BOOM = "fx_boom";

    public static string GetChangeURL(ColorState color)
    {
        string change_url = "fx_change_";
        if (color == ColorState.RED)
        {
            change_url += "red";
        }
        else if (color == ColorState.BLUE)
        {
            change_url += "blue";
        }
        else
        {
            change_url += "yellow";
        }
        return change_url;
    }
}
