/*
 * Applies rewards to the player's saved state and pushes each change to the server with
 * HttpTool.Instance.Post. The bag is a comma-separated string of slot levels in which "0" marks an
 * empty slot. Rewards fill the first empty slot, add item counts, add money or advance chapter and
 * barrier progress. Dependent requests are chained, each one started from the previous response's
 * handler. The cout and isCanBy fields are shared across calls and are reset to 0 at the end of
 * each successful pass.
 */
using LitJson;
using UnityEngine;
using System.Linq;

public class GameAdvertMsg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static GameAdvertMsg Instance { private set; get; }
    /// <summary>
    /// Each Post assigns its handler here as well as passing it, so this field holds the handler of
    /// the latest request started.
    /// </summary>
    public System.Action<JsonData> callback;
    /// <summary>
    /// Guard that lets a slot-filling loop write only the first "0" it meets.
    /// </summary>
    private int cout = 0;
    /// <summary>
    /// Counts slots filled by GetPtVideo; still 0 after the loop means the bag had no empty slot.
    /// </summary>
    private int isCanBy = 0;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// True only when the bag's highest level equals level + 2, at least two slots hold "0", and a
    /// roll in 0..99 is 80 or more (a 20% chance). Example: bag "5,0,3,0" with level 3 gives max 5
    /// and two zeros, so the roll decides. Any non-numeric entry makes int.Parse throw.
    /// </summary>
    public bool RefreshCurrentWeaponVideo(int level)
    {
        int resd = UnityEngine.Random.Range(0, 100);
        int k = 0;
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        if (level + 2 == str.Max(x => int.Parse(x)))
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == "0")
                {
                    k++;
                }
            }
            if (k >= 2 && resd >= 80)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 视屏获得炮
    /// </summary>
    /// <param name="levelid"></param>
    public void DoVideoGetPt(int levelid)
    {
        JsonData getbag = new JsonData();
        getbag["id"] = PlayerPrefs.GetString("uuid");
        // The bag is read back from the server first, so the slot is filled in the server's copy
        // rather than the local one.
        HttpTool.Instance.Post(NetTool.Instance.getkanpack, getbag.ToJson(), callback = delegate (JsonData jsdata)
        {
            string[] str = jsdata["data"].ToString().Split(',');
            for (int i = 0; i < str.Length; i++)
            {
                // With cout 0 only the first zero is replaced: "3,0,0" with levelid 4 becomes
                // "3,4,0".
                if (cout == 0 && int.Parse(str[i]) == 0)
                {
                    str[i] = levelid.ToString();
                    cout++;
                }
            }
            string tur = string.Join(",", str);
            JsonData syspacks = new JsonData();
            syspacks["id"] = PlayerPrefs.GetString("uuid");
            syspacks["bagInfo"] = tur;
            // The local copy changes immediately, before the save response arrives.
            UserMsg.userbag.Baginfo = tur;
            HttpTool.Instance.Post(NetTool.Instance.dokanpack, syspacks.ToJson(), callback = delegate (JsonData json)
            {
                // The save response's data, split on commas, drives the Main_v bag display.
                Main_v.Instance.dorekanpack(json["data"].ToString().Split(','));
            });
            cout = 0;
        });
    }


    /// <summary>
    /// Same flow as DoVideoGetPt, but stops at the first zero with break, and also posts levelid as
    /// the turret level.
    /// </summary>
    public void DoVideoGetPts(int levelid)
    {
        JsonData getbag = new JsonData();
        getbag["id"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.getkanpack, getbag.ToJson(), callback = delegate (JsonData jsdata)
        {
            string[] str = jsdata["data"].ToString().Split(',');
            for (int i = 0; i < str.Length; i++)
            {
                if (int.Parse(str[i]) == 0)
                {
                    str[i] = levelid.ToString();
                    break;
                }
            }

            string tur = string.Join(",", str);

            JsonData syspacks = new JsonData();
            syspacks["id"] = PlayerPrefs.GetString("uuid");
            syspacks["bagInfo"] = tur;
            UserMsg.userbag.Baginfo = tur;
            HttpTool.Instance.Post(NetTool.Instance.dokanpack, syspacks.ToJson(), callback = delegate (JsonData json)
            {
                Main_v.Instance.dorekanpack(json["data"].ToString().Split(','));
            });

            // Sent right after the bag save without waiting for it; its response is ignored.
            JsonData upst = new JsonData();

            upst["playId"] = PlayerPrefs.GetString("uuid");
            upst["turrentLv"] = levelid;
            HttpTool.Instance.Post(NetTool.Instance.busStateupdateByPlayId, upst.ToJson(), callback = delegate (JsonData jsons)
            {
            });
            cout = 0;
        });
    }

    /// <summary>
    /// Chain order: add the award's items locally and post them, then UpdateCoin adds money, then
    /// UpdateLevel may advance progress, then callBack receives the item-update response.
    /// </summary>
    public void GetDoubleAward(System.Action<JsonData> callBack)
    {
        // Chapter 2, sublevel 3 gives index 13 into AwardConfig_list.
        int level = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[level];
        // The returned counts are added field by field to the player's current counts.
        userBagStage userStage = AwardConfig.Instance.GetAwardNum(award.ItemId, award.num);
        UserMsg.userStage.Fire = UserMsg.userStage.Fire + userStage.Fire;
        UserMsg.userStage.Medicine = UserMsg.userStage.Medicine + userStage.Medicine;
        UserMsg.userStage.Shield = UserMsg.userStage.Shield + userStage.Shield;
        UserMsg.userStage.Accelerate = UserMsg.userStage.Accelerate + userStage.Accelerate;

        JsonData prop = new JsonData();
        prop["id"] = PlayerPrefs.GetString("uid");
        prop["playId"] = PlayerPrefs.GetString("uuid");
        prop["fire"] = UserMsg.userStage.Fire;
        prop["medicine"] = UserMsg.userStage.Medicine;
        prop["shield"] = UserMsg.userStage.Shield;
        prop["accelerate"] = UserMsg.userStage.Accelerate;
        HttpTool.Instance.Post(NetTool.Instance.propupdate, prop.ToJson(), callback = delegate (JsonData result)
        {
            UpdateCoin(result, callBack);
        });
    }

    /// <summary>
    /// Money is stored as text, so it is parsed, increased by award.money and written back as text;
    /// non-numeric text makes int.Parse throw.
    /// </summary>
    private void UpdateCoin(JsonData result, System.Action<JsonData> callBack)
    {
        int level = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[level];
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money) + award.money).ToString();
        JsonData money = new JsonData();
        money["id"] = PlayerPrefs.GetString("uuid");
        money["money"] = UserMsg.users.Money;
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, money.ToJson(), callback = delegate (JsonData JsCallBack)
        {
            UpdateLevel(result, callBack);
        });
    }
    /// <summary>
    /// Progress moves only when the played sublevel is the newest unlocked one. A replayed earlier
    /// sublevel goes straight to callBack.
    /// </summary>
    private void UpdateLevel(JsonData result, System.Action<JsonData> callBack)
    {
        if (NewGameLevels.selectSublevel == NewGameLevels.nowSubLevel)
        {
            // Final stage (chapter 10, sublevel 10): shows the end screen and returns without
            // invoking callBack.
            if (NewGameLevels.nowLevel == 10 && NewGameLevels.selectSublevel == 10)
            {
                UIManager.UIManagerScript.showSlevel();
                return;
            }
            // At sublevel 10 the next chapter opens at barrier 1, so chapter 3 sublevel 10 becomes
            // chapter 4, barrier 1.
            if (NewGameLevels.selectSublevel == 10 && NewGameLevels.nowSubLevel == 10)
            {
                JsonData banner1 = new JsonData();
                banner1["playId"] = PlayerPrefs.GetString("uuid");
                banner1["chapter"] = NewGameLevels.nowLevel+1;
                banner1["barrier"] = 1;

                HttpTool.Instance.Post(NetTool.Instance.updateByPlayID, banner1.ToJson(), callback = delegate (JsonData JsCallBack)
                {
                    if (callBack != null)
                    {
                        callBack(result);
                    }
                });
            }
            else {
                JsonData banner = new JsonData();
                banner["playId"] = PlayerPrefs.GetString("uuid");
                banner["chapter"] = NewGameLevels.nowLevel;
                // Otherwise the barrier moves up by one in the same chapter: chapter 3 sublevel 4
                // becomes barrier 5.
                banner["barrier"] = (NewGameLevels.nowSubLevel + 1);
                HttpTool.Instance.Post(NetTool.Instance.updateByPlayID, banner.ToJson(), callback = delegate (JsonData JsCallBack)
                {
                   
                    if (callBack != null)
                    {
                        callBack(result);
                    }
                });
               
            }
        }
        else {
            if (callBack != null)
            {
                callBack(result);
            }
        }
        
    }

    /// <summary>
    /// Confirms the revive through ReviveShop, then clears UIManager.isConfirm.
    /// </summary>
    public void ReBornVideo()
    {
        ReviveShop.Instance.Confirm();
        UIManager.isConfirm = false;
    }

    /// <summary>
    /// 视屏获得道具
    /// </summary>
    public void GetStageVideo(GameObject go)
    {
        // The parent object's name must be a number; 1 maps to index 0 and then to item id 1.
        int key = int.Parse(go.transform.parent.name);
        int ids = MoneyShopIdxToItemId(key-1);
        updataStage(ids);
        UIManager.UIManagerScript.showgameMsg("恭喜获得道具");
    }



    /// <summary>
    /// 解锁装备视屏回调
    /// </summary>
    /// <param name="go"></param>
    public void GetPtVideo(GameObject go)
    {
        // Grants a turret like a shop purchase, with the same limit and free-slot checks but no
        // money check. The parent name is both the config index and the level written into the
        // slot.
        int key = int.Parse(go.transform.parent.name);
        ArtShop config = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[key];
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        int maxTurrentNum = str.Max(x => int.Parse(x));
        // The bag's highest level must reach config.Limit; with Limit 6 and a best level of 5 the
        // grant is refused.
        if (maxTurrentNum < config.Limit)
        {
            UIManager.UIManagerScript.showgameMsg("未达到购买条件");
            // This return comes before the loop, so the counters are still 0.
            return;
        }

        for (int i = 0; i < str.Length; i++)
        {
            if (cout == 0 && int.Parse(str[i])==0)
            {
                str[i] = key.ToString();
                cout++;
                isCanBy++;
            }
        }

        // Nothing was filled, so cout is also still 0 and there is nothing to reset.
        if (isCanBy == 0)
        {
            UIManager.UIManagerScript.showgameMsg("背包已满");
            return;
        }
        string tur = string.Join(",", str);

        JsonData syspack = new JsonData();
        syspack["id"] = PlayerPrefs.GetString("uuid");
        syspack["bagInfo"] = tur;
        UserMsg.userbag.Baginfo = tur;
        HttpTool.Instance.Post(NetTool.Instance.dokanpack, syspack.ToJson(), callback = delegate (JsonData json)
        {
            Main_v.Instance.dorekanpack(json["data"].ToString().Split(','));
        });

        JsonData prop = new JsonData();

        prop["playId"] = PlayerPrefs.GetString("uuid");
        prop["turrentLv"] = int.Parse(go.transform.parent.name);
        HttpTool.Instance.Post(NetTool.Instance.busStateupdateSynByPlayId, prop.ToJson(), callback = delegate (JsonData jsons)
        {
            // After the turret level is recorded, the turret states are reloaded and the shop is
            // rebuilt.
            UpdataState();
        });
        // Resetting here lets the next call fill a slot again.
        cout = 0;
        isCanBy = 0;
    }


    /// <summary>
    /// Copies the two turret state lists from the response into UserMsg.userTurrent, clears
    /// Shop_V.init, runs Shop_V.Instance.inits() and shows a message.
    /// </summary>
    public void UpdataState()
    {
        JsonData prop = new JsonData();
        prop["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(NetTool.Instance.busStateselectByPlayId, prop.ToJson(), callback = delegate (JsonData json)
        {
            UserMsg.userTurrent.FirstBuyTurretState = json["data"]["firstBuyTurretState"].ToString().Split(',');
            UserMsg.userTurrent.FirstSyntTurretState = json["data"]["firstSyntTurretState"].ToString().Split(',');
            UIManager.UIManagerScript.ShowGoldShop(-2f);
            Shop_V.init = false;
            Shop_V.Instance.inits();
            UIManager.UIManagerScript.showgameMsg("恭喜获得炮塔");
        });
    }
    /// <summary>
    /// Ten sublevels per chapter: (2 - 1) * 10 + 3 = 13.
    /// </summary>
    private int getlevel(int biglevel, int sublevel)
    {
        return (biglevel - 1) * 10 + sublevel;
    }
    /// <summary>
    /// Ids 1 to 4 add one fire, medicine, shield or accelerate. Any other id changes nothing, but
    /// all four counts are still posted.
    /// </summary>
    public void updataStage(int id)
    {
        if (id == 1)
        {
            UserMsg.userStage.Fire += 1;
        }
        if (id == 2)
        {
            UserMsg.userStage.Medicine += 1;
        }
        if (id == 3)
        {
            UserMsg.userStage.Shield += 1;
        }
        if (id == 4)
        {
            UserMsg.userStage.Accelerate += 1;
        }

        JsonData prop = new JsonData();
        prop["playId"] = PlayerPrefs.GetString("uuid");
        prop["fire"] = UserMsg.userStage.Fire;
        prop["medicine"] = UserMsg.userStage.Medicine;
        prop["shield"] = UserMsg.userStage.Shield;
        prop["accelerate"] = UserMsg.userStage.Accelerate;
        HttpTool.Instance.Post(NetTool.Instance.propupdate, prop.ToJson(), callback = delegate (JsonData JsCallBack)
        {
        });
    }
    /// <summary>
    /// Turns a zero-based shop index into a one-based item id: 0 becomes 1.
    /// </summary>
    public int MoneyShopIdxToItemId(int idx)
    {
        return idx + 1;
    }
}
