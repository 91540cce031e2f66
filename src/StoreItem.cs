/*
 * Static registry mapping names to BaseItem. Store keeps the first item given for a name and
 * ignores later duplicates. DeleteItem and GetItem accept missing names, and GetItem then returns
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreItem
{

    private static Dictionary<string, BaseItem> GridItem = new Dictionary<string, BaseItem>();

    public static void Store(string name, BaseItem item)
    {
        if (GridItem.ContainsKey(name))
        {
            return;
        }
        GridItem.Add(name, item);
    }

    public static void DeleteItem(string name)
    {
        if (GridItem.ContainsKey(name))
        {
            GridItem.Remove(name);
        }
    }

    public static BaseItem GetItem(string name)
    {
        if (GridItem.ContainsKey(name))
        {
            return GridItem[name];
        }
        return null;
    }
}
