// Stand-in for UnityEngine (engine): LayerMask and the project's layer table (built-in Unity layers plus the game's).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Index = layer number; the game's own layers start at 8 like Unity's user layers.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Actor", "PhysicStaicBlock", "PhysicItemBlock", "Special" };

        public int value;

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }
}
