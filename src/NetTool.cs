/*
 * Builds every server endpoint URL once, when the singleton is first created. The server is read
 * from the GAME_SERVER environment variable. If it is unset or empty, the server falls back to
 * localhost port 8090. Each endpoint is the server string with a path name appended.
 */
using System;

/// <summary>
/// 服务器接口地址；服务器地址取设置 GAME_SERVER，默认本机。
/// </summary>
public class NetTool
{
    /// <summary>
    /// Created at type initialization, so the variable is read once and later changes to it are
    /// ignored.
    /// </summary>
    private static NetTool instance = new NetTool();
    public static NetTool Instance
    {
        get
        {
            return instance;
        }
    }

    public string server;
    public string userregist, fastRegisterUser, userlogin, isrename;
    public string getuserinfo, updateMoney, updateBaseInfo, updateNameBoleArmoSpeed;
    public string getkanpack, dokanpack, propselect, propupdate;
    public string busStateselectByPlayId, busStateupdateByPlayId, busStateupdateSynByPlayId;
    public string getClearanceByPlayID, updateByPlayID, rechange;

    public NetTool()
    {
        server = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (string.IsNullOrEmpty(server))
        {
            server = "http://localhost:8090/";
        }
        userregist = server + "userregist";
        fastRegisterUser = server + "fastRegisterUser";
        userlogin = server + "userlogin";
        isrename = server + "isrename";
        getuserinfo = server + "getuserinfo";
        updateMoney = server + "updateMoney";
        updateBaseInfo = server + "updateBaseInfo";
        updateNameBoleArmoSpeed = server + "updateNameBoleArmoSpeed";
        getkanpack = server + "getkanpack";
        dokanpack = server + "dokanpack";
        propselect = server + "propselect";
        propupdate = server + "propupdate";
        busStateselectByPlayId = server + "busStateselectByPlayId";
        busStateupdateByPlayId = server + "busStateupdateByPlayId";
        busStateupdateSynByPlayId = server + "busStateupdateSynByPlayId";
        getClearanceByPlayID = server + "getClearanceByPlayID";
        updateByPlayID = server + "updateByPlayID";
        rechange = server + "rechange";
    }
}
