/*
 * A MonoBehaviour that only holds data: a reset flag and a list of bind records. Each record names
 * a source object path and component type, and a target path, component type and field name.
 * Nothing here performs a binding. ToString joins all five strings into one labeled line.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ComponentBinder : MonoBehaviour
{
    public bool reset;
    
    public List<ComponentBindInfo> componentBindInfos;

    [Serializable]
    public class ComponentBindInfo
    {
        public string fromGoPath;
        public string fromCompTypeName;
        public string toGoPath;
        public string toCompTypeName;
        public string toFieldName;

        public override string ToString()
        {
            return
                String.Format(
                    "fromGoPath:{0}, fromCompTypeName:{1}, toGoPath:{2}, toCompTypeName:{3}, toFieldName:{4}", fromGoPath,
                    fromCompTypeName, toGoPath, toCompTypeName, toFieldName);
        }
    }
}
