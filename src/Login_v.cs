/*
 * Drives the login panel. Start wires the agreement links, support message, login and register
 * buttons. If no uuid is saved it opens registration, and otherwise it prefills the saved
 * credentials. The login button checks the agreement toggle and then calls the SDK's "do_login".
 * login posts credentials and hands the reply to Loginsuccess, which saves the account ids,
 * initialises user data and switches to the menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Login_v : MonoBehaviour {
    public static Login_v Instance { get; private set; }
    private InputField uid_input;
    private InputField pwd_input;
    Action<LitJson.JsonData> callback;
    public GameObject lastLoginTime;
    private Toggle toggle;
    public bool isrename;
    public bool loginsuccess;
    private void Awake() {
        // The last Login_v to wake becomes the static instance that other code uses to reach this
        // panel.
        Instance = this;
    }
    public void Start() {
        toggle = transform.Find("Toggle").GetComponent<Toggle>();
        Button yonghu = transform.Find("Toggle/yonghu").GetComponent<Button>();
        yonghu.onClick.AddListener(() => {
            Application.OpenURL("https://game-portal.example/yonghu.html");

        });
        Button yinsi = transform.Find("Toggle/yinsi").GetComponent<Button>();
        yinsi.onClick.AddListener(() => {
            Application.OpenURL("https://game-portal.example/yinsi.html");
        });

        Button admin = transform.Find("admin").GetComponent<Button>();
        admin.onClick.AddListener(() => {
            UIManager.UIManagerScript.showgameMsg("客服QQ：123456789");
        });
        // The ad is loaded as soon as the login panel starts.
        SdkTool.Instance.jo.Call("ad_load");
        // A missing uuid means no account has logged in yet, so the registration panel opens on
        // top.
        if(PlayerPrefs.GetString("uuid").Equals("")) {
            UIManager.UIManagerScript.showgameRegist();
        }
        uid_input = transform.Find("uid/InputField").GetComponent<InputField>();
        pwd_input = transform.Find("pwd/InputField").GetComponent<InputField>();
        Button loginbt = transform.Find("loginbt").GetComponent<Button>();
        loginbt.onClick.AddListener(() => {
            loginchenel();
        });
        Button regist = transform.Find("regist").GetComponent<Button>();
        regist.onClick.AddListener(() => {
            this.regist();
        });
        if(!PlayerPrefs.GetString("uuid").Equals("")) {
            uid_input.text = PlayerPrefs.GetString("uid");
            pwd_input.text = PlayerPrefs.GetString("pwd");
        }
    }
    public void Reinfo() {
        uid_input.text = PlayerPrefs.GetString("uid");
        pwd_input.text = PlayerPrefs.GetString("pwd");
        // The password is removed from storage after being copied into the field, so only the
        // input keeps it.
        PlayerPrefs.DeleteKey("pwd");
    }
    public void login(string uid,string pwd) {
        // The rename flag request is sent before the empty-field check, so it goes out even when
        // login returns early; configValue 1 sets isrename.
        HttpTool.Instance.Get(NetTool.Instance.isrename, callback = delegate (LitJson.JsonData js) {
            if (int.Parse(js["configValue"] + "") == 1) {
                isrename = true;
            } else {
                isrename = false;
            }
           
        });
        if (uid.Length < 1 || pwd.Length < 1) {
            UIManager.UIManagerScript.showgameMsg("账号或者密码不能为空");
            return;
        }
        LitJson.JsonData userinfo = new LitJson.JsonData() {
            ["userName"] = uid,
            ["password"] = pwd
        };
        HttpTool.Instance.Post(NetTool.Instance.userlogin, userinfo.ToJson(), callback = delegate (LitJson.JsonData jscallback) {
            Loginsuccess(jscallback, uid,pwd);
        });
    }
    private void loginchenel() {
        // Login is blocked until the terms toggle is on, and the login itself goes through the SDK
        // rather than calling login directly.
        if (!toggle.isOn) {
            UIManager.UIManagerScript.showgameMsg("请先同意服务条款和隐私协议");
            return;
        }
        SdkTool.Instance.jo.Call("do_login");
    }
    public void Loginsuccess(LitJson.JsonData jscallback, string uid, string pwd) {
        // The flag is set for any server reply, including a failed login.
        loginsuccess = true;
        // Code 200 means success. The uid, user id and the data's palyId value are stored, and the
        // uuid is what the reward and progress requests send later.
        if (int.Parse(jscallback["code"] + "") == 200) {//如果用户名密码正确
            PlayerPrefs.SetString("uid", uid);
            PlayerPrefs.DeleteKey("pwd");
            PlayerPrefs.SetString("userid", jscallback["data"]["id"] + "");
            PlayerPrefs.SetString("uuid", jscallback["data"]["palyId"] + "");
            // User data and bag are initialised after the uuid is saved, before this panel is
            // destroyed and the menu is shown.
            UserMsg.Instance.Init();
            UserMsg.Instance.bagInit();
            NGUITools.Destroy(gameObject);
            UIManager.UIManagerScript.ShowGameMenu();
            Instantiate(lastLoginTime);

        } else {
            UIManager.UIManagerScript.showgameMsg(jscallback["msg"] + "");//提示失败原因
        }
    }
    private void regist() {

        // The registration panel gets a reference to this panel so it can reach the login fields.
        UIManager.UIManagerScript.showgameRegist().GetComponent<Regist_v>().loginPanel = this;
    }
    /// <summary>
    /// This refills both fields from the stored uid and pwd, without deleting pwd the way Reinfo
    /// does.
    /// </summary>
    public void SetUidAndPwd() { //注册成功后设置
        uid_input.text = PlayerPrefs.GetString("uid");
        pwd_input.text = PlayerPrefs.GetString("pwd");
    }


}
