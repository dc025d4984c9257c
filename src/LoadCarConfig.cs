/*
 * Builds the pool's preallocation list from a JSON text asset loaded through ResourcesMgr. The
 * asset is read as a JSON array in which each entry supplies preAllocSize, name and path.
 */
using LitJson;
using Song.Unity;
using Song.Unity.GameObjects;
using System.Collections.Generic;
using UnityEngine;

public class LoadCarConfig : LoadJsonPool
{
    public override List<PreAlloc> GetJsonData()
    {
        TextAsset t = SingletonScript<ResourcesMgr>.Instance.LoadRes<TextAsset>("Config/CarConfig_1", true);
        JsonData json = JsonMapper.ToObject(t.text);
        List<PreAlloc> pool = new List<PreAlloc>();
        for (int i = 0; i < json.Count; i++)
        {
            PreAlloc alloc = new PreAlloc();
            // int.Parse throws if the stored preAllocSize is not whole-number text, which aborts
            // the whole list.
            alloc.preAllocSize = int.Parse(json[i]["preAllocSize"].ToString());
            alloc.name = json[i]["name"].ToString();
            alloc.path = json[i]["path"].ToString();
            pool.Add(alloc);
        }
        return pool;
    }
}
