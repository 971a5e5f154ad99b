using UnityEngine;
using ETModel;

/*接入SDK
*@Dec：android上传日志数据, 请求退出游戏
*/
namespace ETModel
{
public class SDKManager : Component
{
    #region android
#if UNITY_ANDROID
    public static void SendGameRecord(string str)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.anzhi.sdk.jniouter.JavaToUnity"))
        {
            jc.Call("SendGameRecord", str);
        };
    }

    public static void QuitUnity()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.anzhi.sdk.jniouter.JavaToUnity"))
        {
            jc.Call("QuitUnity");
        };
    }

    public static void GoReport()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.anzhi.sdk.jniouter.JavaToUnity"))
        {
            jc.Call("GoReport");
        };
    }
#endif
    public static void OnCallBack(string param)
    {

    }
#endregion

#region ios
#if UNITY_IOS
    public static void SendGameRecord(string str)
    {
    }

    public static void QuitUnity()
    {
    }

    public static void GoReport()
    {
    }
#endif
#endregion
}
}
