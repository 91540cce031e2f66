/*
 * The scene's root UI controller. Awake loads every config, creates or reads the save, and makes
 * the SDK callback object. Start then opens the login screen. Every screen is a Resources prefab
 * instantiated under this canvas, with a z offset. Static game state and prop flags live here for
 * the gameplay scripts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理：场景0里挂在画布上，加载配置和存档，打开登录界面；各界面都是画布下的预制体实例。
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum GameState { Pause, run, Shop }

    public static UIManager UIManagerScript;
    /// <summary>
    /// Starts paused. Pausing or closing the game scene sets it back to Pause.
    /// </summary>
    public static GameState gameState = GameState.Pause;
    public static bool isConfirm;
    public static bool isShowWaveTip;
    /// <summary>
    /// Set to 1 by PlayerManager's prop methods and cleared to 0 by CloseGameScene.
    /// </summary>
    public static int firePowerProp;
    public static int shieldProp;
    public static int speedProp;
    public static string currentLang = "Chinese";

    private GameObject backGround;
    private GameObject gameScene;

    void Awake()
    {
        // Set first, so scripts reached during the loads below can already use it.
        UIManagerScript = this;
        ArtShopConfig.Instance.Load();
        AwardConfig.Instance.Load();
        GoldPropConfig.Instance.Load();
        MoneyPropConfig.Instance.Load();
        MoneyGoldConfig.Instance.Load();
        GuanKaConfig.Instance.Load();
        LevelConfig.Instance.Load();
        WeaponConfig.Instance.Load();
        ZhanJianCofig.Instance.Load();
        RechangeCofig.Instance.Load();
        // The save is created before it is read.
        GameData.Instance.CreateUserData();
        GameData.Instance.ReadUserData();

        // A separate root object whose name matches what Host.Find looks for, so SDK messages can
        // reach it.
        GameObject sdk = new GameObject("SdkCallBack");
        sdk.AddComponent<SdkCallBack>();
        sdk.AddComponent<GameAdvertMsg>();
    }

    void Start()
    {
        Show("Login_v", 0);
    }

    /// <summary>
    /// The prefab path is "Prefabs/" plus the name. Only z is set; x and y are zero.
    /// </summary>
    private GameObject Show(string prefab, float z)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/" + prefab), transform) as GameObject;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    public static void SaveData()
    {
        PlayerPrefs.Save();
    }

    public void ShowGameMenu()
    {
        // The main screen gets the mask prefab to use.
        Show("Main_v", 0).GetComponent<Main_v>().MaskN = Resources.Load("Prefabs/Mask_N") as GameObject;
    }

    public void showSlevel()
    {
        Show("NewGameLevels", 0);
    }

    public void ShowGameLevel()
    {
        Show("NewGameLevels", 0);
    }

    public void ShowGameSetting()
    {
        Show("Setting_v", 0);
    }

    public void ShowGoldShop(float z)
    {
        ShowShop(true, z);
    }

    public void ShowMoneyShop(float z)
    {
        ShowShop(false, z);
    }

    /// <summary>
    /// 商店只开一个：先关掉已开的
    /// </summary>
    private void ShowShop(bool init, float z)
    {
        if (Shop_V.Instance != null)
        {
            Shop_V.Instance.Close();
        }
        // true for the gold shop, false for the money shop, set before the new shop is created.
        Shop_V.init = init;
        Show("Shop_V", z);
    }

    public void ShowMoneyGoldShop(string from, GameState state, float z)
    {
        Show("Rechange_V", z);
    }

    public void ShowPopUpShop(string shop, string from, GameState state, float z)
    {
        Show("Rechange_V", z);
    }

    public GameObject showgameRegist()
    {
        return Show("Regist_v", 0);
    }

    public void ShowGameClause()
    {
        Show("Clause_V", 0);
    }

    public void showgameMsg(string msg)
    {
        Show("Mask_v", 0).GetComponent<Mask_v>().InfoMsg(msg);
    }

    public void ShowLoading(float z)
    {
        Show("NewLoading", z);
    }

    public void ShowGameScene(float z)
    {
        gameScene = Show("GameScene", z);
    }

    public void ShowGamePause(float z)
    {
        Show("Pause", z);
        gameState = GameState.Pause;
        // Freezes time-scaled updates until something sets the scale back to 1.
        Time.timeScale = 0;
    }

    public void ShowGameHelp()
    {
        Show("GameHelp", 0);
    }

    public void ShowGameInfo()
    {
        Show("GameInfo", 0);
    }

    public void showstage()
    {
        Show("stage", 0);
    }

    public void showZhanjian()
    {
        Show("zhanjian", 0);
    }

    public void ShowBackGround(int type, float z)
    {
        // The background is made once and reused. Later calls only move it, swap the sprite and
        // show it.
        if (backGround == null)
        {
            backGround = Show("BackGround", z);
        }
        backGround.transform.localPosition = new Vector3(0, 0, z);
        // The sprite path is "bg/" plus the type number, for example "bg/2".
        backGround.GetComponent<Image>().sprite = Resources.Load("bg/" + type, typeof(Sprite)) as Sprite;
        backGround.SetActive(true);
    }

    public void CloseBackGround()
    {
        if (backGround != null)
        {
            backGround.SetActive(false);
        }
    }

    public void CloseGameScene()
    {
        // Closing the game scene also pauses the game and clears all three prop flags.
        NGUITools.Destroy(gameScene);
        gameState = GameState.Pause;
        firePowerProp = 0;
        shieldProp = 0;
        speedProp = 0;
    }

    public string getKanpackData()
    {
        // The comma-separated bag string of levels, one per cell.
        return UserMsg.userbag.Baginfo;
    }

    public void SoundChange(float val)
    {
        UserData.Instance.user_setting.sound_volume = val;
    }

    public void MusicChange(float val)
    {
        UserData.Instance.user_setting.music_volume = val;
    }
}
