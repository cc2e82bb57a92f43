/*
 * Menu command that installs one package from a git URL through the Package Manager. It first
 * deletes the Assets/MQTT samples folder, then issues an add request and blocks the editor thread,
 * logging the status every 500 ms until the request completes. A failed request is logged as an
 * error; on success nothing more happens here.
 */
using UnityEditor.Networking;
using UnityEditor.PackageManager.Requests;
using UnityEditor.PackageManager;
using UnityEditor;

using UnityEngine;
using UnityEngine.Networking;
using System.Threading;

public class MQTTSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/MQTT")]
    public static void MQTTInit()
    {
        Debug.Log("MQTTInit");
        PlayerSet();
     
    }

    private static void PlayerSet()
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/MQTT");

        }
        catch
        {
        }

        AddAndRemoveRequest request = Client.AddAndRemove(new string[] { "https://git.packages.example:8843/BelteLixGlass/GHZMQTTXR.git" });

        while (!request.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + request.Status);
            Thread.Sleep(500);


        }
        if (request.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + request.Error.message);
        }


       

    }

    




}
