/*
 * Loads the player's profile and bag from the server into static objects, keyed by the uuid saved
 * in PlayerPrefs. Init and bagInit each post that id as a JSON body. Init copies single fields of
 * the response's data node into users, while bagInit stores the whole data node in userbag. Each
 * assigns its lambda to the shared callback field before passing it on, so that field holds
 * whichever request was started last.
 */
using System;
using UnityEngine;
using DG.Tweening;
using LitJson;
public class UserMsg 
{
    public static UserMsg _instance = new UserMsg();
    public static UserMsg Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// These static objects are shared by every UserMsg, so other code can read them without going
    /// through Instance.
    /// </summary>
    public static userInfoData users = new userInfoData();
    public static userBagData userbag = new userBagData();
    public static userBagStage userStage = new userBagStage();

    public static userTurrentLv userTurrent = new userTurrentLv();

   

    public Action<JsonData> callback;

   
    public void Init()
    {

        JsonData Headdata = new JsonData();
        Headdata["id"] = PlayerPrefs.GetString("uuid");

        HttpTool.Instance.Post(NetTool.Instance.getuserinfo, Headdata.ToJson(), callback = (JsonData JsCallBack) =>
         {
             // string.Concat turns a missing or null field into an empty string and keeps numbers
             // as text.
             UserMsg.users.Money = string.Concat(JsCallBack["data"]["money"]);
             UserMsg.users.Gold = string.Concat(JsCallBack["data"]["gold"]);


             UserMsg.users.Zhanjian_name = string.Concat(JsCallBack["data"]["titleName"]);

             UserMsg.users.Bole = string.Concat(JsCallBack["data"]["bole"]);
             UserMsg.users.Armor = string.Concat(JsCallBack["data"]["armor"]);
             UserMsg.users.Speed = string.Concat(JsCallBack["data"]["speed"]);
             UserMsg.users.Hert = string.Concat(JsCallBack["data"]["hert"]);
             UserMsg.users.Speed_art = string.Concat(JsCallBack["data"]["speedArt"]);


         });

    }


    /// <summary>
    /// 背包数据进行初始化
    /// </summary>
    public void bagInit()
    {
        JsonData Headdata = new JsonData();
        Headdata["id"] = PlayerPrefs.GetString("uuid");

        HttpTool.Instance.Post(NetTool.Instance.getkanpack, Headdata.ToJson(), callback = (JsonData js) =>
         {
             // Unlike Init, the whole data node is kept as one value instead of being split into
             // fields.
             UserMsg.userbag.Baginfo = string.Concat(js["data"]);


         });
    }




}
