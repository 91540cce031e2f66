/*
 * Account registration panel. Start sends two GET requests: one decides whether the real-name
 * block is shown, and one fills the account and password fields with generated values. The
 * register button checks field lengths and the terms toggle, then posts to userregist with either
 * the full or the short field set. On code 200 it saves the account, password and returned play id
 * in PlayerPrefs, refreshes the login panel and destroys itself. isrename stays false until the
 * first reply arrives, so a click before then takes the short path.
 */
using LitJson;
using System;
using static UIManager;
using UnityEngine;
using UnityEngine.UI;

public class Regist_v : MonoBehaviour
{
    /// <summary>
    /// Each request stores its handler here, so only the latest one is kept in the field.
    /// </summary>
    private Action<LitJson.JsonData> callback = null;

    string uid;
    string pwd;
    string idcard;
    string username;
    string number;
    bool isrename;
    public Login_v loginPanel;
    public Toggle Toggle;
    // Start is called before the first frame update
    void Start()
    {
        // These two fields are captured by the fast-register callback at the end of Start.
        InputField quid = transform.Find("uid/InputField").GetComponent<InputField>();//账号
        InputField qpwd = transform.Find("pwd/InputField").GetComponent<InputField>();//密码

        Toggle = transform.Find("Toggle").GetComponent<Toggle>();
        // The toggle's label is a button that opens the terms page.
        transform.Find("Toggle/Label").GetComponent<Button>().onClick.AddListener(()=> {
            UIManagerScript.ShowGameClause();
        });


        //判断是否是审核模式
        HttpTool.Instance.Get(NetTool.Instance.isrename, callback = (js => {

            // A configValue of 1 switches on real-name mode and shows the rename fields; any other
            // value hides them.
            if (int.Parse(js["configValue"].ToString())==1)
            {
                isrename = true;
                transform.Find("rename").gameObject.SetActive(true);
            }
            else
            {
                isrename = false;
                transform.Find("rename").gameObject.SetActive(false);
            }


        }));




        transform.Find("back").GetComponent<Button>().onClick.AddListener(() =>
        {
            NGUITools.Destroy(gameObject);
        });

        transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The fields are read again at click time, so edits made after the prefill are the
            // ones sent.
            uid = transform.Find("uid/InputField").GetComponent<InputField>().text;
            pwd = transform.Find("pwd/InputField").GetComponent<InputField>().text;
            if (isrename)//填写空格*************************
            {
                idcard = transform.Find("rename/No/InputField").GetComponent<InputField>().text;
                username = transform.Find("rename/name/InputField").GetComponent<InputField>().text;
                number = transform.Find("rename/number/InputField").GetComponent<InputField>().text;
                // The account and password need at least 5 characters, the id card and name at
                // least 1, and the phone at least 11. A 10-digit phone fails with the generic
                // error.
                if (uid.Length >= 5 && pwd.Length >= 5 && idcard.Length >= 1 && username.Length >= 1 && number.Length >= 11)
                {
                    // The terms toggle is checked only after the lengths pass, so bad input
                    // reports the fill error first.
                    if (!Toggle.isOn)
                    {
                        UIManagerScript.showgameMsg("请先同意服务条款和隐私协议");
                        return;
                    }
                    else
                    {
                        JsonData jd = new JsonData();
                        jd["userName"] = uid;
                        jd["password"] = pwd;
                        jd["idCard"] = idcard;
                        jd["name"] = username;
                        // sex is always sent as 1, in both paths.
                        jd["sex"] = 1;
                        jd["phone"] = number;
                        string js = jd.ToJson();
                        HttpTool.Instance.Post(NetTool.Instance.userregist, js, callback = (json) =>
                        {
                            if (int.Parse(json["code"].ToString()) == 200)
                            {
                                // The saved uuid comes from data.palyId. Other panels read it back
                                // as "uuid" when they build their requests.
                                PlayerPrefs.SetString("uid", uid);
                                PlayerPrefs.SetString("pwd", pwd);
                                PlayerPrefs.SetString("uuid", json["data"]["palyId"].ToString());
                                // Tells the login panel to reload what it shows.
                                Login_v.Instance.Reinfo();
                                UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                                Destroy(gameObject);
                            }
                            else
                            {
                                UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                            }
                        });
                    }
                }
                else
                {
                    UIManagerScript.showgameMsg("填写有误，请重新检查");
                }

            }
            else//填写空格***********
            {
                // Without real-name mode, only the 5-character minimums on account and password
                // apply.
                if (uid.Length >= 5 && pwd.Length >= 5)
                {
                    if (!Toggle.isOn)
                    {
                        UIManagerScript.showgameMsg("请先同意服务条款和隐私协议");
                        return;
                    }
                    JsonData jd = new JsonData();
                    jd["userName"] = uid;
                    jd["password"] = pwd;
                    jd["sex"] = 1;
                    string js = jd.ToJson();
                    HttpTool.Instance.Post(NetTool.Instance.userregist, js, callback = (json) =>
                    {
                        if (int.Parse(json["code"].ToString()) == 200)
                        {
                            PlayerPrefs.SetString("uid", uid);
                            PlayerPrefs.SetString("pwd", pwd);
                            PlayerPrefs.SetString("uuid", json["data"]["palyId"].ToString());
                            Login_v.Instance.Reinfo();
                            UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                            Destroy(gameObject);
                        }
                        else
                        {
                            UIManager.UIManagerScript.showgameMsg(json["msg"].ToString());
                        }
                    });
                }
                else
                {
                    UIManagerScript.showgameMsg("填写有误，请重新检查");
                }

            }
        });

        // Fills the account and password fields with the values the server returns. If the reply
        // arrives late, it overwrites anything the user has already typed.
        HttpTool.Instance.Get(NetTool.Instance.fastRegisterUser, callback = ((jsonData) =>
        {
            quid.text = jsonData["data"]["userName"].ToString();
            qpwd.text = jsonData["data"]["password"].ToString();



        }));

    }


}
