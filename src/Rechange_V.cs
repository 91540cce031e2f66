/*
 * Recharge panel with six buttons, one for each fixed amount. Each click posts the stored user id,
 * play id and amount to the rechange endpoint. On code 200 it shows the server message, adds the
 * same amount to the locally held Gold and refreshes the main view's user info. On any other code
 * it only shows the message. Gold is kept as a string, so each success parses it, adds the amount
 * and writes it back as text.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Rechange_V : MonoBehaviour {
    /// <summary>
    /// In order, the buttons charge 60, 300, 680, 1280, 3280 and 6480.
    /// </summary>
    public Button bt_s1, bt_s2, bt_s3, bt_s4, bt_s5, bt_s6;
    /// <summary>
    /// Each request stores its response handler here, so the field always holds the most recent
    /// one.
    /// </summary>
    private Action<LitJson.JsonData> callback = null;
    // Start is called before the first frame update
    void Start()
    {
        // Logs the recharge config entry stored under key 1.
        print(RechangeCofig.Instance.Rechange_config_list[1]);

        // Back only destroys this panel and does not refresh other views.
        transform.Find("back").GetComponent<Button>().onClick.AddListener(()=> {
            NGUITools.Destroy(this.gameObject);
        });

        bt_s1.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 60;
            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                // The code field is parsed as an int, and only 200 counts as success.
                if (int.Parse(json["code"].ToString())==200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    // The amount added is the one sent, not a value from the response: Gold "100"
                    // becomes "160". int.Parse throws if Gold is not numeric.
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 60).ToString();
                    // Refreshes the main view so the new gold total is shown at once.
                    Main_v.Instance.ReUsrerInfo();

                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
                });

        });
        // Same flow as bt_s1 with 300.
        bt_s2.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 300;

            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                if (int.Parse(json["code"].ToString())==200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 300).ToString();
                    Main_v.Instance.ReUsrerInfo();
                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
            });
        });
        // Same flow with 680.
        bt_s3.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 680;
            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                if (int.Parse(json["code"].ToString()) == 200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 680).ToString();
                    Main_v.Instance.ReUsrerInfo();
                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
            });

        });
        // Same flow with 1280.
        bt_s4.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 1280;
            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                if (int.Parse(json["code"].ToString()) == 200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 1280).ToString();
                    Main_v.Instance.ReUsrerInfo();
                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
            });
        });
        // Same flow with 3280.
        bt_s5.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 3280;
            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                if (int.Parse(json["code"].ToString()) == 200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 3280).ToString();
                    Main_v.Instance.ReUsrerInfo();
                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
            });
        });
        // Same flow with 6480.
        bt_s6.onClick.AddListener(() =>
        {
            JsonData jd = new JsonData();
            jd["userId"] = PlayerPrefs.GetString("userid");
            jd["palyId"] = PlayerPrefs.GetString("uuid");
            jd["money"] = 6480;
            HttpTool.Instance.Post(NetTool.Instance.rechange, jd.ToJson(), callback = (json) =>
            {
                if (int.Parse(json["code"].ToString()) == 200)
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                    UserMsg.users.Gold = (int.Parse(UserMsg.users.Gold) + 6480).ToString();
                    Main_v.Instance.ReUsrerInfo();
                }
                else
                {
                    UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                }
            });
        });
    }
}
