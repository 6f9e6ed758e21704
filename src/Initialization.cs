/*
 * Static state shared across scenes, plus a call to a natively linked UnityFinish function that
 * hands control back to the host app.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class Initialization
{
    //碰撞次数
    public static int colliderCount;
    //记录首页碰撞次数
    public static int HomeColliderCount;
    /// <summary>
    /// 返回app
    /// </summary>
    [DllImport("__Internal")]
    private static extern void UnityFinish();
    public static void SendMessageToIOS()
    {
        // The __Internal import resolves only where the native plugin is statically linked.
        UnityFinish();
    }
    /// <summary>
    /// 解决页面反复加载
    /// </summary>
    public static bool startUnity = true;
}
