/*
 * Adds a menu entry that deletes Assets/LiveKitRTC and then adds three git packages in one Package
 * Manager request, logging the status every 500 ms until it finishes.
 */
using System.Threading;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;
using UnityEditor;
using UnityEngine;

public class LiveKitSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/LiveKitRTC")]
    public static void LiveKitRTCInit()
    {
        Debug.Log("LiveKitRTCInit");
        PlayerSet();
    }


    private static void PlayerSet()
    {
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/LiveKitRTC");
        }
        catch
        {

        }

        // All three packages go in one request and share one status and one error message.
        AddAndRemoveRequest r = Client.AddAndRemove(new string[] { "https://git.vendor.example:8843/BelteLixGlass/UniTaskXR.git" , "https://git.vendor.example:8843/BelteLixGlass/WebRtcXR.git" , "https://git.vendor.example:8843/BelteLixGlass/LiveKitXR.git" });
        while (!r.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + r.Status.ToString());
            Thread.Sleep(500);
        }
        if (r.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + r.Error.message);
        }
    }


}
