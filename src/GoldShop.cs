/*
 * Upgrade shop that spends gold on leveled props. Row i shows prop id i+11, and Refresh fills each
 * row's level, next-level price, progress bar and title, plus the gold balance. Opened while the
 * game is running, the shop switches the state to Shop and freezes time; Close restores run.
 * Buttons 1 to 6 upgrade rows 0 to 5 and then refresh the display.
 */
using UnityEngine;

/// <summary>
/// type: scene
/// Name: GoldShop
/// Usage: Gold Shop
/// </summary>
public class GoldShop : MonoBehaviour 
{
	public UIPanel[] items;
	public UILabel[] price_labels;
	public UILabel[] level_labels;
	public UISprite[] levelbar_sprites;
	public UILabel gold_num_label;
	public UISprite[] icons;
	public UILabel[] title_labels;
	
	/// <summary>
	/// Holds run only when Start found the game running; otherwise it keeps the enum's default
	/// value.
	/// </summary>
	private UIManager.GameState preGameState;

	/// <summary>
	/// Row 0 gives prop 11 and row 5 gives prop 16.
	/// </summary>
	public int GoldShopIdxToPropId(int idx)
	{
		return idx+11;	
	}
	
	void Awake()
	{
		Debug.Log("GoldShop awake");
	}
	
	void Start () 
	{
		Debug.Log("GoldShop start");

		// Opened from any other state, the shop leaves gameState and timeScale untouched.
		if (UIManager.gameState==UIManager.GameState.run)
		{
			preGameState=UIManager.gameState;
			UIManager.gameState=UIManager.GameState.Shop;
			Time.timeScale=0;
		}
	
		Refresh();
	}
	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
	
	void OnDestroy()
	{
		// Close sets the state back to run before destroying the shop, so time resumes only when
		// the shop paused a running game.
		if (UIManager.gameState==UIManager.GameState.run)
			Time.timeScale=1;
	}
	
	public void Refresh()
	{
		for (int i=0;i<items.Length;i++)
		{
			int prop_id=GoldShopIdxToPropId(i);
			
			int curLevel=UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id);
			int maxLevel=((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level;
			level_labels[i].text=curLevel+"/"+maxLevel;
			
			int level=0;
			// The price shown is for the next level, clamped at the maximum: with a level of 3 out
			// of 5 it shows level 4's cost, and at 5 out of 5 it shows level 5's cost.
			if (curLevel+1>maxLevel)
				level=maxLevel;
			else level=curLevel+1;
			
			PropLevel prop=GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id,level);
			price_labels[i].text=prop.cost+"\n"+((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).unit;
			
			// Float division fills the bar in proportion, for example 3 out of 5 gives 0.6.
			levelbar_sprites[i].fillAmount=curLevel/(float)maxLevel;

			title_labels[i].text=((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).name.ToString();
		}
		gold_num_label.text=UserData.Instance.player_gold_num+"";
	}
	
	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Button1":
		case "Button2":
		case "Button3":
		case "Button4":
		case "Button5":
		case "Button6":
			// Dropping the six letters of "Button" leaves the digit 1 to 6; Upgrade subtracts 1,
			// so Button1 upgrades prop 11.
			int idx=int.Parse(obj.name.Substring(6));
			Upgrade(idx);
			Refresh();
			break;
		case "Close":
			Close();
			break;
		case "MoreGold":
			MoreGold();
			break;
		default:
			break;
		}
	}
	
	void MoreGold()
	{
		UIManager.UIManagerScript.ShowMoneyGoldShop("GoldShop",UIManager.gameState,transform.localPosition.z-5);
	}
	
	void Close()
	{
		Debug.Log("GoldShop close");
		if (preGameState==UIManager.GameState.run)
		{
			Debug.Log("preGameState == UIManager.GameState.run");

			UIManager.gameState=UIManager.GameState.run;
			UIManager.UIManagerScript.CloseBackGround();

			NGUITools.Destroy(gameObject);
		}
		else
		{
			Debug.Log("preGameState != UIManager.GameState.run");

			NGUITools.Destroy(gameObject);
		}
	}
	
	void Upgrade(int idx)
	{
		
		int prop_id=GoldShopIdxToPropId(idx-1);
		
		int maxLevel=((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level;
		
		int curLevel=UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id);
		// A prop at its maximum level is left unchanged, with no message.
		if (curLevel>=maxLevel)
			return;

		PropLevel prop=GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id,curLevel+1);
		
		// A balance equal to the cost is enough. On success the gold is deducted, the level is
		// raised and the attributes are recomputed, then everything is saved.
		if (UserData.Instance.player_gold_num>=prop.cost)
		{
			UserData.Instance.player_gold_num-=prop.cost;
			
			//update user attributes
			UserData.Instance.player_attribute.setAttributeByPropId(prop_id,curLevel+1,prop.ratio);
			UserData.Instance.player_attribute.RefreshAttributes();
			
			GameData.Instance.WriteUserData();
		}
		else
		{
			// Without enough gold, the popup shop opens five units in front of this panel.
			UIManager.UIManagerScript.ShowPopUpShop("MoneyGoldShop","GoldShop", UIManager.gameState, transform.localPosition.z-5);
		}
	}

}
