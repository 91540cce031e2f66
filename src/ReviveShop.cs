/*
 * The revive panel. Confirm restores full HP, resumes play at normal speed and closes the panel.
 */
using UnityEngine;

/// <summary>
/// 复活面板
/// </summary>
public class ReviveShop : MonoBehaviour
{
    public static ReviveShop Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 满血复活，继续游戏
    /// </summary>
    public void Confirm()
    {
        PlayerManager.HP = int.Parse(UserMsg.users.Bole);
        UIManager.gameState = UIManager.GameState.run;
        // The pause screen sets the time scale to 0, so it must go back to 1 for play to move
        // again.
        Time.timeScale = 1;
        NGUITools.Destroy(gameObject);
    }
}
