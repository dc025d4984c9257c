/*
 * Names the sixteen row classes the Generator base handles for this game; SqliteOrmModel runs a
 * generator's Generate once, inside one transaction, before its first database call.
 */
using System;
using jalriNor.Excel;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// The game's data tables, each filled from Resources/Config/&lt;class name&gt;.json.
    /// </summary>
    public class SpeedCarGenerator : Generator
    {
        protected override Type[] GetDataTypes()
        {
            // Each listed type may only have public instance fields of string, int, long, bool,
            // float or double; CreateTable throws NotSupportedException on any other field type.
            return new Type[]
            {
                typeof(BarrierConfig), typeof(CarConfig), typeof(ChangeConfig), typeof(ClassicLevel),
                typeof(DailyBonus), typeof(SpeedLevel), typeof(WordLevel), typeof(RoadConfig),
                typeof(TailConfig), typeof(RoadTailConfig), typeof(RoadTailColor), typeof(SpecialBarrierConfig),
                typeof(SpeedUpConfig), typeof(LevelInfo), typeof(GoldItem), typeof(WordConfig)
            };
        }
    }
}
