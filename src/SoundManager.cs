/*
 * Plays background music, sound effects and device vibration in response to game events, each
 * gated by a flag copied from the player's settings. Awake reads the three settings and subscribes
 * to their changes, and OnToggle keeps the flags current until OnDestroy unsubscribes. For color
 * collisions it walks a numbered series of score sounds, restarting the series whenever the
 * collided color changes and wrapping after seven steps.
 */
using DG.Tweening;
using UnityEngine;
using game.mode;
using Cs = jalriNor.Cs;

/// <summary>
/// Gates music, sound and vibration on the player's settings and maps each GameEvent to a sound
/// and a vibration strength.
/// </summary>
public class SoundManager : Song.Unity.Sound.AbsSoundManager<SoundManager>
{
    /// <summary>
    /// Only the length of this array is read here, to wrap collideIndex; the names actually played
    /// are built by GetScoreSound.
    /// </summary>
    private string[] collideSounds = new string[]{
        SoundURL.FX_SCORE,
        SoundURL.FX_SCORE1,
        SoundURL.FX_SCORE2,
        SoundURL.FX_SCORE3,
        SoundURL.FX_SCORE4,
        SoundURL.FX_SCORE5,
        SoundURL.FX_SCORE6
    };
    /// <summary>
    /// Last color collision event seen; a different color in OnGameEvent resets collideIndex so
    /// each color's series starts from its first sound.
    /// </summary>
    public GameEvent curColorEnt = GameEvent.None;

    public bool canPlayMusic;

    public bool canPlaySound;

    public bool canVibrate;

    /// <summary>
    /// Zero-based position in the current score sound series, kept in 0..6 by the modulo in
    /// OnGameEvent.
    /// </summary>
    private int collideIndex;

    public override void Awake()
    {
        base.Awake();
        this.canPlayMusic = Cs.Singleton<GameContext>.Instance.setting_music;
        this.canPlaySound = Cs.Singleton<GameContext>.Instance.setting_sound;
        this.canVibrate = Cs.Singleton<GameContext>.Instance.setting_shock;
        // These keys and this delegate must match the ones OnDestroy unregisters, or the listeners
        // stay attached after this object is gone.
        Cs.Singleton<GameContext>.Instance.RegisterKvListener<bool>("setting_music", this.OnToggle);
        Cs.Singleton<GameContext>.Instance.RegisterKvListener<bool>("setting_sound", this.OnToggle);
        Cs.Singleton<GameContext>.Instance.RegisterKvListener<bool>("setting_shock", this.OnToggle);
    }

    private void OnDestroy()
    {
        Cs.Singleton<GameContext>.Instance.UnregisterKvListener<bool>("setting_music", this.OnToggle);
        Cs.Singleton<GameContext>.Instance.UnregisterKvListener<bool>("setting_sound", this.OnToggle);
        Cs.Singleton<GameContext>.Instance.UnregisterKvListener<bool>("setting_shock", this.OnToggle);
    }

    private void OnToggle(string key, bool oldValue, bool newValue, params object[] messages)
    {
        if (key != null)
        {
            if (key == "setting_music")
            {
                this.canPlayMusic = newValue;
                // Turning music on only sets the flag, and nothing plays until PlayMusic or SetBgm
                // is called again. Turning it off stops the main BGM at once.
                if (this.canPlayMusic)
                {
                }
                else
                {
                    this.StopMusic(SoundURL.BGM_MAIN);
                }
                return;
            }
            if (key == "setting_sound")
            {
                this.canPlaySound = newValue;
                return;
            }
            if (key == "setting_shock")
            {
                this.canVibrate = newValue;
                return;
            }
        }
    }
    public override void PlayMusic(string name)
    {
        if (this.canPlayMusic)
        {
            base.PlayMusic(name);
        }
    }

    public override void PlaySound(string name, bool restart = false)
    {
        if (this.canPlaySound)
        {
            base.PlaySound(name, restart);
        }
    }
    /// <summary>
    /// Vibration and sound are gated by separate flags, so a player with sound off still feels
    /// vibration, and the reverse.
    /// </summary>
    public void OnGameEvent(GameEvent ent)
    {
        switch (ent)
        {
            case GameEvent.ChangeColor:
                 if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Medium);
                this.PlaySound(SoundURL.GetChangeURL(Control.GameManager.Instance.Car.apperance.ColorState), true);
                break;
            case GameEvent.CollideSpecialRed:
            case GameEvent.CollideSpecialYellow:
            case GameEvent.CollideSpecialBlue:
                this.PlaySound(SoundURL.FX_SPSCORE, true);
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Heavy);
                break;
            case GameEvent.OnFail:
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.HeavyLong);
                PlaySound(SoundURL.FX_BOOM, false);
                break;
            case GameEvent.OnWin:
                this.PlaySound(SoundURL.FX_WIN, true);
                break;
            case GameEvent.CollideRed:
            case GameEvent.CollideYellow:
            case GameEvent.CollideBlue:
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                // Trace: red, red, blue plays fx_red1, fx_red2, then resets and plays fx_blue1; an
                // eighth straight red wraps back to fx_red1. The index advances even when sound is
                // off, because PlaySound only gates playback.
                if (this.curColorEnt != ent)
                {
                    this.collideIndex = 0;
                }

                curColorEnt = ent;
                this.PlaySound(this.GetScoreSound(ent, this.collideIndex), true);
                collideIndex = (collideIndex + 1) % this.collideSounds.Length;
                break;
            case GameEvent.CollideGas:
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                this.PlaySound(SoundURL.FX_LITTLE_SPEEDUP, true);
                break;
            case GameEvent.CollideScoreEmtpy:
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                break;
            case GameEvent.CollideCoin:
                if (this.canVibrate) DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                break;
            case GameEvent.OnNewRoad:
                if (this.canVibrate) DoodlePlatform.VibrateWithTime(110);
               
                this.PlaySound(SoundURL.FX_NEWROUND, true);
                break;
            case GameEvent.SpeedUp:
                this.PlaySound(SoundURL.FX_SPEEDUP, true);
                break;
            case GameEvent.Miss:
                {
                    break;
                }

        }
    }
    public string GetScoreSound(GameEvent ent, int idx)
    {
        string prefix = string.Empty;
        if (ent == GameEvent.CollideBlue)
        {
            prefix = "fx_blue";
        }
        else if (ent == GameEvent.CollideYellow)
        {
            prefix = "fx_yellow";
        }
        else
        {
            prefix = "fx_red";
        }
        // Turns the zero-based index into a one-based name: CollideYellow with idx 2 gives
        // fx_yellow3. Any event other than blue or yellow, including non-collision events, gets
        // the red prefix.
        return string.Format("{0}{1}", prefix, idx + 1);
    }
    public void SetBgm(bool play)
    {


        // Reads the live setting from GameContext rather than canPlayMusic, and stops the main BGM
        // whenever play is false or music is disabled.
        if (Cs.Singleton<GameContext>.Instance.setting_music && play)
        {
            PlayMusic(SoundURL.BGM_MAIN);
        }
        else
        {
            StopMusic(SoundURL.BGM_MAIN);
        }
    }
    public void ResetGame()
    {
        // curColorEnt is left as it is; either way the next color collision plays the first sound
        // of its series.
        this.collideIndex = 0;
    }
}
