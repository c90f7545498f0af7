// Stand-in for the Unity engine (UnityEngine): LayerMask. The project's layer settings are not here: the
// built-in layers keep their numbers, and each other name gets the next free number the first time it is asked.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
        };

        public static int NameToLayer(string layerName)
        {
            int layer = s_Names.IndexOf(layerName);
            if (layer < 0 && s_Names.Count < 32)
            {
                s_Names.Add(layerName);
                layer = s_Names.Count - 1;
            }
            return layer;
        }
    }
}
