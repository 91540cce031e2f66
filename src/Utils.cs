/*
 * Shared helpers: an in-place list shuffle, the persistent data path, and loading text assets from
 * Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    public static void Shuffle<T>(this IList<T> list)
    {

        int n = list.Count;
        while (n > 1)
        {
            n--;
            // Random.Range excludes its int maximum, so n + 1 lets k equal n. That gives each
            // element an equal chance of ending in position n.
            int k = Random.Range(0, n+1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }


    /// <summary>
    /// 1.安卓手机里面的存储路径
    /// </summary>
    public static string getDataPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// 文件加载
    /// </summary>
    public static string LoadConfig(string assetFile)
    {
        if (assetFile.EndsWith(".xml"))
        {
            // Resources paths carry no extension. Replace removes every ".xml", not just the last
            // one.
            assetFile = assetFile.Replace(".xml", "");
        }
        TextAsset resPath = Resources.Load(assetFile, typeof(TextAsset)) as TextAsset;
        // A missing asset returns null instead of throwing.
        if (resPath == null) return null;

        return resPath.text;
    }
}
