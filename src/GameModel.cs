/*
 * Gives read access to the game's configuration and progress tables in a local SQLite database,
 * plus a few writes that mark unlocked items as seen. A singleton component builds one ORM model
 * in Awake, and every public method goes through that model, so none may run before Awake. Lookups
 * by id or level index scan rows in order and return the first match or null. Counter pairs return
 * a table's row count and how many rows have a completion or unlock flag set, and skin totals
 * combine the car and road tail tables.
 */
using System.Collections.Generic;
using UnityEngine;
using Song.Unity;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Excel;

/// <summary>
/// Lookups over the local SQLite data. Every call takes the whole table's shared rows from SelectAll
/// and scans them, so cost grows with row count.
/// </summary>
public class GameModel : Song.Unity.SingletonScript<GameModel>
{
    /// <summary>
    /// Binds the ORM to the SpeedCar.db file and supplies its generator through NewGenerator.
    /// </summary>
    public class Model : jalriNor.Datas.Sqlites.Orm.SqliteOrmModel
    {
        protected override string GetDbName()
        {
            return "SpeedCar.db";
        }

        protected override jalriNor.Datas.Sqlites.Orm.Generator NewGenerator()
        {
            // Created on the first call only; every later call and every Model instance gets the
            // same SpeedCarGenerator back.
            if (GameModel.sGenerator == null)
            {
                GameModel.sGenerator = new SpeedCarGenerator();
            }
            return GameModel.sGenerator;
        }
    }
    public Model model;

    /// <summary>
    /// Static, so it is shared by all Model instances and set lazily by Model.NewGenerator.
    /// </summary>
    private static Generator sGenerator;
    public override void Awake()
    {
        // The singleton base setup runs before the model is built; until this line runs, model is
        // null and every query below throws a NullReferenceException.
        base.Awake();
        model = new Model();
    }
    public bool GetTailColorIsLight(string road_id)
    {
        // Matches with ==, so a null road_id can match a row whose id is null; when no row
        // matches, the road is treated as light.
        List<RoadTailColor> list = model.SelectAll<RoadTailColor>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == road_id)
                return list[i].tail_color;
        }
        return true;
    }
    public BarrierConfig GetBarrier(string id)
    {
        List<BarrierConfig> list = model.SelectAll<BarrierConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            // Calls Equals on the row's id, so a null argument finds nothing and returns null,
            // while a row with a null id would throw. With duplicate ids the earliest row in
            // SelectAll order wins; the same holds for every id lookup in this class.
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }
    public SpecialBarrierConfig GetSpecialBarrier(string id)
    {
        List<SpecialBarrierConfig> list = model.SelectAll<SpecialBarrierConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }

    public ChangeConfig GetChange(string id)
    {
        List<ChangeConfig> list = model.SelectAll<ChangeConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }

    public SpeedUpConfig GetSpeedUp(string id)
    {
        List<SpeedUpConfig> list = model.SelectAll<SpeedUpConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }


    //ClassicLevel
    public List<ClassicLevel> GetClassicLevels()
    {
        return model.SelectAll<ClassicLevel>();
    }
    public int GetMaxClassicCount()
    {
        return model.SelectAll<ClassicLevel>().Count;
    }
    public int GetCurClassicCount()
    {
        // A level counts as done when its complete flag is set; for example rows with complete
        // true, false, true give 2.
        List<ClassicLevel> list = model.SelectAll<ClassicLevel>();
        int cur = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].complete)
            {
                ++cur;
            }
        }
        return cur;
    }

    // SpeedLevel
    public int GetMaxSpeedCount()
    {
        return model.SelectAll<SpeedLevel>().Count;
    }
    public int GetCurSpeedCount()
    {
        List<SpeedLevel> list = model.SelectAll<SpeedLevel>();
        int cur = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].complete)
            {
                ++cur;
            }
        }
        return cur;
    }
    // WordLevel
    public int GetMaxWordCount()
    {
        return model.SelectAll<WordLevel>().Count;
    }
    public int GetCurWordCount()
    {
        List<WordLevel> list = model.SelectAll<WordLevel>();
        int cur = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].complete)
            {
                ++cur;
            }
        }
        return cur;
    }
    public int GetMaxLevelCount()
    {
        // Level totals count classic levels only; speed and word levels have their own counters
        // above.
        return GetMaxClassicCount();
    }
    public int GetCurLevelCount()
    {
        return GetCurClassicCount();
    }
    // car
    public int GetMaxCarCount()
    {
        return model.SelectAll<CarConfig>().Count;
    }
    public int GetCurCarCount()
    {
        List<CarConfig> list = model.SelectAll<CarConfig>();
        int cur = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].unlock)
            {
                ++cur;
            }
        }
        return cur;
    }
    // tail
    public int GetMaxRoadTailCount()
    {
        return model.SelectAll<RoadTailConfig>().Count;
    }
    public int GetCurRoadTailCount()
    {
        List<RoadTailConfig> list = model.SelectAll<RoadTailConfig>();
        int cur = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].unlock)
            {
                ++cur;
            }
        }
        return cur;
    }

    //Skin
    public int GetMaxSkinCount()
    {
        // Adds the two tables' row counts: 5 cars and 3 road tails give 8. TailConfig rows are not
        // counted.
        return GetMaxCarCount() + GetMaxRoadTailCount();
    }
    public int GetCurSkinCount()
    {
        return GetCurCarCount() + GetCurRoadTailCount();
    }

    public LevelInfo GetLevel(string levelId)
    {
        List<LevelInfo> list = model.SelectAll<LevelInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(levelId))
                return list[i];
        }
        return null;
    }
    public GoldItem GetGoldItem(int id)
    {
        List<GoldItem> lists = model.SelectAll<GoldItem>();
        // Indexes by position in the SelectAll list, not by any id column: id 0 returns the first
        // row, and a negative id or one not below the row count throws
        // ArgumentOutOfRangeException.
        return lists[id];
    }
    public TailConfig GetTail(string id)
    {
        List<TailConfig> list = model.SelectAll<TailConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }
    public CarConfig GetCar(string id)
    {
        List<CarConfig> list = model.SelectAll<CarConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }
    public RoadConfig GetRoad(string id)
    {
        List<RoadConfig> list = model.SelectAll<RoadConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.Equals(id))
                return list[i];
        }
        return null;
    }

    public ClassicLevel GetClassicLevel(int levelIndex)
    {
        List<ClassicLevel> list = model.SelectAll<ClassicLevel>();
        for (int i = 0; i < list.Count; i++)
        {
            // Matches the levelIndex column rather than the list position, so gaps or reordering
            // in the table do not shift results.
            if (list[i].levelIndex == levelIndex)
                return list[i];
        }
        return null;
    }
    public void CheckCar()
    {
        List<CarConfig> list = model.SelectAll<CarConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            CarConfig carConfig = list[i];
            // Each unlocked car not yet seen is flagged and written back with its own Update call,
            // so HasCarUncheck returns false afterwards until another car is unlocked.
            if (carConfig.unlock && !carConfig.isCheck)
            {
                carConfig.isCheck = true;
                model.Update(carConfig);
            }
        }
    }
    public bool HasCarUncheck()
    {
        // Stops at the first unlocked car whose isCheck is false; it reads rows but never writes
        // them.
        List<CarConfig> list = model.SelectAll<CarConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            CarConfig carConfig = list[i];
            if (carConfig.unlock && !carConfig.isCheck)
            {
                return true;
            }
        }
        return false;
    }
    public bool HasRoadTailUncheck()
    {
        List<RoadTailConfig> list = model.SelectAll<RoadTailConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            RoadTailConfig roadTailConfig = list[i];
            if (roadTailConfig.unlock && !roadTailConfig.isCheck)
            {
                return true;
            }
        }
        return false;
    }
    public bool CheckRoadTail()
    {
        List<RoadTailConfig> list = model.SelectAll<RoadTailConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            RoadTailConfig roadTailConfig = list[i];
            if (roadTailConfig.unlock && !roadTailConfig.isCheck)
            {
                roadTailConfig.isCheck = true;
                model.Update(roadTailConfig);
            }
        }
        // Returns false on every path, whether or not any road tail row was updated.
        return false;
    }

    public bool HasTailUncheck()
    {
        List<TailConfig> list = model.SelectAll<TailConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            TailConfig tailConfig = list[i];
            if (tailConfig.unlock && !tailConfig.isCheck)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasSkinUncheck()
    {
        // Short-circuits, so the road tail table is read only when no car is unseen. TailConfig
        // rows are not part of this check; HasTailUncheck covers them separately.
        return HasCarUncheck() || HasRoadTailUncheck();
    }

    public SpeedLevel GetSpeedLevel(int levelIndex)
    {
        List<SpeedLevel> list = model.SelectAll<SpeedLevel>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].levelIndex == levelIndex)
                return list[i];
        }
        return null;
    }
    public WordLevel GetWordLevel(int levelIndex)
    {
        List<WordLevel> list = model.SelectAll<WordLevel>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].levelIndex == levelIndex)
                return list[i];
        }
        return null;
    }
}
