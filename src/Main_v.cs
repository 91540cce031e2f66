/*
 * Drives the main hangar screen. On Start it finds its UI pieces, wires the buttons, and loads
 * user stats, stage props, the turret bag and progress from the server, caching them in UserMsg.
 * The bag is a comma-separated string of turret levels in UserMsg.userbag.Baginfo, with "0" for an
 * empty slot: dorekanpack draws it into the UCell slots, doAddPt buys into the first empty slot,
 * and GetMaxBuyPt picks the level the buy button sells. The equipped turret level is kept in
 * UserMsg.users.ArmorG and also names the aromG sprite, which the go button reads. Server calls go
 * through HttpTool.Post with lambdas that update UserMsg and then the labels.
 */
using System;
using System.Linq;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Main_v : MonoBehaviour
{
    public Text money, gold, title_name;
    public Text bole, Armor, speed, hert, speed_art; //战舰属性
    public GameObject bt_warship, bt_set, bt_shop, bt_stage;

    public Button bt_addmoney, bt_addglod; //加钱 打开商店，
    public Image aromG; //炮图标
    public GameObject delete;
    public GameObject mask;

    /// <summary>
    /// Each Post call assigns its lambda here and passes that same lambda on, so this field only
    /// keeps the last one handed out.
    /// </summary>
    private Action<JsonData> callback;

    private GameObject item;

    private Image weapomicom; //战舰图标 

    public static string weapomicomid;

    public Image Imagesingle { get; private set; }

    //data
    private Button zao;
    private Image pticon;
    public static string pticonid;
    private Text zao_text;

    private GameObject video;

    /// <summary>
    /// Set in Awake; the Instance getter only logs when it is still null and returns the null
    /// anyway.
    /// </summary>
    public static Main_v _instance;

    public static Main_v Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("Awake error");
            }

            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // Labels, images and the bottom objects are found by fixed child paths, and a missing path
        // throws here; bt_addglod, bt_addmoney, bt_set, bt_shop, bt_stage and bt_warship are never
        // looked up, so they must already be assigned before Start.
        money = transform.Find("Title/right/Text").GetComponent<Text>();
        title_name = transform.Find("pack/title/right").GetComponent<Text>();
        bole = transform.Find("pack/title/right/t1/Text").GetComponent<Text>();
        Armor = transform.Find("pack/title/right/t2/Text").GetComponent<Text>();
        speed = transform.Find("pack/title/right/t3/Text").GetComponent<Text>();
        hert = transform.Find("pack/title/left/t1/Text").GetComponent<Text>();
        speed_art = transform.Find("pack/title/left/t2/Text").GetComponent<Text>();
        aromG = transform.Find("chuan/di/icon").GetComponent<Image>();
        weapomicom = transform.Find("chuan").GetComponent<Image>();
        zao = transform.Find("bottom/zao").GetComponent<Button>();
        pticon = transform.Find("bottom/zao/pt").GetComponent<Image>();
        zao_text = transform.Find("bottom/zao/Text").GetComponent<Text>();
        delete = transform.Find("bottom/delete").gameObject;
        video = transform.Find("bottom/video").gameObject;
        bt_addglod.onClick.AddListener(openaddmoney);
        bt_addmoney.onClick.AddListener(openaddmoney);
        bt_set.GetComponent<Button>().onClick.AddListener(() => { UIManager.UIManagerScript.ShowGameSetting(); });

        bt_shop.GetComponent<Button>().onClick.AddListener(() => { UIManager.UIManagerScript.ShowGoldShop(-2); });

        bt_stage.GetComponent<Button>().onClick.AddListener(() => { UIManager.UIManagerScript.showstage(); });
        bt_warship.GetComponent<Button>().onClick.AddListener(() => { UIManager.UIManagerScript.showZhanjian(); });
        transform.Find("go").GetComponent<Button>().onClick.AddListener(() =>
        {
            // A sprite named "0" means no turret is equipped, because ReUsrerInfo loads paota2/
            // plus ArmorG and unequipping loads paota2/0; any other name is the equipped level and
            // is kept in pticonid for the next screen.
            if (aromG.sprite.name.Equals("0"))
            {
                UIManager.UIManagerScript.showgameMsg("请先装备炮塔！");
                return;
            }
            else
            {
                pticonid = aromG.sprite.name;
            }
            UIManager.UIManagerScript.showSlevel();
            // The level screen is shown first, then this panel is destroyed.
            NGUITools.Destroy(gameObject);
        });
        zao.onClick.AddListener(() =>
        {
            doAddPt();
        });
        // Read before initialize overwrites UserMsg.users from the server, so it holds the ship id
        // known at Start.
        weapomicomid = UserMsg.users.Zhanjian_name;

        // initialize redraws the stats and then fetches the bag in its reply, so the bag slots and
        // buy button depend on that first request.
        initialize();
        getStageBag();
        SetDeleteActive(false);
        SetVideoActive(false);
        getuserlevel();
    }

    /// <summary>
    /// Counts the empty "0" slots in the bag and shows a hint message when at least two slots are
    /// free.
    /// </summary>
    public void RefreshCurrentWeaponVideo(GameObject select, GameObject target, int level)
    {
        int i = UnityEngine.Random.Range(0, 21);
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        int count = 0;
        foreach (var s in str)
        {
            if (s == "0")
            {
                count += 1;
            }
        }

        if (count >= 2 && i <= 20)
        {
            UIManager.UIManagerScript.showgameMsg("可以开始看视频多送道具了巴拉巴拉");
        }
    }

    /// <summary>
    /// Picks the turret level the buy button sells from the highest level in the bag: an empty bag
    /// gives 1, otherwise id follows each shop entry whose Limit is at most that maximum and stops
    /// at the first entry whose Limit is above it. Say the maximum is 5 and the limits run 0, 3, 6:
    /// id becomes 1, then 2, and the third entry ends the loop, giving 2.
    /// </summary>
    private int GetMaxBuyPt()
    {
        int id = 1;
        // int.Parse throws on any non-numeric entry, so the bag string must hold only integers.
        int[] arr = Array.ConvertAll(UserMsg.userbag.Baginfo.Split(','), int.Parse);
        int max = arr.Max();
        if (max == 0) id = 1;
        else
        {
            int count = ArtShopConfig.Instance.ArtShopConfig_list.Count;
            for (int i = 0; i < count; i++)
            {
                ArtShop artShop = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[i + 1];
                if (max < artShop.Limit)
                {
                    break;
                }
                else
                {
                    id = artShop.id;
                }
            }
        }

        return id;
    }

    /// <summary>
    /// Becomes 1 once doAddPt has filled an empty slot, so only the first "0" is replaced; every
    /// exit path of doAddPt resets it to 0.
    /// </summary>
    private int cout;

    private int bagmax;

    /// <summary>
    /// Public and static, but set only while doAddPt runs: true when the bag has an empty slot, and
    /// cleared again before each return.
    /// </summary>
    public static bool CanBy;

    /// <summary>
    /// Buys one turret of level GetMaxBuyPt into the first empty slot. The purchase fails with a
    /// message when no slot is empty or the money is below that level's need_money. On success it
    /// sends the new bag and the reduced money to the server and redraws the labels.
    /// </summary>
    private void doAddPt()
    {
        //获取背包里的数据
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == "0")
            {
                CanBy = true;
                break;
            }
        }

        bagmax = GetMaxBuyPt();

        // For example, bag "3,0,0" with bagmax 2 becomes "3,2,0".
        for (int i = 0; i < str.Length; i++)
        {
            if (cout == 0 && int.Parse(str[i]) == 0)
            {
                str[i] = bagmax.ToString();
                cout += 1;
            }
        }

        if (!CanBy)
        {
            UIManager.UIManagerScript.showgameMsg("请您先清空背包再来购买");
            cout = 0;
            return;
        }

        // The price is the shop entry keyed by the level being bought.
        ArtShop ap = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[bagmax];
        if (int.Parse(UserMsg.users.Money) < ap.need_money)
        {
            UIManager.UIManagerScript.showgameMsg("金币不足");
            // getTurrentLv may then show the ad button that offers this level for free.
            getTurrentLv();
            CanBy = false;
            cout = 0;
            return;
        }

        string s = string.Join(",", str);
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        json["bagInfo"] = s;
        // The local bag is updated before the server replies; the reply's data then redraws the
        // slots through dorekanpack.
        UserMsg.userbag.Baginfo = s;


        HttpTool.Instance.Post(NetTool.Instance.dokanpack, json.ToJson(), callback = (JsonData res) =>
        {
            Instance.dorekanpack((res["data"]).ToString().Split(','));
        });
        // Money is deducted locally and sent as the new total, not as a difference.
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money) - ap.need_money).ToString();
        JsonData jos = new JsonData();
        jos["id"] = PlayerPrefs.GetString("uuid");
        jos["money"] = UserMsg.users.Money ?? "";
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, jos.ToJson(), callback = (JsonData JsCallBack) =>
        {
        });
        ReUsrerInfo();
        CanBy = false;
        cout = 0;
    }

    /// <summary>
    /// 判断是否可以购买炮塔
    /// </summary>
    /// <returns></returns>
    private bool isCanByPack()
    {
        // This is the same empty-slot test as doAddPt's first loop: it returns true at the first
        // "0" and false for a bag with none.
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        foreach (var s in str)
        {
            if (s == "0")
            {
                return true;
            }
        }

        return false;
    }

    private void openaddmoney()
    {
        // Opens the money and gold shop, passing this panel's name and the current game state.
        UIManager.UIManagerScript.ShowMoneyGoldShop("Main_v", UIManager.gameState, 0);
    }

    public void initialize()
    {
        // Fetches the user record and copies it into UserMsg.users. The labels are redrawn before
        // the bag request goes out, so the stats appear first.
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getuserinfo, json.ToJson(), callback = (JsonData JsCallBack) =>
        {
            UserMsg.users.Money = (JsCallBack["data"]["money"]).ToString();
            UserMsg.users.ArmorG = string.Concat(JsCallBack["data"]["armorG"]);
            UserMsg.users.Gold = string.Concat(JsCallBack["data"]["gold"]);
            UserMsg.users.Zhanjian_name = (JsCallBack["data"]["titleName"]).ToString();
            UserMsg.users.Bole = string.Concat(JsCallBack["data"]["bole"]);
            UserMsg.users.Armor = string.Concat(JsCallBack["data"]["armor"]);
            UserMsg.users.Speed = string.Concat(JsCallBack["data"]["speed"]);
            UserMsg.users.Hert = string.Concat(JsCallBack["data"]["hert"]);
            UserMsg.users.Speed_art = string.Concat(JsCallBack["data"]["speedArt"]);
            ReUsrerInfo();
            Rekanpack();
        });
    }

    public void getStageBag()
    {
        // Loads the four stage prop counts into UserMsg.userStage; int.Parse throws if any count
        // is not numeric text.
        JsonData json = new JsonData();
        json["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.propselect, json.ToJson(), callback = (JsonData JsCallBack) =>
        {
            UserMsg.userStage.Fire = int.Parse((JsCallBack["data"]["fire"]).ToString());
            UserMsg.userStage.Medicine = int.Parse((JsCallBack["data"]["medicine"]).ToString());
            UserMsg.userStage.Shield = int.Parse((JsCallBack["data"]["shield"]).ToString());
            UserMsg.userStage.Accelerate = int.Parse((JsCallBack["data"]["accelerate"]).ToString());
        });
    }

    /// <summary>
    /// 更新当前炮塔到炮塔槽
    /// </summary>
    /// <param name="armorGlevel"></param>
    public void updataArmoG(int armorGlevel)
    {
        // Equips the turret level armorGlevel, with 0 meaning none. Damage and fire speed come
        // from that level's Weapon entry, and the whole base record is sent, using the other
        // UserMsg.users fields as they are at call time.
        Weapon weapon = (Weapon)WeaponConfig.Instance.WeaponConfig_list[armorGlevel];
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        json["money"] = UserMsg.users.Money;
        UserMsg.users.ArmorG = armorGlevel.ToString();
        json["armorG"] = armorGlevel;
        json["gold"] = UserMsg.users.Gold;
        json["titleName"] = UserMsg.users.Zhanjian_name;
        json["bole"] = UserMsg.users.Bole;
        json["armor"] = UserMsg.users.Armor;
        json["speed"] = UserMsg.users.Speed;

        // A missing weapon entry gives 0 damage and 0 speed; speed is rounded to two decimals, so
        // 1.237 becomes 1.24.
        string hurt = weapon != null ? weapon.hit.ToString() : "0";
        UserMsg.users.Hert = hurt;
        json["hert"] = hurt;

        UserMsg.users.Speed_art = weapon != null ? Math.Round(weapon.speed, 2).ToString() : "0";

        json["speedArt"] = weapon != null ? Math.Round(weapon.speed, 2) : 0;

        // When the server answers, the buy button is refreshed through Instance.
        HttpTool.Instance.Post(NetTool.Instance.updateBaseInfo, json.ToJson(), callback = (JsonData res) =>
        {
            Instance.RefreshZao();
        });
    }

    /// <summary>
    /// 更新当前战舰
    /// </summary>
    /// <param name="id"></param>
    public void updataZhanjian(int id)
    {
        // Sends the base record with damage and speed taken from the Weapon entry id. Unlike
        // updataArmoG it reads weapon without a null guard, so id must have an entry.
        Weapon weapon = (Weapon)WeaponConfig.Instance.WeaponConfig_list[id];

        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        json["money"] = UserMsg.users.Money;
        json["gold"] = UserMsg.users.Gold;
        json["titleName"] = UserMsg.users.Zhanjian_name;
        json["bole"] = UserMsg.users.Bole;
        json["armor"] = UserMsg.users.Armor;
        json["speed"] = UserMsg.users.Speed;
        UserMsg.users.Hert = weapon.hit.ToString();
        json["hert"] = weapon.hit;
        UserMsg.users.Speed_art = Math.Round(weapon.speed, 2).ToString();
        json["speedArt"] = Math.Round(weapon.speed, 2);

        HttpTool.Instance.Post(NetTool.Instance.updateBaseInfo, json.ToJson(), callback = (JsonData res) =>
        {
        });
    }

    /// <summary>
    /// 当前背包信息
    /// </summary>
    public void Rekanpack()
    {
        // Reloads the bag from the server and stores it. It then sets the buy icon, redraws the
        // slots and refreshes the buy button; RefreshZao runs last, so its icon and price are the
        // ones left shown.
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getkanpack, json.ToJson(), callback = (JsonData js) =>
        {
            UserMsg.userbag.Baginfo = string.Concat(js["data"]);

            string[] str = (js["data"]).ToString().Split(',');

            dozaoIcon(str);
            dorekanpack(str);
            RefreshZao();
        });
    }

    /// <summary>
    /// Only stores the fetched bag and then runs callBack if one is given; nothing on screen is
    /// redrawn.
    /// </summary>
    public void Rekanpack(Action callBack)
    {
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getkanpack, json.ToJson(), callback = (JsonData js) =>
        {
            UserMsg.userbag.Baginfo = string.Concat(js["data"]);
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    /// <summary>
    /// 添加背包
    /// </summary>
    /// <param name="str"></param>
    public void dozaoIcon(string[] str)
    {
        // Sets the buy button's price and icon from the highest level in the bag.
        int[] arry = Array.ConvertAll(str, int.Parse);
        ArtShop tep;
        int maxlv = arry.Max();
        // Levels above 27 show entry 27 and an empty bag shows entry 1; any other highest level
        // shows its own entry, so a highest level of 12 shows entry 12's price and icon.
        if (maxlv > 27)
        {
            tep = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[27];
            zao_text.text = moneyToString(tep.need_money.ToString());
            pticon.sprite =
                Resources.Load("paota2/" + 27, typeof(Sprite)) as
                    Sprite;
            return;
        }

        if (maxlv == 0)
        {
            tep = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[1];
            zao_text.text = moneyToString(tep.need_money.ToString());
            pticon.sprite =
                Resources.Load("paota2/" + 1, typeof(Sprite)) as Sprite;
            return;
        }

        ArtShop tep1 = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[maxlv];
        zao_text.text = moneyToString(tep1.need_money.ToString());
        pticon.sprite = Resources.Load("paota2/" + tep1.id, typeof(Sprite)) as Sprite;
    }

    public void RefreshZao()
    {
        int id = GetMaxBuyPt();
        pticon.sprite = Resources.Load("paota2/" + id, typeof(Sprite)) as Sprite;
        ArtShop tep1 = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[id];
        zao_text.text = moneyToString(tep1.need_money.ToString());
    }

    /// <summary>
    /// 设置背包icon,item
    /// </summary>
    /// <param name="str"></param>
    public void dorekanpack(string[] str)
    {
        // Makes the UCell slots match the bag string. A nonzero entry reuses the slot's child or
        // takes a UItem from ObjectPool, then sets its level text, sprite and DragMove index; a
        // "0" entry destroys the slot's child. Each index needs a matching UCell child.
        for (int i = 0; i < str.Length; i++)
        {
            Transform t = transform.Find("pack_m/UCell" + i);
            if (str[i] != "0")
            {
                //挂item
                item = null;
                // GetComponentsInChildren includes the slot itself, so a count of 1 means the slot
                // has no item yet.
                if (t.gameObject.GetComponentsInChildren<Transform>(true).Length <= 1)
                {
                    item = ObjectPool.Get("UItem", transform.position, transform.
                        rotation) as GameObject;
                }
                else
                {
                    item = t.transform.GetChild(0).gameObject;
                }

                item.transform.Find("level/Text").GetComponent<Text>().text = str[i];
                item.transform.GetComponent<Image>().sprite =
                    Resources.Load("paota2/" + str[i], typeof(Sprite)) as
                        Sprite;
                item.transform.SetParent(t);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.GetComponent<DragMove>().index = i;
                // ArmorG "0" means nothing is equipped. When several slots share the equipped
                // level, the first one drawn becomes currentWeapon, and a currentWeapon that is
                // already set is not replaced here.
                if (!UserMsg.users.ArmorG.Equals("0") && UserMsg.users.ArmorG.Equals(str[i]))
                {
                    if (currentWeapon == null)
                    {
                        currentWeapon = item;
                    }
                }
            }
            else
            {
                if (t.gameObject.GetComponentsInChildren<Transform>(true).Length > 1)
                {
                    Transform child = t.GetChild(0);
                    if (child)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }

        // Every redraw also re-runs the free-buy video check.
        getTurrentLv();
    }


    //获取战舰信息

    /// <summary>
    /// 替换战舰 ，战舰id
    /// </summary>
    /// <param name="i"></param>
    public void reweapomicom(int i)
    {
        // Switches to ship i, which stores its stats in UserMsg.users through RefreshWarShipInfo,
        // then sends the ship id and those stats to the server.
        weapomicom.sprite = Resources.Load("zhanjian/d" + i, typeof(Sprite)) as
            Sprite;
        RefreshWarShipInfo(i);
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        json["titleName"] = UserMsg.users.Zhanjian_name;
        json["bole"] = UserMsg.users.Bole;
        json["armor"] = UserMsg.users.Armor;
        json["speed"] = UserMsg.users.Speed;

        HttpTool.Instance.Post(NetTool.Instance.updateNameBoleArmoSpeed, json.ToJson(),
            callback = (JsonData res) => { });
    }

    public void ReUsrerInfo()
    {
        // The aromG sprite is named after ArmorG here, which is what the go button later checks.
        // Zhanjian_name must be numeric text for the ship refresh.
        money.text = moneyToString(UserMsg.users.Money);
        hert.text = UserMsg.users.Hert;
        speed_art.text = UserMsg.users.Speed_art;

        aromG.sprite = Resources.Load("paota2/" + UserMsg.users.ArmorG, typeof(Sprite)) as
            Sprite;
        RefreshWarShipInfo(int.Parse(UserMsg.users.Zhanjian_name));
    }

    /// <summary>
    /// 数值标签转换
    /// </summary>
    /// <param name="moneys"></param>
    /// <returns></returns>
    public static string moneyToString(string moneys)
    {
        // Abbreviates by digit count with one truncated decimal: "1000" becomes 1k, "12345"
        // becomes 12.345, then 123 after truncating times ten, giving "12.3k", and "1234567" gives
        // "1.2m". Strings under four characters come back unchanged.
        if (moneys.Length >= 13)
            return Math.Truncate(float.Parse(moneys) / 1000000000000 * 10) / 10 + "t";
        if (moneys.Length >= 10)
            return Math.Truncate(float.Parse(moneys) / 1000000000 * 10) / 10 + "b";
        if (moneys.Length >= 7)
            return Math.Truncate(float.Parse(moneys) / 1000000 * 10) / 10 + "m";
        if (moneys.Length >= 4)
            return Math.Truncate(float.Parse(moneys) / 1000 * 10) / 10 + "k";

        return moneys;
    }

    /// <summary>
    /// The bag item counted as equipped: set by dorekanpack and RefreshCurrentWeapon and cleared by
    /// CheckDeleteAromG.
    /// </summary>
    public GameObject currentWeapon;

    public Text deleteNum;

    /// <summary>
    /// 当前炮信息
    /// </summary>
    public void reinfodeletenum(Transform go)
    {
        // Reads the level shown on the dragged item and shows that level's shop price as the
        // delete value.
        string lev = go.Find("level/Text").GetComponent<Text>().text;
        ArtShop artShop = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[int.Parse(lev)];
        deleteNum = transform.Find("bottom/delete/num").GetComponent<Text>();
        deleteNum.text = moneyToString(artShop.need_money.ToString());
    }

    /// <summary>
    /// 战舰信息
    /// </summary>
    /// <param name="i"></param>
    public void RefreshWarShipInfo(int i = -1)
    {
        // A non-negative i replaces the stored ship id, while the default -1 keeps the current
        // one; the ship's config then sets its stats in UserMsg.users and on the labels.
        if (i >= 0)
        {
            UserMsg.users.Zhanjian_name = i.ToString();
        }

        int id = int.Parse(UserMsg.users.Zhanjian_name);
        weapomicom.sprite = Resources.Load("zhanjian/d" + id, typeof(Sprite)) as Sprite;
        // Ship configs are keyed by id + 1000, so ship 3 reads entry 1003.
        zhanjian config = (zhanjian)ZhanJianCofig.Instance.zhanjian_configlist[id + 1000];
        UserMsg.users.Bole = config.shengm.ToString();
        UserMsg.users.Armor = config.hujia.ToString();
        UserMsg.users.Speed = config.yishu.ToString();
        bole.text = config.shengm.ToString();
        Armor.text = config.hujia.ToString();
        speed.text = config.yishu.ToString();
        title_name.text = config.zhanjia_name;
    }

    /// <summary>
    /// 刷新当前装备炮塔信息
    /// </summary>
    /// <param name="select">被选中</param>
    /// <param name="target">目标点</param>
    /// <param name="level">等级</param>
    public void RefreshCurrentWeapon(GameObject select, GameObject target, int level)
    {
        // Runs only when the moved or targeted item is the equipped one. The moved item becomes
        // equipped at the given level, the server is updated, and the labels, slots and buy button
        // are redrawn from the cached bag.
        if (select == currentWeapon || target == currentWeapon)
        {
            currentWeapon = select;
            aromG.sprite = Resources.Load("paota2/" + level, typeof(Sprite)) as Sprite;
            updataArmoG(level);
            hert.text = UserMsg.users.Hert;
            speed_art.text = UserMsg.users.Speed_art;
            dozaoIcon(UserMsg.userbag.Baginfo.Split(','));
            dorekanpack(UserMsg.userbag.Baginfo.Split(','));

            RefreshZao();
        }
    }

    /// <summary>
    /// 检测装备炮
    /// </summary>
    public void CheckDeleteAromG(GameObject go, int id)
    {
        // Sells a bag item: if it was equipped, the turret is unequipped first. The full shop
        // price of level id is then added to the money and the new total is sent to the server.
        if (go == currentWeapon)
        {
            currentWeapon = null;
            aromG.sprite = Resources.Load("paota2/0", typeof(Sprite)) as Sprite;
            updataArmoG(0);
            ReUsrerInfo();
        }

        ArtShop ap = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[id];
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money) + ap.need_money).ToString();
        JsonData jos = new JsonData();
        jos["id"] = PlayerPrefs.GetString("uuid");
        jos["money"] = UserMsg.users.Money;
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, jos.ToJson(),
            callback = (JsonData JsCallBack) => { money.text = moneyToString(UserMsg.users.Money); });
        Destroy(go);
    }

    public void SetDeleteActive(bool active)
    {
        delete.SetActive(active);
    }

    public void SetVideoActive(bool active)
    {
        video.SetActive(active);
    }

    /// <summary>
    /// Loads the first-buy and first-synthesis flags and decides whether to show the ad button for
    /// a free turret.
    /// </summary>
    public void getTurrentLv()
    {
        JsonData json = new JsonData();
        json["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.busStateselectByPlayId, json.ToJson(),
            callback = (JsonData js) =>
            {
                UserMsg.userTurrent.FirstBuyTurretState =
                    ((js["data"]["firstBuyTurretState"]).ToString()).Split(',');
                UserMsg.userTurrent.FirstSyntTurretState =
                    ((js["data"]["firstSyntTurretState"]).ToString()).Split(',');
                int maxBuyPt = GetMaxBuyPt();
                ArtShop ap = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[maxBuyPt];

                // The button shows only when the money is below the next level's price, that
                // level's first-buy flag is 0 and the bag has an empty slot. Flags are indexed
                // from level 1 at position 0, so level 3 reads FirstBuyTurretState[2].
                if (int.Parse(UserMsg.users.Money) < ap.need_money &&
                    int.Parse(UserMsg.userTurrent.FirstBuyTurretState[maxBuyPt - 1]) == 0 && isCanByPack())
                {
                    SetVideoActive(true);
                    // Listeners are cleared before adding one so repeated checks do not stack
                    // clicks, and the click clears them again after starting the ad.
                    video.GetComponent<Button>().onClick.RemoveAllListeners();
                    video.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The level is recomputed at click time, then stored with the free-buy ad
                        // type in SdkCallBack before ad_show is called on the SDK object.
                        int id = GetMaxBuyPt();
                        SdkCallBack.Instance.freebuylevel = id;
                        SdkCallBack.Instance.adType = AdType.freebuy;
                        SdkTool.Instance.jo.Call("ad_show");
                        SetVideoActive(false);
                        video.GetComponent<Button>().onClick.RemoveAllListeners();
                    });
                }
                else
                {
                    SetVideoActive(false);
                }
            });
    }

    public void getuserlevel()
    {
        // Loads the player's chapter and barrier into NewGameLevels.nowLevel and nowSubLevel.
        JsonData json = new JsonData();
        json["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getClearanceByPlayID, json.ToJson(), callback = (JsonData jss) =>
        {
            NewGameLevels.nowLevel = int.Parse((jss["data"]["chapter"]).ToString());
            NewGameLevels.nowSubLevel = int.Parse((jss["data"]["barrier"]).ToString());
        });
    }

    public void Main_vClose()
    {
        // Closes this panel by destroying its whole GameObject.
        NGUITools.Destroy(gameObject);
    }

    //获取mask
    public GameObject MaskN;

    public void GetMask()
    {
        // Adds a copy of the MaskN prefab as a child of this panel.
        NGUITools.AddChild(gameObject, MaskN, 10);
    }
}
