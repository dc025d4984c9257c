/*
 * Builds the list of prefabs the object pool should create ahead of use, each as a pool name, a
 * load path and a count. GetJsonData combines fixed name lists, expanded through AddPool with a
 * folder prefix, with rows read from the CarConfig, RoadConfig and TailConfig tables in GameModel.
 * GetJsonDataOld builds its list another way: it looks up one barrier, special barrier, change and
 * speed-up config by the keys stored in GameContext, then adds three colored entries for every
 * WordConfig row.
 */
using System.Collections.Generic;
using Song.Unity;
using UnityEngine;
using jalriNor;
using jalriNor.Cs;
using LitJson;
using Song.Unity.GameObjects;
using jalriNor.Excel;

public class LoadExcelConfig : LoadJsonPool
{
    /// <summary>
    /// Entries are appended in a fixed order. That is 8 Barrier prefabs at 15 each, 6 at 5, and 6
    /// Change prefabs at 3. Then come Fence2 to Fence6 at 2, EndPoint and 8 effects at 1, four
    /// entries per car row, one per road row, one per tail row, and CullFrontRoad at 3.
    /// </summary>
    public override List<PreAlloc> GetJsonData()
    {
        List<PreAlloc> pool = new List<PreAlloc>();

        string[] names = { "redBarrier", "yellowBarrier", "blueBarrier", "coin", "jiantou", "blueGas", "redGas", "yellowGas" };
        // Each name becomes its own load path under the prefix; for example, coin is loaded from
        // Prefabs/Barrier/coin with 15 copies.
        AddPool(pool, names, "Prefabs/Barrier/", 15);

        names = new string[] { "redBarrierSpecial", "yellowBarrierSpecial", "blueBarrierSpecial", "speedUp", "EmptyBarrier", "EmptyBarrier_car" };
        AddPool(pool, names, "Prefabs/Barrier/", 5);

        names = new string[] { "redChange", "yellowChange", "greenChange", "redChange4", "yellowChange4", "greenChange4" };
        AddPool(pool, names, "Prefabs/Change/", 3);

        // i runs from 2 to 6 inclusive, giving five entries named Fence2 to Fence6 under
        // Prefabs/Block/.
        for (int i = 2; i <= 6; i++)
        {
            pool.Add(new PreAlloc() { preAllocSize = 2, name = "Fence" + i, path = "Prefabs/Block/Fence" + i });
        }

        AddPool(pool, new string[] { "EndPoint" }, "Prefabs/Barrier/", 1);

        AddPool(pool, new string[] { "luodi", "jiasu", "jiasuxian", "penshe", "kongzhongtuowei", "boom", "fx_shengli", "jinbilizi" }, "Prefabs/Effect/", 1);

        // Each car row adds four entries. Its green, red and yellow paths serve as both pool name
        // and load path, and a UI prefab is named by the car id under Prefabs/UICar/. Nothing here
        // removes repeats, so rows that share a path add it more than once.
        var cars = SingletonScript<GameModel>.Instance.model.SelectAll<CarConfig>();
        for (int i = 0; i < cars.Count; i++)
        {
            var car = cars[i];
            pool.Add(new PreAlloc() { preAllocSize = 1, name = car.pathGreen, path = car.pathGreen });
            pool.Add(new PreAlloc() { preAllocSize = 1, name = car.pathRed, path = car.pathRed });
            pool.Add(new PreAlloc() { preAllocSize = 1, name = car.pathYellow, path = car.pathYellow });
            pool.Add(new PreAlloc() { preAllocSize = 1, name = car.id, path = "Prefabs/UICar/" + car.id });
        }

        // Road and tail rows use their uiPath as both name and path, one copy each.
        var roads = SingletonScript<GameModel>.Instance.model.SelectAll<RoadConfig>();
        for (int i = 0; i < roads.Count; i++)
        {
            var road = roads[i];
            pool.Add(new PreAlloc() { preAllocSize = 1, name = road.uiPath, path = road.uiPath });
        }

        var tails = SingletonScript<GameModel>.Instance.model.SelectAll<TailConfig>();
        for (int i = 0; i < tails.Count; i++)
        {
            var tail = tails[i];
            pool.Add(new PreAlloc() { preAllocSize = 1, name = tail.uiPath, path = tail.uiPath });
        }

        // CullFrontRoad gets no folder prefix, so its path is the bare name.
        pool.Add(new PreAlloc() { preAllocSize = 3, name = "CullFrontRoad", path = "CullFrontRoad" });
        return pool;
    }

    /// <summary>
    /// Adds one entry per name, with the path built by plain concatenation; the prefixes passed in
    /// carry their own trailing slash, and an empty names array adds nothing.
    /// </summary>
    void AddPool(List<PreAlloc> pool, string[] names, string prePath, int size)
    {
        for (int i = 0; i < names.Length; i++)
        {
            pool.Add(new PreAlloc() { preAllocSize = size, name = names[i], path = prePath + names[i] });
        }
    }

    public List<PreAlloc> GetJsonDataOld()
    {
        List<PreAlloc> pool = new List<PreAlloc>();

        // The barrier key stored in GameContext selects a single BarrierConfig. Its red, yellow
        // and green prefabs all share that config's preAllocSize.
        string barrierNum = Singleton<GameContext>.Instance.barrier_config;
        BarrierConfig barrier = SingletonScript<GameModel>.Instance.GetBarrier(barrierNum);
        pool.Add(new PreAlloc()
        {
            preAllocSize = barrier.preAllocSize,
            name = barrier.redName,
            path = barrier.redPath
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = barrier.preAllocSize,
            name = barrier.yellowName,
            path = barrier.yellowPath
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = barrier.preAllocSize,
            name = barrier.greenName,
            path = barrier.greenPath
        });

        // Same pattern as the barrier block, using the special-barrier key and its three colored
        // prefabs.
        string specialBarrierNum = Singleton<GameContext>.Instance.special_config;
        SpecialBarrierConfig specialBarrier = SingletonScript<GameModel>.Instance.GetSpecialBarrier(specialBarrierNum);

        pool.Add(new PreAlloc()
        {
            preAllocSize = specialBarrier.preAllocSize,
            name = specialBarrier.redName,
            path = specialBarrier.redPath
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = specialBarrier.preAllocSize,
            name = specialBarrier.yellowName,
            path = specialBarrier.yellowPath
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = specialBarrier.preAllocSize,
            name = specialBarrier.greenName,
            path = specialBarrier.greenPath
        });

        // One ChangeConfig gives nine entries, a short, double and long prefab for each of red,
        // yellow and green, all with the same preAllocSize.
        string changeNum = Singleton<GameContext>.Instance.change_config;
        ChangeConfig change = SingletonScript<GameModel>.Instance.GetChange(changeNum);

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.redNameShort,
            path = change.redPathShort
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.redNameDouble,
            path = change.redPathDouble
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.redNameLong,
            path = change.redPathLong
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.yellowNameShort,
            path = change.yellowPathShort
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.yellowNameDouble,
            path = change.yellowPathDouble
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.yellowNameLong,
            path = change.yellowPathLong
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.greenNameShort,
            path = change.greenPathShort
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.greenNameDouble,
            path = change.greenPathDouble
        });

        pool.Add(new PreAlloc()
        {
            preAllocSize = change.preAllocSize,
            name = change.greenNameLong,
            path = change.greenPathLong
        });

        // The speed-up config contributes a single prefab.
        string speedUpNum = Singleton<GameContext>.Instance.speedup_config;
        SpeedUpConfig speedup = SingletonScript<GameModel>.Instance.GetSpeedUp(speedUpNum);

        pool.Add(new PreAlloc()
        {
            preAllocSize = speedup.preAllocSize,
            name = speedup.prefabName,
            path = speedup.prefabPath
        });

        // Unlike the blocks above, every WordConfig row is added, three colored entries per row
        // with that row's own preAllocSize.
        List<WordConfig> words = SingletonScript<GameModel>.Instance.model.SelectAll<WordConfig>();
        for (int i = 0; i < words.Count; i++)
        {
            WordConfig w = words[i];
            pool.Add(new PreAlloc()
            {
                preAllocSize = w.preAllocSize,
                name = w.redName,
                path = w.redPath
            });

            pool.Add(new PreAlloc()
            {
                preAllocSize = w.preAllocSize,
                name = w.yellowName,
                path = w.yellowPath
            });

            pool.Add(new PreAlloc()
            {
                preAllocSize = w.preAllocSize,
                name = w.greenName,
                path = w.greenPath
            });
        }
        return pool;
    }
}
