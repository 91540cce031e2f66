/*
 * A singleton that, when constructed, takes the current Android activity from UnityPlayer and
 * keeps it in jo.
 */
using UnityEngine;

/// <summary>
/// 安卓SDK：jo 是游戏的 Activity（广告、渠道登录、退出）。
/// </summary>
public class SdkTool
{
    private static SdkTool instance = new SdkTool();
    public static SdkTool Instance
    {
        get
        {
            return instance;
        }
    }

    public AndroidJavaObject jo;

    public SdkTool()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
}
