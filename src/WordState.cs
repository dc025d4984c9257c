/// <summary>
/// EMPTY is zero, so a default value means no symbol; the rest count up from 1.
/// </summary>
public enum WordState
{
    /// <summary>
    /// 没有文字符号
    /// </summary>
    EMPTY = 0,

    /// <summary>
    /// 扳手
    /// </summary>
    SPANNER,

    /// <summary>
    /// 锤子
    /// </summary>
    HAMMER,

    /// <summary>
    /// 工具箱
    /// </summary>
    TOOLKIT,

    /// <summary>
    /// 螺丝
    /// </summary>
    SCREW,

    /// <summary>
    /// 起子
    /// </summary>
    SCREWDRIVER,

    /// <summary>
    /// 螺帽
    /// </summary>
    NUT,

    /// <summary>
    /// 喷壶
    /// </summary>
    SPRAY,

    /// <summary>
    /// 箱子
    /// </summary>
    BOX
}
