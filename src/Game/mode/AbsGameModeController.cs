using System.Collections.Generic;
using Control;
using UnityEngine;
using jalriNor.Cs;

namespace game.mode
{
    /// <summary>
    /// A game mode: which maps make the road (two loaded ahead of the car, each placed where the
    /// last one ends), how the events of a run score, and which in-game page shows.
    /// </summary>
    public abstract class AbsGameModeController : MonoBehaviour
    {
        public GameObject[] mapPrefabs;
        public LinkedList<Map> loadedMap = new LinkedList<Map>();

        /// <summary>The combo: what the next common hit adds.</summary>
        protected int addScore = 1;
        /// <summary>How many maps this run has loaded so far.</summary>
        private int mapCount;

        public virtual int MissionScore
        {
            get { return int.MaxValue; }
        }

        public virtual float MissionTime
        {
            get { return float.MaxValue; }
        }

        /// <summary>Play time of the current run, on scaled time.</summary>
        public float GameTime { get; private set; }

        protected int Score
        {
            get { return Singleton<GameContext>.Instance.level_score; }
        }

        /// <summary>
        /// The map goes where the last loaded map's road ends (the first one stays where it is).
        /// </summary>
        public static void AddMapToLast(LinkedList<Map> loadedMap, Map map)
        {
            if (loadedMap.Count > 0)
            {
                map.transform.position += loadedMap.Last.Value.Road.EvaluatePosition(1) - map.Road.EvaluatePosition(0);
            }
            loadedMap.AddLast(map);
        }

        /// <summary>
        /// Starts the mode afresh: new maps, the car blue at the start of the first road.
        /// </summary>
        public virtual void Enter(object level)
        {
            ReleaseMaps();
            addScore = 1;
            GameTime = 0;
            LoadMap();
            LoadMap();
            var car = GameManager.Instance.Car;
            car.ResetRun(loadedMap.First.Value);
            car.apperance.ChangeColorState(ColorState.BLUE);
            ColorThemeManager.Instance.SetTheme(ColorState.BLUE);
        }

        public virtual void Exit()
        {
            ReleaseMaps();
        }

        public abstract void ShowInGameUI();

        /// <summary>The prefab of the index-th map of the run (0 is the first).</summary>
        protected abstract GameObject MapPrefab(int index);

        /// <summary>
        /// The car has left the first map: it goes, a new map is added at the end, and the next
        /// map is returned.
        /// </summary>
        public Map NextMap()
        {
            var old = loadedMap.First.Value;
            loadedMap.RemoveFirst();
            old.Release();
            Destroy(old.gameObject);
            LoadMap();
            return loadedMap.First.Value;
        }

        void LoadMap()
        {
            var go = Instantiate(MapPrefab(mapCount++)) as GameObject;
            var map = go.GetComponent<Map>();
            AddMapToLast(loadedMap, map);
            map.LevelSection.PreLoad();
            map.SetRoadSkin(Singleton<GameContext>.Instance.road_config);
        }

        void ReleaseMaps()
        {
            foreach (var map in loadedMap)
            {
                map.Release();
                Destroy(map.gameObject);
            }
            loadedMap.Clear();
            mapCount = 0;
        }

        public void SetRoadSkin()
        {
            foreach (var map in loadedMap)
            {
                map.SetRoadSkin(Singleton<GameContext>.Instance.road_config);
            }
        }

        public void SetMapColor(Vector3 buildingScale, Color roadColor)
        {
            foreach (var map in loadedMap)
            {
                map.LevelSection.SetBuildingColor(buildingScale);
                map.LevelSection.SetRoadColor(roadColor);
            }
        }

        public abstract void OnGameEvent(GameEvent e);

        protected virtual void Update()
        {
            if (GameManager.Instance.currentGameMode == this && GameManager.Instance.Car.IsPlaying)
            {
                GameTime += Time.deltaTime;
            }
        }

        /// <summary>
        /// Adds points to the run's score and floats them above the car.
        /// </summary>
        protected virtual void AddPoints(int points)
        {
            Singleton<GameContext>.Instance.level_score += points;
            MessageCenter.SendMessage("floatScore", new KeyValuesUpdate("count", points));
        }

        /// <summary>
        /// The endless rules: a common hit adds the combo, a special raises the combo and adds it,
        /// a miss sets the combo back to 1.
        /// </summary>
        protected void ComboScore(GameEvent e)
        {
            switch (e)
            {
                case GameEvent.CollideRed:
                case GameEvent.CollideYellow:
                case GameEvent.CollideBlue:
                case GameEvent.CollideScoreEmtpy:
                    AddPoints(addScore);
                    break;
                case GameEvent.CollideSpecialRed:
                case GameEvent.CollideSpecialYellow:
                case GameEvent.CollideSpecialBlue:
                    addScore++;
                    AddPoints(addScore);
                    MessageCenter.SendMessage("special", new KeyValuesUpdate("count", addScore));
                    break;
                case GameEvent.Miss:
                case GameEvent.MissSpecial:
                    Miss();
                    break;
            }
        }

        protected void Miss()
        {
            addScore = 1;
            MessageCenter.SendMessage("miss", new KeyValuesUpdate("miss", null));
        }
    }
}
