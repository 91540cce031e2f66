// Stand-in for Unity's Android bridge, and beside it the game's activity (the ad and sign-in SDK): an ad shown is
// counted as watched and a sign-in succeeds, each answered as the SDK does, by UnitySendMessage on the next frame.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject.Call " + methodName); }
        public virtual T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public override T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new SdkActivity();
            return default(T);
        }
    }

    /// <summary>The game's activity: the SDK's calls, answered to the object named SdkCallBack.</summary>
    public class SdkActivity : AndroidJavaObject
    {
        /// <summary>Ads watched to the end since the start.</summary>
        public static int adsWatched;

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "ad_load":
                    break;
                case "ad_show":
                    adsWatched++;
                    Engine.Later(() => UnitySendMessage("SdkCallBack", "AdCallBack", "1"));
                    break;
                case "do_login":
                    Engine.Later(() => UnitySendMessage("SdkCallBack", "LoginCallBack", "1"));
                    break;
                case "do_exit":
                    Application.Quit();
                    break;
                default:
                    base.Call(methodName, args);
                    break;
            }
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var go = GameObject.Find(objectName);
            if (go == null) Debug.LogError("UnitySendMessage: no object " + objectName);
            else go.SendMessage(methodName, message);
        }
    }
}
