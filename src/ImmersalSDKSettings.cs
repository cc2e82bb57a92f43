/*
 * Each menu entry deletes Assets/Immersal and then asks the Package Manager to add a single git
 * package whose revision is chosen by a device string, polling the request every 500 ms until it
 * ends; no player settings are changed.
 */
using System.Threading;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;
using UnityEditor;
using UnityEngine;

public class ImmersalSDKSettings
{
    [MenuItem("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_DreamGlass")]
    public static void ImmersalSDKDreamGlassInit()
    {
        Debug.Log("ImmersalSDKInit");
        PlayerSet("DreamGlass");
    }

    [MenuItem("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_Rhinox")]
    public static void ImmersalSDKRhinoxInit()
    {
        Debug.Log("ImmersalSDKInit");
        // The string passed here is RhionX, so this entry asks for revision ImmersalSDK_RhionX.
        PlayerSet("RhionX");
    }


    [MenuItem("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_Phone")]
    public static void ImmersalSDKPhoneInit()
    {
        Debug.Log("ImmersalSDKInit");
        PlayerSet("Phone");
    }

    [MenuItem("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_Nreal")]
    public static void ImmersalSDKNrealInit()
    {
        Debug.Log("ImmersalSDKInit");
        PlayerSet("Nreal");
    }

    [MenuItem("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_A01")]
    public static void ImmersalSDKA01Init()
    {
        Debug.Log("ImmersalSDKInit");
        PlayerSet("A01");
    }

    private static void PlayerSet(string type)
    {
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/Immersal");
        }
        catch
        {

        }

        // The device string only forms the revision suffix: Phone gives ImmersalSDK_Phone. On
        // failure the error message is logged; success logs nothing extra.
        AddAndRemoveRequest r = Client.AddAndRemove(new string[] { "https://git.vendor.example:8843/BelteLixGlass/ImmersalSDK.git#ImmersalSDK_" + type });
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
