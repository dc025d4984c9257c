using jalriNor.Cs;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

namespace game.mode
{
    /// <summary>
    /// Endless: the first map prefab starts the road, then maps are picked at random; hits score
    /// with the combo and each new road raises level_circle.
    /// </summary>
    public class EndlessModeController : AbsGameModeController
    {
        public static EndlessModeController Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        protected override GameObject MapPrefab(int index)
        {
            return mapPrefabs[index == 0 ? 0 : Random.Range(0, mapPrefabs.Length)];
        }

        /// <summary>
        /// The HUD replaces the main page rather than stacking over it, so back does not return there
        /// while the car drives.
        /// </summary>
        public override void ShowInGameUI()
        {
            SingletonScript<UIManager>.Instance.CloseAll();
            SingletonScript<UIManager>.Instance.Show("PageInGameEndless");
        }

        public override void OnGameEvent(GameEvent e)
        {
            ComboScore(e);
            if (e == GameEvent.OnNewRoad)
            {
                Singleton<GameContext>.Instance.level_circle++;
            }
        }
    }
}
