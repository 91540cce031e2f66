/*
 * Builds the end-of-level reward panel and grants its rewards. Start finds the buttons and fills
 * the item list, with amounts doubled when Init has supplied data. The OK button adds the level's
 * item and money reward to the local user state, posts the new totals to the server, and then
 * advances the saved level progress. The double button hands this panel to the SDK callback and
 * asks the SDK to show an ad. The double-reward path posts items, then money, then progress, each
 * step running in the previous request's callback.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GmaeOver_V : MonoBehaviour {

    private Button ok;
    public GameObject item;
    public GameObject parent;
    Action<LitJson.JsonData> callback;
    private Button dodouble;
    private LitJson.JsonData result;
    // Start is called before the first frame update
    void Start() {
        ok = transform.Find("Button").GetComponent<Button>();
        dodouble = transform.Find("double").GetComponent<Button>();
        showaward();
        // getAward runs before the game scene is closed and this panel is destroyed, while the
        // current level values are still in place.
        ok.onClick.AddListener(() => {
            getAward();
            UIManager.UIManagerScript.CloseGameScene();
            NGUITools.Destroy(gameObject);
            
        });
        // Stores this panel and the ad type on SdkCallBack so the ad result can be routed back
        // here.
        dodouble.onClick.AddListener(()=> {
            //点击双倍奖励
            SdkCallBack.Instance.IGameover = gameObject;
            SdkCallBack.Instance.adType = AdType.getdouble;
            SdkTool.Instance.jo.Call("ad_show");
        });
    }
    /// <summary>
    /// Keeps the data so the next showaward call shows doubled amounts, and hides the double
    /// button.
    /// </summary>
    public void Init(LitJson.JsonData jsonData) {
        result = jsonData;
        dodouble.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据奖励类型配置奖励
    /// </summary>
    public void showaward() {
        // Clears earlier entries so that calling this again does not stack duplicate rows.
        foreach (Transform child in parent.transform) {
            Destroy(child.gameObject);
        }

        int id = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[id];
        // There is one row per reward item; quantities and money are multiplied by 2 while result
        // is set.
        for (int i = 0; i < award.ItemId.Length; i++) {
            NGUITools.AddChildAward(parent, item, award.ItemId[i], int.Parse(award.num[i]) * (result!=null?2:1), award.money * (result != null ? 2 : 1));
        }
        // An extra row is added after the item rows to show the money reward.
        GameObject itemobj = Instantiate(item);
        itemobj.transform.SetParent(parent.transform, false);
        Text num = itemobj.transform.Find("num").GetComponent<Text>();
		num.horizontalOverflow =HorizontalWrapMode.Overflow;
        num.text = NGUITools.moneyToString((award.money * (result != null ? 2 : 1)).ToString());
        itemobj.SetActive(true);
		// Clearing result makes later calls show single amounts again.
		result=null;
    }
    /// <summary>
    /// 收集奖励
    /// </summary>
    private void getAward() {
        int id = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[id];
        userBagStage userAward = AwardConfig.Instance.GetAwardNum(award.ItemId, award.num);
        LitJson.JsonData js = new LitJson.JsonData();
        js["playId"] = PlayerPrefs.GetString("uuid");
        // The compound assignment updates the local count first and then sends the new total, not
        // the increment.
        js["fire"] = UserMsg.userStage.Fire += userAward.Fire;
        js["medicine"] = UserMsg.userStage.Medicine += userAward.Medicine;
        js["shield"] = UserMsg.userStage.Shield += userAward.Shield;
        js["accelerate"] = UserMsg.userStage.Accelerate += userAward.Accelerate;
        HttpTool.Instance.Post(NetTool.Instance.propupdate, js.ToJson(), callback = delegate (LitJson.JsonData result) {

        });
        //金币更新
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money)+award.money).ToString();
		//触发修改
		ReinfoMoneyIcon(award.money);
        LitJson.JsonData jsm = new LitJson.JsonData();
        jsm["id"] = PlayerPrefs.GetString("uuid");
        jsm["money"] = UserMsg.users.Money;
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, jsm.ToJson(),callback=delegate(LitJson.JsonData JsCallBack) {
            
        });

        doUpdataLevel();
    }
    void doUpdataLevel() {
        // Progress only moves when the played sublevel is the current frontier; replaying an
        // earlier one just returns to the level screen.
        if (NewGameLevels.selectSublevel == NewGameLevels.nowSubLevel) {//只有玩了新等级以后才生成关卡
            //过关提升关卡
            if (NewGameLevels.nowLevel == 10 && NewGameLevels.selectSublevel == 10) {
                UIManager.UIManagerScript.showSlevel();
            } else if (NewGameLevels.selectSublevel == 10 && NewGameLevels.nowSubLevel == 10) {
                LitJson.JsonData js = new LitJson.JsonData();
                js["playId"] = PlayerPrefs.GetString("uuid");
                js["chapter"] = NewGameLevels.nowLevel + 1;
                js["barrier"] = 1;
                HttpTool.Instance.Post(NetTool.Instance.updateByPlayID, js.ToJson(), callback = delegate (LitJson.JsonData JsCallBack) {
                    UIManager.UIManagerScript.showSlevel();
                });
                
            } else {
                LitJson.JsonData js = new LitJson.JsonData();
                js["playId"] = PlayerPrefs.GetString("uuid");
                js["chapter"] = NewGameLevels.nowLevel;
                // Otherwise the barrier moves up within the same chapter, for example 2-4 becomes
                // 2-5.
                js["barrier"] = NewGameLevels.nowSubLevel + 1;
                HttpTool.Instance.Post(NetTool.Instance.updateByPlayID, js.ToJson(), callback = delegate (LitJson.JsonData JsCallBack) {
                    UIManager.UIManagerScript.showSlevel();
                });
                
            }
        } else {
            UIManager.UIManagerScript.showSlevel();
        }
    }
    /// <summary>
    /// 收集双倍奖励
    /// </summary>
    private void getAwardDouble() {
        int id = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[id];
        userBagStage userAward = AwardConfig.Instance.GetAwardNum(award.ItemId, award.num);
        //道具更新
        UserMsg.userStage.Fire = UserMsg.userStage.Fire + userAward.Fire * 2;
        UserMsg.userStage.Medicine = UserMsg.userStage.Medicine + userAward.Medicine * 2;
        UserMsg.userStage.Shield = UserMsg.userStage.Shield + userAward.Shield * 2;
        UserMsg.userStage.Accelerate = UserMsg.userStage.Accelerate + userAward.Accelerate * 2;
        LitJson.JsonData js = new LitJson.JsonData();
        js["playId"] = PlayerPrefs.GetString("uuid");
        js["fire"] = UserMsg.userStage.Fire;
        js["medicine"] = UserMsg.userStage.Medicine;
        js["shield"] = UserMsg.userStage.Shield;
        js["accelerate"] = UserMsg.userStage.Accelerate;
        // AddDoubleCoin runs only once the item update has answered, so money and then progress
        // are updated one after another.
        HttpTool.Instance.Post(NetTool.Instance.propupdate, js.ToJson(), callback = delegate (LitJson.JsonData result) {
            AddDoubleCoin();
        });
    }
    /// <summary>
    /// 双倍收集金币
    /// </summary>
    private void AddDoubleCoin() {
        int id = getlevel(NewGameLevels.nowLevel, NewGameLevels.selectSublevel);
        Award award = (Award)AwardConfig.Instance.AwardConfig_list[id];
        //金币更新
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money) + award.money * 2).ToString();
        
        LitJson.JsonData jsm = new LitJson.JsonData();
        jsm["id"] = PlayerPrefs.GetString("uuid");
        jsm["money"] = UserMsg.users.Money;
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, jsm.ToJson(), callback = delegate (LitJson.JsonData JsCallBack){
            doUpdataLevel();//最后关卡升阶
        });
    }
	/// <summary>
	/// 修改金钱
	/// </summary>
	private void ReinfoMoneyIcon(int money){
	}
    /// <summary>
    /// Maps a chapter and sublevel to a reward config index at ten sublevels per chapter, for
    /// example chapter 3, sublevel 4 gives (3-1)*10+4 = 24.
    /// </summary>
    private int getlevel(int biglevel, int sublevel) {
        return (biglevel - 1) * 10 + sublevel;
    }
}
