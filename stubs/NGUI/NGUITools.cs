// Stand-in for NGUI's part of NGUITools; the game's own methods are in src/NGUITools.cs.
using UnityEngine;

public static partial class NGUITools
{
    /// <summary>Takes a game object out of its parent at once, then destroys it at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab, int layer = -1)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform) as GameObject;
        if (layer != -1) go.layer = layer;
        return go;
    }
}
