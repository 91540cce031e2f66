/*
 * A component holding a damage value and the level entry it belongs to.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public int damage;
    public Guanka guanka;
}
