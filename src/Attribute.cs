/*
 * Serializable container grouping a tank's weapon and armor renderers, speed and fire effects,
 * bullet count, muzzle positions, gun tweens and flashes.
 */
using System;
using UnityEngine;
[Serializable]
public class Attribute{
	public 	MeshRenderer[] weapons;
	public MeshRenderer[] armors;
	public Animation[] speedEffectAnima;
	public MeshRenderer[] speedEffectRender;
	public MeshRenderer weaponsFireRender;
	public MeshRenderer armorsFireRender;
	public int bullet;
	public Transform[] bulletPos;
	public TweenPosition[] gunTP;
	public MuzzleFlashAnimate[] muzzle;
}
