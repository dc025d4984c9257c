/*
 * Level-complete screen. Show marks the level from its first message complete. If RewardManager
 * says it will show a delayed reward, clicks are blocked until that reward's callback clears the
 * flag. Each button shows an interval ad, then either returns to the challenge list or starts the
 * next classic level.
 */
using System;
using Control;
using Game;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

public class PageChallengeWin : FullScreenUIForm
{
    /// <summary>
    /// Static, so every instance shares the block, and it holds until the reward callback runs.
    /// </summary>
    public static bool frozeClick = false;

    private object levelConfig;

    public override void Awake()
    {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;
    }

    private void Next()
    {
        // A config that is not a ClassicLevel leads to no action.
        if (levelConfig is ClassicLevel)
        {
            ClassicLevel level = levelConfig as ClassicLevel;
            // Looks up the next level by index plus one; if there is none, as after the last
            // level, play returns home instead.
            ClassicLevel nextLevel = SingletonScript<GameModel>.Instance.GetClassicLevel(level.levelIndex + 1);
            if (nextLevel != null)
            {
                SingletonScript<GameManager>.Instance.StartChallengeLevel(nextLevel);
            }
            else
            {
                SingletonScript<GameManager>.Instance.ReturnHome();
            }
        }
    }

    #region BaseUIForm抽象方法

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        if (messages.Length > 0)
        {
            levelConfig = messages[0];
            DataManager.Instance.CompleteLevel(levelConfig);
        }

        if (SingletonScript<RewardManager>.Instance.ShowRewardDelay(() => { frozeClick = false; }))
        {
            frozeClick = true;
        }

    }

    public override void ClickBackKey()
    {
        return;
    }

    public override void OnClick(GameObject go)
    {
        if (frozeClick) return;

        switch (go.name)
        {
            case "complete_01_anniu01":
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
                SingletonScript<GameManager>.Instance.ReturnChallenge();
                break;
            case "complete_01_anniu02":
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
                Next();
                break;
        }
    }

    public override void Close()
    {
        base.Close();
        SingletonScript<SoundManager>.Instance.StopSoundFade(SoundURL.FX_WIN);
    }

    #endregion

    #region 事件

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {
    }

    public override void OnHover(GameObject go, bool isOver)
    {
    }

    #endregion
}
