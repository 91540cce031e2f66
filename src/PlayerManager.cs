/*
 * Holds the player's transform and HP as statics. The prop methods set UIManager flags to 1.
 */
using UnityEngine;

/// <summary>
/// 玩家坦克：血量和道具效果
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static Transform playerTransform;
    public static int HP;

    void Awake()
    {
        playerTransform = transform;
        // HP starts from the ship's Bole value, a numeric string, which must parse.
        HP = int.Parse(UserMsg.users.Bole);
    }

    public static void FirePowerProp()
    {
        UIManager.firePowerProp = 1;
    }

    public static void Shield()
    {
        UIManager.shieldProp = 1;
    }

    public static void UseSpeedProp()
    {
        UIManager.speedProp = 1;
    }

    /// <summary>
    /// 加血，最多到战舰的血量
    /// </summary>
    public static void AddHP(int num)
    {
        // Capped at Bole. For example, with Bole "100" and HP 90, AddHP(20) gives 100.
        HP = Mathf.Min(HP + num, int.Parse(UserMsg.users.Bole));
    }
}
