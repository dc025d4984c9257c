/*
 * Runs one round of the game. Hit events from the level (OnCommon, OnSpecial, OnChange, OnCircle,
 * OnWord, OnSpace) become score according to gameMode, and every score or time change checks the
 * mode's limits to end the round. OnWin and OnFail both lead to RestartC, which closes the UI,
 * waits, then shows a result page or restarts at once, chosen by the concrete type of
 * levelManager. The ChangeTo coroutines swap the level manager prefab over two frames and set
 * mode, limits and levelConfig; the Start*Level methods call them and then ResetGame. Round state
 * is mirrored into the GameContext singleton (level_score, per-word KVs, finish counters).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Song.Debug;
using Song.Unity;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class OldGameManager : SingletonScript<OldGameManager>
{
    public enum OldGameMode {
        [EnumLabel("无尽模式")]
        Endless = 1,
        [EnumLabel("撞红色模式")]
        Red,
        [EnumLabel("撞黄色模式")]
        Yellow,
        [EnumLabel("撞蓝色模式")]
        Green,
        [EnumLabel("变色模式")]
        Change,
        [EnumLabel("限时圈数模式")]
        TimeCircle,
        [EnumLabel("循环得分模式")]
        NoLimitScore,
        [EnumLabel("限时得分模式")]
        TimeScore,
        [EnumLabel("单词模式")]
        Word
    }

    [Serializable]
    public class Word {
        public WordState word;
        public int count;
    }

    [EnumLabel("游戏模式", 1, 2, 3, 4, 5)]
    public OldGameMode gameMode = OldGameMode.Endless;
    /// <summary>
    /// At MaxValue the score and time limits are never reached until a ChangeTo coroutine copies a
    /// level's limits in.
    /// </summary>
    public int maxScore = int.MaxValue;
    public float maxTime = float.MaxValue;
    /// <summary>
    /// Word targets for Word mode, rebuilt by ChangeToWordC.
    /// </summary>
    public List<Word> words;

    public AbsLevelManager levelManager;
    public TweenPosition cameraTween;
    public FollowCamera followCamera;

    /// <summary>
    /// Lets the rate dialog show at most once per lifetime of this component: set in Awake, cleared
    /// when the dialog opens.
    /// </summary>
    bool firstShowRate;

    int score;
    /// <summary>
    /// The setter writes through to GameContext.level_score, shows the floating score for non-zero
    /// values, then runs ScoreChange, so any assignment can end the round with a win.
    /// </summary>
    public int Score {
        get
        {
            return score;
        }

        set
        {
            score = value;
            Singleton<GameContext>.Instance.level_score = score;
            if (value != 0)
            {
                PlayFloating();
            }
            ScoreChange();
        }
    }
    int addScore = 1;
    /// <summary>
    /// Points per hit. OnSpecial grows it in the non-colour modes, while OnSpace and ResetGame put
    /// it back to 1.
    /// </summary>
    public int AddScore
    {
        get
        {
            return addScore;
        }
        set
        {
            addScore = value;
        }
    }
    bool isPlayingEffect;
    /// <summary>
    /// Set by OnWin and cleared by ResetGame, so scoring on during the delay before the result
    /// does not win again.
    /// </summary>
    bool hasWon;

    float gameTime;
    /// <summary>
    /// Assigning through the property runs TimeChange. OnWin and OnFail clear the backing field
    /// directly, so no time check fires while a round is ending.
    /// </summary>
    public float GameTime
    {
        get
        {
            return gameTime;
        }
        set
        {
            gameTime = value;
            TimeChange();
        }
    }

    /// <summary>
    /// Seven clips cycled by OnCommon through commonIndex modulo 7.
    /// </summary>
    string[] sounds = { SoundURL.FX_SCORE6, SoundURL.FX_SCORE, SoundURL.FX_SCORE1, SoundURL.FX_SCORE2, SoundURL.FX_SCORE3, SoundURL.FX_SCORE4, SoundURL.FX_SCORE5 };
    /// <summary>
    /// The level handed to result pages; null in endless.
    /// </summary>
    object levelConfig;
    int commonIndex;
    public override void Awake()
    {
        base.Awake();
        // The reset runs before the listener is registered, so the KV reset cannot reach OnWordCountChange
        // during Awake.
        ResetGame("Awake");

        Singleton<GameContext>.Instance.RegisterKvListener<int>("word_count", OnWordCountChange);
        firstShowRate = true;
        // When no FollowCamera is assigned, it is taken from the tween's object, since
        // PlayCameraAnimation needs both.
        if (followCamera == null && cameraTween != null)
        {
            followCamera = cameraTween.GetComponent<FollowCamera>();
        }
    }

    void OnDestroy()
    {
        // Mirrors the registration in Awake so GameContext stops calling back into a destroyed
        // object.
        Singleton<GameContext>.Instance.UnregisterKvListener<int>("word_count", OnWordCountChange);
    }

    /// <summary>
    /// Fires on word_count changes, which OnWord causes. It wins only when every target count is
    /// met. With targets SPANNER 3 and HAMMER 1 and collected 3 and 0, it returns at HAMMER; after
    /// one hammer it calls OnWin. An empty list wins on any change.
    /// </summary>
    void OnWordCountChange(string key, int oldValue, int newValue, params object[] messages)
    {
        if (gameMode == OldGameMode.Word)
        {
            for (int i = 0; i < words.Count; i++)
            {
                var word = words[i];
                if (word.count > Singleton<GameContext>.Instance.GetKv<int>(word.word.GetWordString())) return;
            }
            OnWin();
        }
    }
    /// <summary>
    /// Clears round state before asking the level manager for a new spline.
    /// </summary>
    public void OnStart(string src)
    {
        ResetGame("Onstart");
        ChangeSpline();

        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_START1);
    }
    public void OnStop()
    {

    }

    public void OnScore(int points)
    {
        Score += points;
    }

    /// <summary>
    /// Change and TimeCircle score only through OnChange or OnCircle. The colour modes add the
    /// current AddScore without growing it. Other modes raise AddScore first, then add it: from 1,
    /// a special gives +2, the next +3.
    /// </summary>
    public void OnSpecial()
    {
        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_SPSCORE);
        DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Medium);

        if (gameMode == OldGameMode.Change || gameMode == OldGameMode.TimeCircle)
        {

        }
        else if (gameMode == OldGameMode.Red || gameMode == OldGameMode.Yellow || gameMode == OldGameMode.Green)
        {
            Score += AddScore;
        }
        else
        {
            AddScore++;
            Score += AddScore;
            MessageCenter.SendMessage("special", new KeyValuesUpdate("count", AddScore));
        }
    }

    public void OnCommon(ColorState colorState)
    {
        // The index is advanced before use, so the first hit after a reset plays sounds[1] and the
        // seventh wraps to sounds[0].
        commonIndex++;
        commonIndex = commonIndex % 7;
        SingletonScript<SoundManager>.Instance.PlaySound(sounds[commonIndex]);

        // In a colour mode, hitting a colour other than the mode's own scores nothing.
        if (IsChangeModeNotScore(colorState))
        {
            
        }
        else if (gameMode == OldGameMode.Change || gameMode == OldGameMode.TimeCircle)
        {
        }
        else if (gameMode == OldGameMode.Word)
        {
        }
        else
        {
            // Only the remaining modes score common hits, here Endless, NoLimitScore and
            // TimeScore.
            DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
            Score += AddScore;
        }
    }
    public void OnSpace()
    {
        // A miss ends the streak, so the next special starts growing from 1 again.
        AddScore = 1;
        Debug.LogError("miss");
        MessageCenter.SendMessage("miss", new KeyValuesUpdate("miss", null));
    }
    public void OnChange(ColorState colorState)
    {
        if (gameMode == OldGameMode.Change)
        {
            // Score++ goes through the setter, so reaching maxScore in Change mode wins.
            Score++;
        }
        DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Medium);
    }

    public void OnCircle()
    {
        if (gameMode == OldGameMode.TimeCircle)
        {
            Score++;
        }

        if (gameMode == OldGameMode.Endless)
        {
            // In endless the lap count is kept in GameContext instead of the score.
            Singleton<GameContext>.Instance.level_circle++;
        }
        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_NEWROUND);
    }

    public void OnWord(WordState wordState)
    {
        // The per-word KV is raised before word_count, because the word_count change runs
        // OnWordCountChange, which reads these per-word counts.
        int count = Singleton<GameContext>.Instance.GetKv<int>(wordState.GetWordString());        
        Singleton<GameContext>.Instance.SetKv<int>(wordState.GetWordString(), count + 1);
        Singleton<GameContext>.Instance.word_count++;
    }

    public void ScoreChange()
    {
        // Win by score applies only to modes listed in IsScoreMode.
        if (IsScoreMode() && Score >= maxScore)
        {
            Debuger.Log("max score");
            OnWin();
        }
    }
    public void TimeChange()
    {
        if (IsTimeMode() && GameTime >= maxTime)
        {
            Debuger.Log("time out");
            OnFail();
        }
    }
    public void OnWin()
    {
        // Scoring can go on during RestartC's delay, so later score checks return here instead of
        // counting another finish.
        if (hasWon)
        {
            return;
        }
        hasWon = true;
        gameTime = 0;
        StartCoroutine(RestartC(true));
        // Both outcomes count a finish, and the first finish after the daily login also bumps
        // login_finish_count once.
        Singleton<GameContext>.Instance.level_finish_count++;

        if (Singleton<GameContext>.Instance.daily_first_complete)
        {
            Singleton<GameContext>.Instance.login_finish_count++;
            Singleton<GameContext>.Instance.daily_first_complete = false;
        }
    }
    /// <summary>
    /// Unlike OnWin, this has no guard, so each call counts another finish and starts another
    /// RestartC.
    /// </summary>
    public void OnFail()
    {
        DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Heavy);
        gameTime = 0;
        StartCoroutine(RestartC(false));
        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_LOSE);
        Singleton<GameContext>.Instance.level_finish_count++;
        if (Singleton<GameContext>.Instance.daily_first_complete)
        {
            Singleton<GameContext>.Instance.login_finish_count++;
            Singleton<GameContext>.Instance.daily_first_complete = false;
        }
    }

    /// <summary>
    /// A loss plays the camera shift and waits 0.5 seconds; a win waits 1.5 seconds in total. Then
    /// endless losses offer revive, challenge managers show their result page with levelConfig, and
    /// the test managers restart at once. An endless win shows nothing here.
    /// </summary>
    IEnumerator RestartC(bool isWin)
    {
        SingletonScript<UIManager>.Instance.CloseAll();
        if (!isWin)
        {
            PlayCameraAnimation();
        }
        if (isWin)
        {
            yield return new WaitForSeconds(1f);
        }
        OnStop();
        yield return new WaitForSeconds(0.5f);

        if (!isWin)
        {
            if (levelManager is OldEndlessManager)
            {
                SingletonScript<UIManager>.Instance.Show("PageRevive");
            }
            else if (levelManager is LimitLevelManager)
            {
                SingletonScript<UIManager>.Instance.Show("PageChallengeFail", levelConfig);
            }
            else if (levelManager is LevelTest)
            {
                ReStart();
                OnStart("LevelTest");
            }
            else if (levelManager is WordLevelManager)
            {
                SingletonScript<UIManager>.Instance.Show("PageChallengeFail", levelConfig);
            }
            else if (levelManager is WordLevelTest)
            {
                ReStart();
                OnStart("WordLevelTest");
            }
        }
        else
        {
            if (levelManager is LimitLevelManager)
            {
                SingletonScript<UIManager>.Instance.Show("PageChallengeWin", levelConfig);
            }
            else if (levelManager is WordLevelManager)
            {
                SingletonScript<UIManager>.Instance.Show("PageChallengeWin", levelConfig);
            }
            else if (levelManager is LevelTest)
            {
                ReStart();
                OnStart("LevelTest---");
            }
            else if (levelManager is WordLevelTest)
            {
                ReStart();
                OnStart(" WordLevelTest----");
            }
        }
    }

    public void OnRevive()
    {
        // The level manager restores play first, then the in-game endless UI is shown again.
        levelManager.OnRevive();
        SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
        SingletonScript<UIManager>.Instance.Show("PageInGameEndless");
        SingletonScript<UIManager>.Instance.Show("FixedReviveTapToStart");

    }

    public void ReviveStart()
    {
        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_START1);
    }

    public void OnPause()
    {
        // WaitForSeconds runs on scaled time, so a pending RestartC or StopCameraC also stalls
        // while paused.
        Time.timeScale = 0;
        SingletonScript<UIManager>.Instance.Show("DlgPause");
    }

    public void OnContinue()
    {
        Time.timeScale = 1;
        SingletonScript<UIManager>.Instance.Close("DlgPause");
    }



    public void ReStart()
    {
        // Round state is cleared before the level manager restarts its level.
        ResetGame("Restart");
        levelManager.Restart();
    }

    public void PlayCameraAnimation()
    {
        // playAni stays true for the one-second StopCameraC window while the tween slides the
        // camera 0.8 units along negative x from where it is now.
        followCamera.playAni = true;
        cameraTween.from = cameraTween.transform.position;
        cameraTween.to = cameraTween.transform.position + new Vector3(-0.8f, 0, 0);
        cameraTween.ResetToBeginning();
        cameraTween.PlayForward();
        StartCoroutine(StopCameraC());
    }

    IEnumerator StopCameraC()
    {
        yield return new WaitForSeconds(1f);
        followCamera.playAni = false;
    }


    /// <summary>
    /// hasWon is cleared before Score is set to 0, so the ScoreChange check that the setter runs
    /// starts from a fresh round. Values go through the properties so GameContext.level_score and
    /// the time check update too, and ResetKv clears the per-word counts.
    /// </summary>
    public void ResetGame(string src)
    {
        hasWon = false;
        GameTime = 0;
        Score = 0;
        AddScore = 1;
        commonIndex = 0;
        MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
        Singleton<GameContext>.Instance.ResetKv();
    }

    public void PlayFloating()
    {
        // Sends the current AddScore as the floating amount, even when the score change came from
        // a different value.
        MessageCenter.SendMessage("floatScore", new KeyValuesUpdate("count", AddScore));
    }

    public void SpeedUpStart()
    {
        // Pairs with SpeedUpEnd and ResetGame, which send the same message key with the hide flag.
        MessageCenter.SendMessage("speedup", new KeyValuesUpdate("show", true));
        SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_SPEEDUP);
    }
    public void SpeedUpEnd()
    {
        MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
    }


    void Update()
    {
    }

    #region 模式相关
    public bool IsChangeModeNotScore(ColorState colorState)
    {
        // True only in Red, Yellow or Green mode when the hit colour is not the one that mode is
        // compared against; OnCommon then skips scoring.
        return (gameMode == OldGameMode.Red && colorState != ColorState.RED) || 
            (gameMode == OldGameMode.Yellow && colorState != ColorState.YELLOW) || 
            (gameMode == OldGameMode.Green && colorState != ColorState.BLUE);
    }

    public bool IsScoreMode()
    {
        // Every mode except Endless and Word, which end by revive or by word targets instead.
        return gameMode == OldGameMode.Red ||
                    gameMode == OldGameMode.Yellow ||
                    gameMode == OldGameMode.Green ||
                    gameMode == OldGameMode.Change ||
                    gameMode == OldGameMode.TimeCircle ||
                    gameMode == OldGameMode.NoLimitScore ||
                    gameMode == OldGameMode.TimeScore;
    }
    public bool IsTimeMode() {
        return gameMode == OldGameMode.TimeCircle ||
                   gameMode == OldGameMode.TimeScore;
    }

    public void ChangeToClassic(ClassicLevel classicLevel)
    {
        // StartCoroutine runs ChangeToClassicC up to its first yield at once, so mode, limits and
        // the release of the old manager are done before the caller's next line.
        StartCoroutine(ChangeToClassicC(classicLevel));
    }

    IEnumerator ChangeToClassicC(ClassicLevel classicLevel)
    {
        gameMode = (OldGameMode)classicLevel.gameMode;
        maxScore = classicLevel.maxScore;
        maxTime = classicLevel.maxTime;
        levelManager.Release();
        SingletonScript<ResourcesMgr>.Instance.ReleaseObj(levelManager.gameObject);
        // One frame passes between releasing the old manager and loading the new prefab, and
        // another before ResetSpline so the new manager has been set up.
        yield return null;
        GameObject lm = SingletonScript<ResourcesMgr>.Instance.LoadGo("GlobalPrefabs/_LimitLevelManager");
        LimitLevelManager limitLevelManager = lm.GetComponent<LimitLevelManager>();
        limitLevelManager.InitLevels(classicLevel.levelInfo);
        levelManager = limitLevelManager;
        levelConfig = classicLevel;
        yield return null;
        levelManager.ResetSpline();
    }

    public void ChangeToSpeed(SpeedLevel speedLevel)
    {
        StartCoroutine(ChangeToSpeedC(speedLevel));
    }

    IEnumerator ChangeToSpeedC(SpeedLevel speedLevel)
    {
        // Speed levels reuse the limit-level prefab, differing only in the level data and the
        // config passed to result pages.
        gameMode = (OldGameMode)speedLevel.gameMode;
        maxScore = speedLevel.maxScore;
        maxTime = speedLevel.maxTime;
        levelManager.Release();
        SingletonScript<ResourcesMgr>.Instance.ReleaseObj(levelManager.gameObject);
        yield return null;
        GameObject lm = SingletonScript<ResourcesMgr>.Instance.LoadGo("GlobalPrefabs/_LimitLevelManager");
        LimitLevelManager limitLevelManager = lm.GetComponent<LimitLevelManager>();
        limitLevelManager.InitLevels(speedLevel.levelInfo);
        levelManager = limitLevelManager;
        levelConfig = speedLevel;
        yield return null;
        levelManager.ResetSpline();
    }

    public void ChangeToWord(WordLevel wordLevel)
    {
        StartCoroutine(ChangeToWordC(wordLevel));
    }

    IEnumerator ChangeToWordC(WordLevel wordLevel)
    {
        gameMode = (OldGameMode)wordLevel.gameMode;
        // Only words with a positive count become targets, so zero counts never block the win.
        words.Clear();

        if (wordLevel.spannerCount > 0)
        {
            words.Add(new Word{word = WordState.SPANNER, count = wordLevel.spannerCount});
        }

        if (wordLevel.hammerCount > 0)
        {
            words.Add(new Word{word = WordState.HAMMER, count = wordLevel.hammerCount});
        }

        if (wordLevel.toolkitCount > 0)
        {
            words.Add(new Word{word = WordState.TOOLKIT, count = wordLevel.toolkitCount});
        }

        if (wordLevel.screwCount > 0)
        {
            words.Add(new Word{word = WordState.SCREW, count = wordLevel.screwCount});
        }

        if (wordLevel.screwdriverCount > 0)
        {
            words.Add(new Word{word = WordState.SCREWDRIVER, count = wordLevel.screwdriverCount});
        }

        if (wordLevel.nutCount > 0)
        {
            words.Add(new Word{word = WordState.NUT, count = wordLevel.nutCount});
        }

        if (wordLevel.sprayCount > 0)
        {
            words.Add(new Word{word = WordState.SPRAY, count = wordLevel.sprayCount});
        }

        if (wordLevel.boxCount > 0)
        {
            words.Add(new Word{word = WordState.BOX, count = wordLevel.boxCount});
        }
        

        levelManager.Release();
        SingletonScript<ResourcesMgr>.Instance.ReleaseObj(levelManager.gameObject);
        yield return null;
        GameObject wm = SingletonScript<ResourcesMgr>.Instance.LoadGo("GlobalPrefabs/_WordLevelManager");
        WordLevelManager wordLevelManager = wm.GetComponent<WordLevelManager>();
        wordLevelManager.InitLevels(wordLevel.levelInfo);
        levelManager = wordLevelManager;
        levelConfig = wordLevel;
        yield return null;
        levelManager.ResetSpline();
    }

    public void ChangeToEndless()
    {
        StartCoroutine(ChangeToEndlessC());
    }

    IEnumerator ChangeToEndlessC()
    {
        // Limits go back to MaxValue and levelConfig to null. The endless manager gets no level
        // data.
        gameMode = OldGameMode.Endless;
        maxScore = int.MaxValue;
        maxTime = float.MaxValue;
        levelManager.Release();
        SingletonScript<ResourcesMgr>.Instance.ReleaseObj(levelManager.gameObject);
        yield return null;
        GameObject em = SingletonScript<ResourcesMgr>.Instance.LoadGo("GlobalPrefabs/_EndlessManager");
        OldEndlessManager endlessManager = em.GetComponent<OldEndlessManager>();
        levelManager = endlessManager;
        levelConfig = null;
        yield return null;
        levelManager.ResetSpline();
    }

    public void ReturnHome(bool showRate = false)
    {
        // The mode switch starts first, then the home and loading pages open over it.
        ChangeToEndless();        
        SingletonScript<UIManager>.Instance.CloseAll();
        SingletonScript<UIManager>.Instance.Show("PageMain");
        SingletonScript<UIManager>.Instance.Show("PageLoading", 1f);
        // The rate dialog needs the caller's showRate, a matching login count and the first
        // showing.
        if (showRate && IsRateLoginCount() && firstShowRate)
        {
            SingletonScript<UIManager>.Instance.Show("DlgRate");
            firstShowRate = false;
        }
    }

    public bool IsRateLoginCount()
    {
        // True only when login_count equals one of the listed values, so the prompt appears at
        // those logins and not between them.
        return Singleton<GameContext>.Instance.login_count == 5 ||
               Singleton<GameContext>.Instance.login_count == 25 ||
               Singleton<GameContext>.Instance.login_count == 100 ||
               Singleton<GameContext>.Instance.login_count == 200 ||
               Singleton<GameContext>.Instance.login_count == 200;
    }
    #endregion

    #region 关卡相关
    public void StartLevel(object levelInfo)
    {
        // Other level types are ignored.
        if (levelInfo is ClassicLevel)
        {
            StartClassicLevel((ClassicLevel)levelInfo);
        }
        else if (levelInfo is SpeedLevel)
        {
            StartSpeedLevel((SpeedLevel)levelInfo);
        }
        else if (levelInfo is WordLevel)
        {
            StartWordLevel((WordLevel)levelInfo);
        }
    }
    public void StartClassicLevel(ClassicLevel classicLevel)
    {
        // The first-entry event and the saved firstStart flag change only on the first start,
        // while Classic_enter logs every start.
        if (classicLevel.firstStart)
        {
            Singleton<FlurryLogger>.Instance.Classic_first_enter(classicLevel.name);
            classicLevel.firstStart = false;
            SingletonScript<GameModel>.Instance.model.Update<ClassicLevel>(classicLevel);
        }

        Singleton<FlurryLogger>.Instance.Classic_enter(classicLevel.name);

        // ChangeToClassic has already set mode and limits synchronously, so ResetGame runs against
        // the new limits.
        ChangeToClassic(classicLevel);        
        ResetGame("StartClasicLevel");
        SingletonScript<UIManager>.Instance.CloseAll();
        SingletonScript<UIManager>.Instance.Show("PageInGameClassic", classicLevel);
        SingletonScript<UIManager>.Instance.Show("PageLoading", 1f);
    }

    public void StartSpeedLevel(SpeedLevel speedLevel)
    {
        if (speedLevel.firstStart)
        {
            speedLevel.firstStart = false;
            SingletonScript<GameModel>.Instance.model.Update<SpeedLevel>(speedLevel);
        }

        ChangeToSpeed(speedLevel);        
        ResetGame("startspeedlevel");        
        SingletonScript<UIManager>.Instance.CloseAll();
        SingletonScript<UIManager>.Instance.Show("PageInGameSpeed", speedLevel);
        SingletonScript<UIManager>.Instance.Show("PageLoading", 1f);
    }

    public void StartWordLevel(WordLevel wordLevel)
    {
        if (wordLevel.firstStart)
        {
            wordLevel.firstStart = false;
            SingletonScript<GameModel>.Instance.model.Update<WordLevel>(wordLevel);
        }

        ChangeToWord(wordLevel);
        ResetGame("startWordLevel");
        SingletonScript<UIManager>.Instance.CloseAll();
        // Unlike the other starts, no in-game page is shown here, only loading.
        SingletonScript<UIManager>.Instance.Show("PageLoading", 1f);
    }

    public bool ChangeSpline()
    {
        // Returns whatever the level manager reports for the spline change.
        return levelManager.ChangeSpline();
    }
    #endregion
}
