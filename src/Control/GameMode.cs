using jalriNor.Utils;

namespace Control
{
    public enum GameMode
    {
        /// <summary>
        /// Endless starts at 1, so a zero GameMode matches no member.
        /// </summary>
        [EnumLabelAttribute("无尽模式")]
        Endless = 1,

        /// <summary>
        /// 撞红色模式
        /// </summary>
        [EnumLabelAttribute("撞红色模式")]
        Red = 2,

        /// <summary>
        /// 撞黄色模式
        /// </summary>
        [EnumLabelAttribute("撞黄色模式")]
        Yellow = 3,

        /// <summary>
        /// 撞蓝色模式
        /// </summary>
        [EnumLabelAttribute("撞蓝色模式")]
        Blue = 4,

        /// <summary>
        /// 变色模式
        /// </summary>
        [EnumLabelAttribute("变色模式")]
        Change = 5,

        /// <summary>
        /// 限时圈数模式
        /// </summary>
        [EnumLabelAttribute("限时圈数模式")]
        TimeCircle = 6,

        /// <summary>
        /// 循环得分模式
        /// </summary>
        [EnumLabelAttribute("循环得分模式")]
        NoLimitScore = 7,

        /// <summary>
        /// 限时循环得分模式
        /// </summary>
        [EnumLabelAttribute("限时得分模式")]
        TimeScore = 8,

        [EnumLabelAttribute("撞加速球")]
        Gas = 9,

        /// <summary>
        /// Numbers are explicit, so reordering members does not change stored or compared values.
        /// </summary>
        [EnumLabelAttribute("竞速模式")]
        Race = 10
    }
}
