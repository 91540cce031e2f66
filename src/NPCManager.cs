/*
 * A single static table mapping monster id to the count still remaining.
 */
using System.Collections;
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    /// <summary>
    /// 怪物id对应剩余数量
    /// </summary>
    public static Hashtable leftNpcNum = new Hashtable();
}
