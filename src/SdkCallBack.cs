/*
 * Receives SDK messages on the root object named SdkCallBack. A login message logs in with the
 * text typed on the live login screen. A finished video rewards either the merge level or whatever
 * adType names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SDK回调：挂在名为 SdkCallBack 的物体上，SDK 用 UnitySendMessage 通知登录和视频结果。
/// </summary>
public class SdkCallBack : MonoBehaviour
{
    public static SdkCallBack Instance { get; private set; }
    public AdType adType;
    /// <summary>
    /// The level rewarded for the freebuy ad.
    /// </summary>
    public int freebuylevel;
    /// <summary>
    /// Set by a bag merge; nonzero means the next ad reward goes to that level.
    /// </summary>
    public int level;
    public GameObject IGameover;
    public GameObject buyturretItem;
    public GameObject BItem;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 渠道登录成功，用输入的账号密码登录
    /// </summary>
    public void LoginCallBack(string msg)
    {
        Transform login = Login_v.Instance.transform;
        Login_v.Instance.login(login.Find("uid/InputField").GetComponent<InputField>().text, login.Find("pwd/InputField").GetComponent<InputField>().text);
    }

    /// <summary>
    /// 视频看完，按用途发奖励
    /// </summary>
    public void AdCallBack(string msg)
    {
        if (level > 0)
        {
            // After a merge reward, level resets to 0, so later ads fall through to adType.
            GameAdvertMsg.Instance.DoVideoGetPt(level);
            level = 0;
            return;
        }
        switch (adType)
        {
            case AdType.freebuy:
                GameAdvertMsg.Instance.DoVideoGetPts(freebuylevel);
                break;
            case AdType.buyturret:
                GameAdvertMsg.Instance.GetPtVideo(buyturretItem);
                break;
            case AdType.buyitem:
                GameAdvertMsg.Instance.GetStageVideo(BItem);
                break;
            case AdType.getdouble:
                // The doubled reward is shown on the game-over panel stored in IGameover, which
                // must be set first.
                GameAdvertMsg.Instance.GetDoubleAward(result =>
                {
                    GmaeOver_V gameover = IGameover.GetComponent<GmaeOver_V>();
                    gameover.Init(result);
                    gameover.showaward();
                });
                break;
        }
    }
}
