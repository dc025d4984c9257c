/*
 * Runs a classic level. Enter turns the level's comma-separated map ids into prefabs before the
 * base class loads maps, and MapPrefab hands them out in a repeating cycle. OnGameEvent scores
 * each run event by the level's game mode and sends points through AddPoints, which calls OnWin
 * once the score reaches maxScore in a score mode. Update adds the time rule, calling OnFail(true)
 * when a time mode's play time reaches maxTime. Instance points at the controller that woke last.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

namespace game.mode
{
    /// <summary>
    /// A classic level: its maps (level.levelInfo, LevelInfo ids) repeat in order; it scores by
    /// the level's game mode, is won on reaching maxScore and, in a time mode, lost when maxTime
    /// runs out.
    /// </summary>
    public class ClassicModeController : AbsGameModeController
    {
        public static ClassicModeController Instance { get; private set; }

        private ClassicLevel level;
        private GameObject[] levelMaps;

        void Awake()
        {
            Instance = this;
        }

        public override int MissionScore
        {
            get { return level.maxScore; }
        }

        public override float MissionTime
        {
            get { return level.maxTime; }
        }

        private GameMode Mode
        {
            get { return (GameMode)level.gameMode; }
        }

        public override void Enter(object level)
        {
            this.level = (ClassicLevel)level;
            var ids = this.level.levelInfo.Split(',');
            levelMaps = new GameObject[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id is trimmed, so "3, 5" loads the same maps as "3,5"; the prefab comes
                // from the path1 of that id's level entry.
                levelMaps[i] = Resources.Load<GameObject>(GameModel.Instance.GetLevel(ids[i].Trim()).path1);
            }
            // This call must come after levelMaps is filled, because the base Enter loads two maps
            // at once through MapPrefab.
            base.Enter(level);
        }

        protected override GameObject MapPrefab(int index)
        {
            // The maps repeat in order: with ids "3,5", the run's maps 0, 1, 2 and 3 are 3, 5, 3
            // and 5.
            return levelMaps[index % levelMaps.Length];
        }

        public override void ShowInGameUI()
        {
            SingletonScript<UIManager>.Instance.Show("PageInGameClassic", level);
        }

        public override void OnGameEvent(GameEvent e)
        {
            switch (e)
            {
                case GameEvent.CollideRed:
                case GameEvent.CollideYellow:
                case GameEvent.CollideBlue:
                case GameEvent.CollideScoreEmtpy:
                    // Change and TimeCircle never score hits, and a colour mode scores only its
                    // own colour. An empty-score hit, whose HitColor is SCORE_EMPTY, therefore
                    // gives nothing in a colour mode, while the other modes add the combo for it.
                    if (!IsChangeModeNotScore(HitColor(e)) && Mode != GameMode.Change && Mode != GameMode.TimeCircle)
                    {
                        AddPoints(addScore);
                    }
                    break;
                case GameEvent.CollideSpecialRed:
                case GameEvent.CollideSpecialYellow:
                case GameEvent.CollideSpecialBlue:
                    if (Mode == GameMode.Change || Mode == GameMode.TimeCircle)
                    {
                    }
                    else if (Mode == GameMode.Red || Mode == GameMode.Yellow || Mode == GameMode.Blue)
                    {
                        // The colour modes add the combo without raising it, whatever the colour.
                        AddPoints(addScore);
                    }
                    else
                    {
                        // The remaining modes follow the endless rules and raise the combo before
                        // adding it.
                        ComboScore(e);
                    }
                    break;
                case GameEvent.Miss:
                case GameEvent.MissSpecial:
                    Miss();
                    break;
                case GameEvent.ChangeColor:
                    // Change mode scores one point per colour change instead of per hit.
                    if (Mode == GameMode.Change)
                    {
                        AddPoints(1);
                    }
                    break;
                case GameEvent.OnNewRoad:
                    // TimeCircle scores one point for each road the car enters.
                    if (Mode == GameMode.TimeCircle)
                    {
                        AddPoints(1);
                    }
                    break;
            }
        }

        protected override void AddPoints(int points)
        {
            base.AddPoints(points);
            // The check runs after the add, so the hit that reaches maxScore wins, and
            // isGameFinished stops later points from winning again. For example, with maxScore 10
            // and a score of 9, a hit worth 2 gives 11 and one OnWin.
            if (IsScoreMode() && Score >= MissionScore && !GameManager.Instance.isGameFinished)
            {
                GameManager.Instance.OnWin();
            }
        }

        protected override void Update()
        {
            // The base runs first, so GameTime already includes this frame when it is compared
            // with maxTime.
            base.Update();
            if (GameManager.Instance.currentGameMode == this && GameManager.Instance.Car.IsPlaying
                && GameManager.Instance.IsTimeMode() && GameTime >= MissionTime)
            {
                GameManager.Instance.OnFail(true);
            }
        }

        /// <summary>
        /// A colour mode scores only hits of its own colour (Blue mode: blue).
        /// </summary>
        bool IsChangeModeNotScore(ColorState color)
        {
            return (Mode == GameMode.Red && color != ColorState.RED)
                || (Mode == GameMode.Yellow && color != ColorState.YELLOW)
                || (Mode == GameMode.Blue && color != ColorState.BLUE);
        }

        bool IsScoreMode()
        {
            return Mode == GameMode.Red || Mode == GameMode.Yellow || Mode == GameMode.Blue || Mode == GameMode.Change
                || Mode == GameMode.TimeCircle || Mode == GameMode.NoLimitScore || Mode == GameMode.TimeScore;
        }

        static ColorState HitColor(GameEvent e)
        {
            switch (e)
            {
                case GameEvent.CollideRed:
                case GameEvent.CollideSpecialRed:
                    return ColorState.RED;
                case GameEvent.CollideYellow:
                case GameEvent.CollideSpecialYellow:
                    return ColorState.YELLOW;
                case GameEvent.CollideBlue:
                case GameEvent.CollideSpecialBlue:
                    return ColorState.BLUE;
            }
            // Empty-score hits end up here, as would any event that is not a coloured hit.
            return ColorState.SCORE_EMPTY;
        }
    }
}
