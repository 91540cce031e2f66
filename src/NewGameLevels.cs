/*
 * Shows a chapter map of ten sub-level nodes and lets the player enter any node already reached.
 * Start wires the node and back buttons, then posts the saved play id to the server. The reply
 * arrives later, fills the static nowLevel and nowSubLevel, and RefreshLevelInfo redraws the map
 * from them. A node click is turned into a 1-based sub-level by OnButtonClick and passed to
 * EnterSubLevel, which stores the chosen level and its config in static fields that keep their
 * values after this panel is destroyed. Start also sets next and current ids from local UserData,
 * separately from the server values.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewGameLevels : MonoBehaviour
{
    public UIAtlas atlas;
    public static int current_level_id;
    public static int next_level_id;
    public static int next_sub_level_id;
    public static int current_sub_level_id;
    public static List<Guanka> current_sub_level_info;
    public UISprite level_bar;
    public UILabel[] level_label;
    public GameObject[] levels;
    public Action<LitJson.JsonData> callback = null;
    public static int nowLevel = 0;
    public static int nowSubLevel = 0;
    public static int selectSublevel = 0;

    public static NewGameLevels Instance { get; private set; }
    public Text num;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            // Each node is found by the path "lu/item" + i, and OnButtonClick parses the index
            // back out of the object name, so the nodes must stay named item0 to item9.
            EventTriggerListener.Get(transform.Find("lu/item" + i).GetComponent<Button>().gameObject).onClick = OnButtonClick;
        }

        transform.Find("back").GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.UIManagerScript.ShowGameMenu();
            NGUITools.Destroy(gameObject);
        });


        num = transform.Find("chapter/num").GetComponent<Text>();

        LitJson.JsonData jd = new LitJson.JsonData();
        jd["playId"] = PlayerPrefs.GetString("uuid");
        // The lambda runs when the response arrives, after Start has returned, so the map is only
        // drawn once the server answers. int.Parse throws if chapter or barrier is missing or not
        // numeric.
        HttpTool.Instance.Post(NetTool.Instance.getClearanceByPlayID, jd.ToJson(), callback = (jss) =>
        {
            nowLevel = int.Parse(jss["data"]["chapter"].ToString());
            nowSubLevel = int.Parse(jss["data"]["barrier"].ToString());
            RefreshLevelInfo();
        });



        UserData.Instance.player_attribute.RefreshAttributes();
        current_sub_level_info = new List<Guanka>();
        // These ids come from locally stored progress, not from the server reply, so they can
        // differ from nowLevel and nowSubLevel.
        Hashtable next_level_info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        next_level_id = (int)next_level_info["next_level_id"];
        next_sub_level_id = (int)next_level_info["next_sub_level_id"];
        current_level_id = next_level_id;
        current_sub_level_id = next_sub_level_id;
    }

    /// <summary>
    /// Makes the same request as Start but only updates nowLevel and nowSubLevel; it does not call
    /// RefreshLevelInfo, so the map is not redrawn.
    /// </summary>
    private void getClearanceByPlayID()
    {
        LitJson.JsonData jd = new LitJson.JsonData();
        jd["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getClearanceByPlayID, jd.ToJson(), callback = (json) =>
        {
            nowLevel = int.Parse(json["data"]["chapter"].ToString());
            nowSubLevel = int.Parse(json["data"]["barrier"].ToString());
        });
    }

    /// <summary>
    /// The locals hold the next playable ids returned by LevelConfig. A sub-level is open if its
    /// chapter is earlier, or it is in the same chapter at or before that sub-level. With next =
    /// (2,3): (1,9) and (2,3) are open, and (2,4) is not.
    /// </summary>
    private bool isSubLevelOpenForUser(int level_id, int sub_level_id)
    {
        Hashtable next_level_info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        int max_passed_level_id = (int)next_level_info["next_level_id"];
        int max_passed_sub_level_id = (int)next_level_info["next_sub_level_id"];

        if (max_passed_level_id > level_id)
        {
            return true;
        }
        else if (max_passed_level_id == level_id && max_passed_sub_level_id >= sub_level_id)
        {
            return true;
        }
        return false;
    }

    public void RefreshLevelInfo()
    {
        // Shows the chapter number; the local num below is the sub-level and is separate from this
        // num field.
        this.num.text = nowLevel.ToString();
        int num = nowSubLevel;

        // nowSubLevel is 1-based and node names are 0-based, so nowSubLevel 3 marks item2/s. The
        // lookup expects nowSubLevel to be between 1 and 10.
        GameObject item = transform.Find("lu/item" + (num - 1) + "/s").gameObject;
        item.SetActive(true);
        // Both tweens loop forever in yoyo mode, so the marker pulses between its scale and 0.8
        // while it bobs between its y and 100.
        item.GetComponent<RectTransform>().DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1).SetLoops(-1, LoopType.Yoyo);
        item.GetComponent<RectTransform>().DOLocalMoveY(100, 1).SetLoops(-1, LoopType.Yoyo);

        // The pass with i = 0 does nothing; each later pass hides icon2 on the node before. For
        // nowSubLevel 3, icon2 is hidden on item0 and item1, which are all the nodes before the
        // current one.
        for (int i = 0; i < num; i++)
        {
            if (i > 0)
            {
                transform.Find("lu/item" + (i - 1) + "/icon2").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The node index comes from the name after "item". It is accepted only if it is below
    /// nowSubLevel: with nowSubLevel 4, item0 to item3 can be clicked, and item3 selects sub-level
    /// 4.
    /// </summary>
    private void OnButtonClick(GameObject obj)
    {
        // 没有此关
        if (int.Parse(obj.name.Substring("item".Length)) >= nowSubLevel)
        {
            return;
        }
        selectSublevel = int.Parse(obj.name.Substring("item".Length)) + 1;
        Debug.Log(nowLevel + ":" + selectSublevel);
        EnterSubLevel(nowLevel, selectSublevel);
    }
    /// <summary>
    /// Writes the clicked object's name to the log twice, once through print and once through
    /// Debug.Log.
    /// </summary>
    private void ButtonMessage(GameObject obj)
    {
        print(obj.name);
        Debug.Log(obj.name);
    }
    /// <summary>
    /// Acts only when GuanKaConfig has the chapter and sub-level pair; otherwise the click is
    /// ignored and the panel stays open. The loading screen is placed 25 units in front of this
    /// panel on z before the panel is destroyed.
    /// </summary>
    private void EnterSubLevel(int level_id, int sub_level_id)
    {
        if (GuanKaConfig.Instance.isLevels(level_id, sub_level_id))
        {
            current_level_id = level_id;
            current_sub_level_id = sub_level_id;
            current_sub_level_info = GuanKaConfig.Instance.getLevels(current_level_id, current_sub_level_id);
            UIManager.UIManagerScript.ShowLoading(this.transform.localPosition.z - 25);
            NGUITools.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Destroys the panel, then restores background 0 and the game menu.
    /// </summary>
    private void Close()
    {
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.ShowBackGround(0, 0);
        UIManager.UIManagerScript.ShowGameMenu();
    }

    /// <summary>
    /// Opens the gold shop 5 units in front of this panel on z, over background 1.
    /// </summary>
    private void GoldShop()
    {
        UIManager.UIManagerScript.ShowBackGround(1, 0);
        UIManager.UIManagerScript.ShowGoldShop(transform.localPosition.z - 5f);
    }

    /// <summary>
    /// Same as GoldShop, but opens the money shop.
    /// </summary>
    private void MoneyShop()
    {
        UIManager.UIManagerScript.ShowBackGround(1, 0);
        UIManager.UIManagerScript.ShowMoneyShop(transform.localPosition.z - 5f);
    }
}
