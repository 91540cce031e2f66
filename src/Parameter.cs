/*
 * Serializable turret firing settings: fire and rotate modes, carriage and muzzle transforms,
 * rotation speed, timings and shot count.
 */
using System;
using UnityEngine;

/// <summary>
/// 炮台发射参数
/// </summary>
[Serializable]
public class Parameter
{
    public int fireType;
    public int rotateType;
    public Transform gunCarriage;
    public float gunRotateSpeed;
    public Transform[] bulletPos;
    public float fireTime;
    public float intervalTime;
    public int shootNum;
    public float singleIntervalTime;
}
