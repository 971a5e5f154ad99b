/*
 * Holds an Android callback entry, OnCallBack, whose body is empty.
 */
using UnityEngine;
using ETModel;

/*接入SDK
*@Dec：android上传日志数据, 请求退出游戏
*/
namespace ETModel
{
public partial class SDKManager
{
    #region android
    public static void OnCallBack(string param)
    {

    }
#endregion

}
}
