/*
 * Drives the level-selection panel. Start refreshes player attributes, works out the next
 * sub-level to play from the user's highest passed level and sub-level, and paints each level flag
 * and sub-level background as locked or unlocked. Clicking a SubLevel_k button under a Level_N
 * object parses both ids from the object names. If that sub-level is open, the choice goes into
 * the static fields and loading starts. The static current ids and current_sub_level_info are the
 * state this panel leaves for the rest of the game.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameLevel : MonoBehaviour
{
    public UIAtlas atlas;
    /// <summary>
    /// These statics outlive the panel, so the chosen level and sub-level stay readable after
    /// EnterSubLevel destroys it.
    /// </summary>
    public static int current_level_id = 0;
    public static int next_level_id = 0;
    public static int next_sub_level_id = 0;
    public static int current_sub_level_id = 0;
    public static SubLevelInfo current_sub_level_info;

    public UISprite level_bar;
    public UILabel[] level_label;
    public GameObject[] levels;
    void Awake()
    {
    }

    void Start()
    {
        UserData.Instance.player_attribute.RefreshAttributes();
        // Gives current_sub_level_info an empty SubLevelInfo before any sub-level has been chosen.
        current_sub_level_info = new SubLevelInfo();
        Hashtable h = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        next_level_id = (int)h["next_level_id"];
        next_sub_level_id = (int)h["next_sub_level_id"];
        current_level_id = next_level_id;
        current_sub_level_id = next_sub_level_id;
        RefreshLevelInfo();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Close();
        }
    }
    //该节点是否已对玩家开放
    private bool isSubLevelOpenForUser(int level_id, int sub_level_id)
    {
        // A sub-level is open when it comes at or before the next one to play. With next at level
        // 2, sub 3, any sub-level of level 1 is open, 2-3 is open, and 2-4 and all of level 3 are
        // locked. Each call recomputes the next ids from UserData.
        Hashtable h = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        int next_level_id = (int)h["next_level_id"];
        int next_sub_level_id = (int)h["next_sub_level_id"];
        if (next_level_id > level_id)
        {
            return true;
        }
        if (next_level_id == level_id && next_sub_level_id >= sub_level_id)
        {
            return true;
        }
        return false;
    }

    private void RefreshLevelInfo()
    {
        // Despite its name, this holds the level of the next sub-level to play, shown in
        // level_label[1].
        int max_passed_level_id = (int)LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id)["next_level_id"];
        level_label[1].GetComponent<UILabel>().text = max_passed_level_id.ToString();

        for (int i = 0; i < levels.Length; ++i)
        {
            // Each entry in levels must be named "Level_" followed by an integer, or int.Parse
            // throws.
            int level_id = int.Parse(levels[i].name.Substring("Level_".Length));
            GameObject flag = levels[i].transform.Find("Flag").gameObject;
            // A level's flag shows unlocked once its first sub-level is open.
            if (isSubLevelOpenForUser(level_id, 1))
            {
                flag.GetComponent<UISprite>().spriteName = "level_unlocked";
            }
            else
            {
                flag.GetComponent<UISprite>().spriteName = "level_locked";
            }

            // Each level object needs children SubLevel_1 up to max_sub_level_num, each with a
            // Background child. Otherwise Find returns null and .gameObject throws.
            for (int k = 1; k <= LevelConfig.Instance.max_sub_level_num; k++)
            {
                int sub_level_id = k;
                GameObject subLeves = levels[i].transform.Find("SubLevel_" + k).gameObject;
                if (isSubLevelOpenForUser(level_id, sub_level_id))
                {
                    subLeves.transform.Find("Background").GetComponent<UISprite>().spriteName = "sublevel_unlocked";
                }
                else
                {
                    subLeves.transform.Find("Background").GetComponent<UISprite>().spriteName = "sublevel_locked";
                }
            }
        }
    }

    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close":
                Close();
                break;
            case "GoldShop":
                GoldShop();
                break;
            case "MoneyShop":
                MoneyShop();
                break;
            default:
                UnityEngine.Debug.Log(obj.name);
                // The level id comes from the button's parent name, so SubLevel_3 under Level_2
                // enters level 2, sub-level 3.
                if (obj.name.Contains("SubLevel_"))
                {
                    string sub_level_raw = obj.name.Substring("SubLevel_".Length);
                    string level_raw = obj.transform.parent.name.Substring("Level_".Length);
                    UnityEngine.Debug.Log(level_raw + ":" + sub_level_raw);
                    int sub_level_id = int.Parse(sub_level_raw);
                    int level_id = int.Parse(level_raw);
                    EnterSubLevel(level_id, sub_level_id);
                }
                break;
        }
    }

    void EnterSubLevel(int level_id, int sub_level_id)
    {
        // Clicks on locked sub-levels do nothing.
        if (isSubLevelOpenForUser(level_id, sub_level_id))
        {
            current_level_id = level_id;
            current_sub_level_id = sub_level_id;
            current_sub_level_info = LevelConfig.Instance.getSubLevel(current_level_id, current_sub_level_id);

            // The loading panel is placed at this panel's z minus 25. It is requested before this
            // panel is destroyed, while its transform is still readable.
            UIManager.UIManagerScript.ShowLoading(transform.localPosition.z - 25);
            NGUITools.Destroy(gameObject);
        }
    }

    void Close() {
        NGUITools.Destroy(gameObject);
        // Close resets the background with argument 0. The shop buttons pass 1.
        UIManager.UIManagerScript.ShowBackGround(0, 0f);
        UIManager.UIManagerScript.ShowGameMenu();
	}
	void GoldShop() {
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        // Shops open on top, at this panel's z minus 5, and this panel stays alive underneath.
        UIManager.UIManagerScript.ShowGoldShop(transform.localPosition.z - 5);
	}
	void MoneyShop() {
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        UIManager.UIManagerScript.ShowMoneyShop(transform.localPosition.z - 5);
	}
}
