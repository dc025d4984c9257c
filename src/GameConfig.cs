/*
 * Holds game-wide tuning numbers. The const values cover coins, lives, speeds, field of view and
 * timed effects. The public static fields below them hold movement, height, distance and test
 * values that any code can reassign while the game runs.
 */
using Song.Unity.GameObjects;
using UnityEngine;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Excel;

public class GameConfig
{
    public const int InitCoin = 0;
    public const int InitLife = 0;
    /// <summary>
    /// Const members are fixed at compile time, so callers get the literal value; the static fields
    /// from MOVE_WIDTH down are ordinary fields read at the moment they are used.
    /// </summary>
    public const float MinSpeed = 50f;
    public const float MaxSpeed = 75f;
    public const float SpeedUpMax = 85f;
    public const float LevelUpAddSpeed = 2.5f;
    public const float gasAddSpeed = 1f;
    public const float InitFov = 60f;

    public const float SpeedUpAdd = 15f;
    public const float SpeedUpDuration = 1f;

    public const float unVincibleDuration = 3;

    public static float MOVE_WIDTH = 4.5f;
    public static float BARRIER_HEIGHT = 0f;
    public static float CHANGE_HEIGHT = 0f;
    public static float MOVE_BALL_HEIGHT = 0f;
    public static float SPEED_HEIGHT = 0.15f;

    public static Vector3 MAX_POS = new Vector3(10000f, 10000f, 10000f);

    public static Vector3 SPEED_ANGLE = new Vector3(0, 0.3f, 0);
    public static float LOAD_DISTANCE = 250f;
    public static float DecorMapLength = 200f;
    public static float PassReleaseDis = 10f;
    public static bool isTest = true;
    public static float Default_Move_Speed = 4.5f;
}
