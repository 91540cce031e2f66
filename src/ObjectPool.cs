/*
 * Keeps deactivated GameObjects for reuse, in a static dictionary keyed by object name. Get looks
 * under prefabName plus "(Clone)", which is the name Unity gives instantiated copies. It reuses
 * the oldest pooled object, or loads and instantiates "Prefabs/" plus prefabName from Resources.
 * Return files an object under its current name and deactivates it, so a renamed object is never
 * found again by Get.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    private static Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

    public static Object Get(string prefabName, Vector3 position, Quaternion rotation)
    {
        var key = prefabName + "(Clone)";
        Object obj;
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            var arraylist = pool[key];
            obj = arraylist[0] as Object;
            arraylist.RemoveAt(0);
            
            // A pooled object that was destroyed compares equal to null through
            // UnityEngine.Object's operator, so a new copy is instantiated in its place.
            if (obj == null)
            {
                obj = Instantiate(Resources.Load("Prefabs/" + prefabName), position, rotation);
            }
            (obj as GameObject).SetActive(true);

            (obj as GameObject).transform.position = position;
            (obj as GameObject).transform.rotation = rotation;
        }
        else
        {
            obj = Instantiate(Resources.Load("Prefabs/" + prefabName), position, rotation);
        }
        return obj;
    }

    public static Object Return(GameObject o)
    {
        string key = o.name;
        if (pool.ContainsKey(key))
        {
            var arr = pool[key];
            arr.Add(o);
        }
        else
        {
            pool[key] = new ArrayList(){o};
        }
        o.SetActive(false);
        return o;
    }
}
