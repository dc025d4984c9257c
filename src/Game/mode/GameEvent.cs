namespace game.mode
{
    /// <summary>
    /// ControlCallback中的回调接口
    /// </summary>
    public enum GameEvent
    {
        /// <summary>
        /// Numbers are explicit and run without gaps from 0 to 18, with None last as the no-event
        /// value.
        /// </summary>
        SpeedUp = 0,

        //撞红1
        CollideRed = 1,

        //撞黄1
        CollideYellow = 2,

        //撞蓝1
        CollideBlue = 3,

        //撞空1 
        CollideScoreEmtpy = 4,

        //撞红2
        CollideSpecialRed = 5,

        //撞黄2
        CollideSpecialYellow = 6,

        //撞蓝2
        CollideSpecialBlue = 7,

        //撞到铜钱
        CollideCoin = 8,

        //撞到加速球
        CollideGas = 9,

        //改变颜色
        ChangeColor = 10,

        //停在颜色上
        ChangeColorLanded = 11,

        /// <summary>
        /// Miss has no colour variant; MissSpecial covers the yellow and blue case.
        /// </summary>
        Miss = 12,

        //黄蓝Miss
        MissSpecial = 13,
        OnNewRoad = 14,
        OnEndPoint = 15,

        OnFail = 16,
        OnWin = 17,

        /// <summary>
        /// 没有事件。回调中使用
        /// </summary>
        None = 18
    }
}
