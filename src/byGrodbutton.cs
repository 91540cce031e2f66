/*
 * When the child "by" is clicked, records the ad type buyitem and the clicked object on
 * SdkCallBack, then calls "ad_show" on SdkTool.Instance.jo. updataStage adds one unit of item 1 to
 * 4 to the local counts and posts all four counts to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class byGrodbutton : MonoBehaviour
{
    Button button;
    System.Action<JsonData> callback;

    // Use this for initialization
    void Start()
    {
        button = transform.Find("by").GetComponent<Button>();

        EventTriggerListener.Get(button.gameObject).onClick = OnButtonClick;
    }


    void OnButtonClick(GameObject go)
    {
        // The listener is attached only to the button, but the check keeps other objects from
        // starting the ad.
        if (go == button.gameObject)
        {
            SdkCallBack.Instance.adType = AdType.buyitem;
            SdkCallBack.Instance.BItem = go;

            //sdk回调

            SdkTool.Instance.jo.Call("ad_show");
        }
    }

    public int MoneyShopIdxToItemId(int idx)
    {
        return idx + 1;
    }

    /// <summary>
    /// Same mapping as GameAdvertMsg.updataStage: ids 1 to 4 are fire, medicine, shield and
    /// accelerate.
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
}
