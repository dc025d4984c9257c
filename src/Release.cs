using UnityEngine;

/// <summary>
/// 用于修改版本相关的信息。
/// 重新打包的时候，需要改这里的一些值
/// </summary>
public class Release  {

    /// <summary>
    /// 是否使用平台接口。
    /// </summary>
    public const bool enablePlatform = true;

    /// <summary>
    /// 是否使用flurry分析
    /// </summary>
    public const bool enableFlurry = true;
      
    /// <summary>
    /// 是否竞速模式
    /// </summary>
    public static bool raceMode = false;

    /// <summary>
    /// Unlike the const switches above, this flag and the ones below are static fields, so code can
    /// change them at run time.
    /// </summary>
    public static bool openUIDebug = false;

    /// <summary>
    /// 打开解锁皮肤按钮
    /// </summary>
    public static bool unlockAllSkin = false;

    /// <summary>
    /// 默认解锁所有关卡
    /// </summary>
    public static bool unlockAllLevel = false;
      

    /// <summary>
    /// 建造路面。
    /// 调试模式为False
    /// </summary>
    public static bool loadRoadBuilding = true;

}
