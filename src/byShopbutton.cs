/*
 * Turret purchase button. If the button's sprite is "kanshipin", the click is handed to
 * SdkCallBack as a buyturret request and "ad_show" is called. Otherwise the purchase checks the
 * config limit, then a free slot, then money. It deducts the price, refreshes the user info and
 * posts the new money and bag. The cout and isCanBy counters limit the fill to one slot and are
 * reset on every path after the loop.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Linq;

public class byShopbutton : MonoBehaviour
{
    Button button;
    System.Action<JsonData> callback;
    private int isCanBy = 0;
    private int cout = 0;

    // Use this for initialization
    void Start()
    {

        button = transform.Find("by").GetComponent<Button>();

        EventTriggerListener.Get(button.gameObject).onClick = OnButtonClick;
    }

    void OnButtonClick(GameObject go)
    {

        // A button without a sprite would throw here.
        if (go.GetComponent<Image>().sprite.name.Equals("kanshipin"))
        {
            SdkCallBack.Instance.buyturretItem = go;

            SdkCallBack.Instance.adType = AdType.buyturret;
            //sdk回调
            SdkTool.Instance.jo.Call("ad_show");
            return;
        }

        // The parent's name is the ArtShopConfig_list index and the level stored in the slot.
        int key = int.Parse(go.transform.parent.name);
        ArtShop config = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[key];
        string[] str = UserMsg.userbag.Baginfo.Split(',');
        int maxTurrentNum = str.Max(x => int.Parse(x));
        // The bag's best level must be at least Limit.
        if (maxTurrentNum < config.Limit)
        {
            UIManager.UIManagerScript.showgameMsg("未达到购买条件");
            return;
        }

        for (int i = 0; i < str.Length; i++)
        {
            // Only the first "0" becomes key: bag "2,0,0" with key 3 becomes "2,3,0".
            if (cout == 0 && int.Parse(str[i])==0)
            {
                str[i] = key.ToString();
                cout++;
                isCanBy++;
            }
        }

        if (isCanBy == 0)
        {
            UIManager.UIManagerScript.showgameMsg("背包已满");
            return;
        }
        ArtShop art = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[key];
        // The money check comes after the slot search, so the filled slot exists only in the local
        // array and is dropped on this path.
        if (int.Parse(UserMsg.users.Money) < art.need_money)
        {
            //飘窗（金币不足）、
            UIManager.UIManagerScript.showgameMsg("金币不足");
            Main_v.Instance.getTurrentLv();
            cout = 0;
            isCanBy = 0;
            return;
        }
        //扣除金币
        UserMsg.users.Money = (int.Parse(UserMsg.users.Money) - config.need_money).ToString();
        string tur = string.Join(",", str);
        Main_v.Instance.ReUsrerInfo();
        updataMoney();


        JsonData syspack = new JsonData();
        syspack["id"] = PlayerPrefs.GetString("uuid");
        syspack["bagInfo"] = tur;
        // The local bag changes before the server replies, and the reply then refreshes Main_v.
        UserMsg.userbag.Baginfo = tur;
        HttpTool.Instance.Post(NetTool.Instance.dokanpack, syspack.ToJson(), callback = delegate (JsonData json)
        {
            Main_v.Instance.dorekanpack(json["data"].ToString().Split(','));

        }); cout = 0; isCanBy = 0;
    }
    public void updataMoney()
    {
        JsonData money = new JsonData();
        money["id"] = PlayerPrefs.GetString("uuid");
        // A null Money is sent as an empty string.
        money["money"] = UserMsg.users.Money ?? "";
        HttpTool.Instance.Post(NetTool.Instance.updateMoney, money.ToJson(), callback = delegate (JsonData JsCallBack)
        {
        });
    }

    public int MoneyShopIdxToItemId(int idx)
    {
        return idx + 1;
    }

}
