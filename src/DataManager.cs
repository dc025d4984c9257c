/*
 * Applies one-off changes to the shared GameContext: gold and life deltas, the ad-free flag, daily
 * login counters and classic level completion. A single lazily created instance serves all
 * callers. Gold and life changes are refused, with no state change, when they would push the
 * balance below zero. The daily methods do nothing useful until WSTimer reports a server time.
 */
using Song.Debug;
using Song.Unity;
using Song.Utils;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class DataManager
{
    /// <summary>
    /// Created on the first read of Instance; the getter has no locking.
    /// </summary>
    private static DataManager sDataManager;
    public static DataManager Instance
    {
        get
        {
            if (sDataManager == null)
            {
                sDataManager = new DataManager();
            }

            return sDataManager;
        }
    }

    /// <summary>
    /// Zero returns true with no sound. Otherwise the sum must stay at or above zero: with 10 gold,
    /// -15 gives -5 and returns false, while -10 gives 0 and is applied. The coin sound plays only
    /// for gains.
    /// </summary>
    public bool AddGold(int count)
    {
        if (count == 0)
        {
            return true;
        }

        if (Singleton<GameContext>.Instance.gold_count + count >= 0)
        {
            if (count < 0)
            {
            }
            else
            {
                SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_COIN, true);
            }

            Singleton<GameContext>.Instance.gold_count += count;
            return true;
        }
        else
        {
            return false;
        }


    }

    /// <summary>
    /// Same rule as AddGold but silent, and it logs when the spend is refused.
    /// </summary>
    public bool AddLife(int count)
    {
        if (count == 0)
        {
            return true;
        }

        if (Singleton<GameContext>.Instance.life_count + count >= 0)
        {
            Singleton<GameContext>.Instance.life_count += count;
            return true;
        }
        else
        {
            Debuger.Log("life count is not enough");
            return false;
        }
    }

    public void Adfree()
    {
        Singleton<GameContext>.Instance.adfree = true;
        DoodlePlatform.SetBanner(false);
    }




    /// <summary>
    /// Runs only on the first login of the day by server time. daily_count reaching 2 sends the
    /// first-day analytics. daily_first_complete is later consumed by OldGameManager.OnWin or
    /// OnFail.
    /// </summary>
    public void UpdateDailyBonus()
    {
        if (!WSTimer.IsGetServerTime()) return;
        long serverTime = WSTimer.loginPlatTime;
        if (WSTimer.IsFirstLoginToday())
        {
            Singleton<GameContext>.Instance.last_login_time = serverTime;
            Singleton<GameContext>.Instance.daily_count++;
            if (Singleton<GameContext>.Instance.daily_count == 2)
            {
                Singleton<FlurryLogger>.Instance.FirstDay_Endless_pass(Singleton<GameContext>.Instance.endless_best_circle.ToString());
                Singleton<FlurryLogger>.Instance.FirstDay_Classic_pass(SingletonScript<GameModel>.Instance.GetCurClassicCount().ToString());
            }
            Singleton<GameContext>.Instance.daily_first_complete = true;
        }
    }

    /// <summary>
    /// A claim is open when claimed_count is below both daily_count and 6, so at most six are ever
    /// offered: claimed 2 with daily 3 gives true.
    /// </summary>
    public bool HasDailyBonus()
    {
        if (!WSTimer.IsGetServerTime()) return false;
        return DoodlePlatform.IsNetworkAvailable() && 
            Singleton<GameContext>.Instance.claimed_count < Singleton<GameContext>.Instance.daily_count &&
            Singleton<GameContext>.Instance.claimed_count < 6;
    }

    /// <summary>
    /// Only ClassicLevel is handled. The first-pass event fires only while complete is still false,
    /// then the level is saved and the completed count is recomputed.
    /// </summary>
    public void CompleteLevel(object levelConfig)
    {
        if (levelConfig is ClassicLevel)
        {
            ClassicLevel classicLevel = (ClassicLevel)levelConfig;
            if (!classicLevel.complete)
            {
                Singleton<FlurryLogger>.Instance.Classic_first_pass(classicLevel.name);                
            }
            classicLevel.complete = true;            
            SingletonScript<GameModel>.Instance.model.Update<ClassicLevel>(classicLevel);
            Singleton<GameContext>.Instance.classic_complete_count = SingletonScript<GameModel>.Instance.GetCurClassicCount();
        }
    }
}
