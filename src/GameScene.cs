/*
 * Runs the in-game HUD for a level: Start wires the pause button, caches the four item-count
 * texts, hides the icon panel, unit widgets and prop buttons, requests the player's item inventory
 * from the server, and calls StartGame after five seconds to set the shared UIManager.gameState to
 * run. Update does work only while that state is run. Item clicks go through OnBtnClicked to
 * updataStage. updataStage spends one item from UserMsg.userStage, applies its effect through
 * PlayerManager and uploads all four counts. ReinfoStageNum then redraws the counts. Close loads
 * level 2 asynchronously and hands control back to UIManager to show the level screen.
 */
using System;
using System.Collections;
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Slider = UnityEngine.UI.Slider;
using Text = UnityEngine.UI.Text;

/// <summary>
/// type: scene
/// Name: GameScene
/// Usage: Game UI, include unit status, setting, shop, blood bar ...
/// </summary>
public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened GameScene.
    /// </summary>
    public static GameScene Instance { get; private set; }
    public GameObject[] ui;
    public GameObject TipWavePanel;
    public UISprite[] waveSprite;

    public GameObject PromptPanel;
    public UILabel[] sceneLabel;

    public UIWidget[] unitWidget;


	//血量ui
    public UISprite BloodBar;
    public UISprite icon;



    private void Awake()
    {
        Instance = this;
    }


    public void close()
    {
        NGUITools.Destroy(gameObject);
    }

    public Slider s1;
    public GameObject icons;

    private Action<JsonData> callback;
    public Text text_0;
    public Text text_1;
    public Text text_2;
    public Text text_3;
    public Transform[] units;
    public UILabel[] unitsLabel;
    public UIImageButton[] propButton;
    private AsyncOperation async;

    void Start()
    {

        UIManager.isConfirm = true;
        // These child paths must exist under this object; Transform.Find returns null for a
        // missing path, and the GetComponent call on it would then throw.
        transform.Find("stop").GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.UIManagerScript.ShowGamePause(-1);
        });

        // The four texts i0 to i3 show, in order, the fire, medicine, shield and accelerate
        // counts; the same names are the button names handled by OnBtnClicked.
        text_0 = transform.Find("item/i0/Text").GetComponent<Text>();
		text_1 = transform.Find("item/i1/Text").GetComponent<Text>();
        text_2 = transform.Find("item/i2/Text").GetComponent<Text>();
        text_3 = transform.Find("item/i3/Text").GetComponent<Text>();

        icons = transform.Find("icon").gameObject;
        s1 = transform.Find("icon/Slider").GetComponent<Slider>();
        icons.gameObject.SetActive(false);
        // The request is asynchronous, so the counts appear only when the response arrives; the
        // texts are cached above because the callback writes to them through ReinfoStageNum.
        getStageBag();
    
		CloseUnits();
		ClosePropButton();

     
		// Invoke uses scaled time, so a timeScale of 0 would hold back StartGame and keep Update
		// idle.
		Invoke("StartGame", 5.0f);
	}

    /// <summary>
    /// 读取背包数量
    /// </summary>
    public void getStageBag()
    {
        JsonData playData = new JsonData();
        playData["playId"] = UnityEngine.PlayerPrefs.GetString("uuid");
        // The response must carry data.fire, data.medicine, data.shield and data.accelerate as
        // integer strings; int.Parse throws on anything else, and the display is then not
        // refreshed.
        HttpTool.Instance.Post(NetTool.Instance.propselect, playData.ToJson(), callback = (JsonData JsCallBack) =>
        {
            UserMsg.userStage.Fire= int.Parse(JsCallBack["data"]["fire"].ToString());
            UserMsg.userStage.Medicine = int.Parse(JsCallBack["data"]["medicine"].ToString());
            UserMsg.userStage.Shield = int.Parse(JsCallBack["data"]["shield"].ToString());
            UserMsg.userStage.Accelerate = int.Parse(JsCallBack["data"]["accelerate"].ToString());
            ReinfoStageNum();
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Pause, Shop and any other state skip every HUD refresh, so nothing here changes while a
        // menu is open.
        switch (UIManager.gameState)
        {
            case UIManager.GameState.run:
                // base ui update
			 if (UIManager.isShowWaveTip)
			 {
				ShowWaveTip();
				ShowUnits();
			 }
				ChangeUnitsNum();
				ShowPropButton();
				ShowHud();
				break;
			
			case UIManager.GameState.Pause:
			case UIManager.GameState.Shop:
			default:
			break;
		}
	}

	void StartGame()
	{
		UIManager.gameState=UIManager.GameState.run;
	}
	
	void OnDestroy()
	{
	}

	void ShowHud()
	{
	}

	void ShowUnits()
	{
	}

	/// <summary>
	/// Maps NPC ids to label slots: ids 1 to 5 give 0 to 4, and ids above 100 continue from 5, so
	/// 101 gives 5 and 102 gives 6. Ids 6 to 100 return -1, and ids of 0 or less give negative
	/// values too, for example 0 gives -1.
	/// </summary>
	public int NpcIdToUnitsLabelIdx(int npc_id)
	{
		if (npc_id<=5)
			return npc_id-1;
		else if (npc_id>100)
			return npc_id-1-100+5;
		
		return -1;
	}

	void ChangeUnitsNum()
	{
		foreach (DictionaryEntry de in NPCManager.leftNpcNum)
		{
			// Unboxing throws InvalidCastException unless every key in leftNpcNum is a boxed int.
			int key=(int)de.Key;
			string value=de.Value.ToString();
		}
	}

	void CloseUnits()
	{
		for (int i=0;i<unitWidget.Length;i++)
		{
			// Only the widget components are disabled; the objects stay active.
			unitWidget[i].enabled=false;
		}
	}

   /// <summary>
   /// 更新商店道具的数量
   /// </summary>
    public void ReinfoStageNum() {
        text_0.text = UserMsg.userStage.Fire.ToString();
        text_1.text=UserMsg.userStage.Medicine.ToString();
        text_2.text = UserMsg.userStage.Shield.ToString();
        text_3.text = UserMsg.userStage.Accelerate.ToString();
    }

    /// <summary>
    /// Maps buttons i0 to i3 to item ids 1 to 4 and ignores any other name. The local count is
    /// redrawn at once, without waiting for the server.
    /// </summary>
    public void OnBtnClicked(GameObject btn) {
        switch (btn.name) {
            case "i0":
                updataStage(1);
                ReinfoStageNum();
                break;
            case "i1":
                updataStage(2);
                ReinfoStageNum();
                break;
            case "i2":
                updataStage(3);
                ReinfoStageNum();
                break;
            case "i3":
                updataStage(4);
                ReinfoStageNum();
                break;
        }
    }

    /// <summary>
    /// 上传以及更改后道具仓库数量
    /// </summary>
    public  void updataStage(int id) {
        // Fire, shield and speed are refused when none are left or when the matching UIManager
        // flag shows the effect is already active; medicine needs only a count and heals 30. A
        // refusal returns early and skips the upload, but an id outside 1 to 4 still uploads the
        // unchanged counts.
        switch (id) {
            case 1:
                if (UserMsg.userStage.Fire <= 0 || UIManager.firePowerProp >= 1)
                    return;
                UserMsg.userStage.Fire = UserMsg.userStage.Fire - 1;
                PlayerManager.FirePowerProp();
                break;
            case 2:
                if (UserMsg.userStage.Medicine <= 0)
                    return;
                UserMsg.userStage.Medicine= UserMsg.userStage.Medicine - 1;
                PlayerManager.AddHP(30);
                break;
            case 3:
                if (UserMsg.userStage.Shield <= 0||UIManager.shieldProp >= 1)
                    return;
                UserMsg.userStage.Shield= UserMsg.userStage.Shield - 1;
                PlayerManager.Shield();
                break;
            case 4:
                if (UserMsg.userStage.Accelerate <= 0 || UIManager.speedProp >= 1)
                    return;
                UserMsg.userStage.Accelerate= UserMsg.userStage.Accelerate - 1;
                PlayerManager.UseSpeedProp();
                break;
         }

        // Sends the full four counts rather than the change, so the server copy matches the local
        // values after each use; the response is ignored.
        JsonData playData = new JsonData();
        playData["playId"] = UnityEngine.PlayerPrefs.GetString("uuid");
        playData["fire"]= UserMsg.userStage.Fire;
        playData["medicine"]= UserMsg.userStage.Medicine;
        playData["shield"]= UserMsg.userStage.Shield;
        playData["accelerate"]= UserMsg.userStage.Accelerate;
       

        HttpTool.Instance.Post(NetTool.Instance.propupdate, playData.ToJson(), callback = (JsonData JsCallBack) =>
        {
        });
    }


    /// <summary>
    /// Runs every frame while the state is run and undoes ClosePropButton by restoring scale 1. The
    /// label shows the count from UserData, or 0 when the player has no entry for that item.
    /// </summary>
    void ShowPropButton()
	{
		for (int i=0;i<propButton.Length;i++)
		{
			int prop_id=MoneyPropConfig.Instance.StringToPropId(propButton[i].name);
			
			UserProp user_prop=UserData.Instance.GetUserProp(prop_id);
						
			int prop_num=0;
			if (user_prop!=null)
				prop_num=user_prop.num;

			propButton[i].enabled=true;
			propButton[i].transform.localScale=new Vector3(1,1,1);
			
			propButton[i].transform.Find("Label").GetComponent<UILabel>().text=prop_num.ToString();
		}
	}
	
	void ClosePropButton()
	{
		for (int i=0;i<propButton.Length;i++)
		{
			propButton[i].enabled=false;
			// A zero scale hides the button while its object stays active.
			propButton[i].transform.localScale=new Vector3(0,0,0);
		}
	}
	
	void ShowWaveTip()
	{
	}
	
	void ButtonMessage(GameObject obj)
	{
		// Every button is ignored while the player object is inactive.
		if (!PlayerManager.playerTransform.gameObject.active)
			return;

		switch (obj.name)
		{
		case "Pause":
			// Each opened panel is placed at this scene's z minus 25, with its background at minus
			// 24.
			UIManager.UIManagerScript.ShowGamePause(transform.localPosition.z-25);
			UIManager.UIManagerScript.ShowBackGround(0, transform.localPosition.z-24);
			break;
		case "GoldShop":
			UIManager.UIManagerScript.ShowBackGround(1, transform.localPosition.z-24);
			UIManager.UIManagerScript.ShowGoldShop(transform.localPosition.z-25);
			break;
		case "MoneyShop":
			UIManager.UIManagerScript.ShowBackGround(1, transform.localPosition.z-24);
			UIManager.UIManagerScript.ShowMoneyShop(transform.localPosition.z-25);
			break;
		case "FixBox":
			break;
		case "FirePower":
			break;
		case "Shield":
			break;
		case "Speed":
			break;
		default:
			break;
		}
	}



    void Close()
    {
        // Returning to the level screen is allowed only while the game is running.
        if (UIManager.gameState == UIManager.GameState.run)
            StartCoroutine(ReturnGameLevel());
    }

    IEnumerator ReturnGameLevel()
    {
        async = Application.LoadLevelAsync(2);
        // Waits until level 2 has finished loading before tearing down this UI and showing the
        // level screen.
        yield return async;
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowBackGround(0, 0);
        UIManager.UIManagerScript.ShowGameLevel();
    }

}
