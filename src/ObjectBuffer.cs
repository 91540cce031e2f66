/*
 * Fetches a pooled object by its prefab id, as text, at a position and rotation.
 */
using UnityEngine;

public class ObjectBuffer
{
    /// <summary>
    /// 从对象池取预制体 id 的实例
    /// </summary>
    public static GameObject InstantiateObject(int id, Vector3 position, Quaternion rotation)
    {
        return ObjectPool.Get(id.ToString(), position, rotation) as GameObject;
    }
}
