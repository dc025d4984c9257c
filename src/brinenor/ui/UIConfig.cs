/*
 * Builds the Resources path for a UI prefab by prefixing PrefabDir, adding a slash only when the
 * directory lacks one. For example, "Shop" becomes "UI/Shop".
 */
using System;

namespace brinenor.ui
{
    public class UIConfig
    {
        public const string PrefabDir = "UI/";

        public static string GetPrefabPath(string prefabName)
        {
            if (PrefabDir.EndsWith("/"))
            {
                return string.Format("{0}{1}",PrefabDir,prefabName);
            }
            else
            {
                return string.Format("{0}/{1}", PrefabDir, prefabName);
            }
        }
    }
}
