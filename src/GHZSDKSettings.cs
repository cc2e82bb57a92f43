/*
 * Each menu entry writes the same Android player and editor settings as its counterpart in
 * BELTELIXGlassSDKSettings, then runs PlayerSet with the device name. PlayerSet sets loadSDKType
 * and isNewSDK, deletes Assets/GHZSDK, removes two packages in turn and adds four, waiting on each
 * request before issuing the next. BELTELIXGlassSDKSettings writes the same two fields, so they
 * hold whichever menu ran last.
 */
using UnityEditor;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;

using UnityEngine;
using System.IO;

/// <summary>
/// Menu entries like BELTELIXGlassSDK, but fetching the GHZSDKXR repository and running the package
/// swap straight away.
/// </summary>
public class GHZSDKSettings
{
    /// <summary>
    /// Device name from the last SDK menu choice made in either class; here it also supplies the
    /// revision suffix of the package reference.
    /// </summary>
    public static string loadSDKType;
    /// <summary>
    /// True when this class made the last choice, false when BELTELIXGlassSDKSettings did.
    /// </summary>
    public static bool isNewSDK;


    /// <summary>
    /// Each entry applies settings first and swaps packages second, so the player settings are
    /// already written even if a package request fails.
    /// </summary>
    [MenuItem("BELTELIX/GHZSDK/SDK_DreamGlass")]
    public static void DreamGlassInit()
    {
        Debug.Log("DreamGlassInit");
        DreamGlassSet();
        PlayerSet("DreamGlass");
    }

    [MenuItem("BELTELIX/GHZSDK/SDK_Phone")]
    public static void PhoneInit()
    {
        Debug.Log("Phone");
        PhoneSet();
        PlayerSet("Phone");
    }

    [MenuItem("BELTELIX/GHZSDK/SDK_Rhinox")]
    public static void RhinoxInit()
    {
        Debug.Log("RhinoxInit");
        RhinoxSet();
        PlayerSet("Rhinox");
    }

    [MenuItem("BELTELIX/GHZSDK/SDK_Nreal")]
    public static void NrealInit()
    {
        Debug.Log("NrealInit");
        NrealSet();
        PlayerSet("Nreal");
    }

    [MenuItem("BELTELIX/GHZSDK/SDK_A01")]
    public static void A01Init()
    {
        Debug.Log("A01Init");
        A01Set();
        PlayerSet("A01");
    }

    /// <summary>
    /// Same per-device settings as BELTELIXGlassSDKSettings. Both copies must change together, or
    /// the two menus will give different builds.
    /// </summary>
    static void DreamGlassSet()
    {
        // API level 26 matches A01; the other three profiles use 28.
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel26;
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, true);
        // Automatic graphics API choice must be off for the OpenGL ES 3-only list on the next line
        // to take effect.
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });
        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        // Assigning one flag replaces any earlier set, so this profile builds 32-bit ARMv7 code
        // only, while the other four build ARM64 only.
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARMv7;
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.Portrait;
        // Text serialization is a project-wide editor setting, so it changes for every platform,
        // not just Android.
        EditorSettings.serializationMode = SerializationMode.ForceText;

        // The batching setter is non-public and found by name; if GetMethod finds no match it
        // returns null and Invoke throws, so the quality level below is never applied.
        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        // Three arguments in parameter order: target, then 1 for both integer parameters.
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        // Index 2 is a position in the project's quality list, so its meaning depends on that
        // list.
        QualitySettings.SetQualityLevel(2);
    }

    /// <summary>
    /// Phone: API 28, ARM64, landscape-left, multithreaded rendering on.
    /// </summary>
    static void PhoneSet()
    {
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel28;
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, true);
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.LandscapeLeft;
        EditorSettings.serializationMode = SerializationMode.ForceText;

        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARM64;

        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        QualitySettings.SetQualityLevel(2);
    }


    /// <summary>
    /// Rhinox writes the same values as NrealSet in a different order; keeping the two equal takes
    /// edits in both.
    /// </summary>
    static void RhinoxSet()
    {
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel28;
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, true);
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.Portrait;

        EditorSettings.serializationMode = SerializationMode.ForceText;

        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARM64;

        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        QualitySettings.SetQualityLevel(2);
    }

    static void NrealSet()
    {
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel28;
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, true);
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });

        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARM64;
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.Portrait;
        EditorSettings.serializationMode = SerializationMode.ForceText;

        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        QualitySettings.SetQualityLevel(2);
    }

    /// <summary>
    /// A01: API 26, ARM64, landscape-left, and the only profile with multithreaded rendering off.
    /// </summary>
    static void A01Set()
    {
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel26;
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, false);
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });
        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARM64;
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.LandscapeLeft;
        EditorSettings.serializationMode = SerializationMode.ForceText;

        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        QualitySettings.SetQualityLevel(2);
    }

    System.Collections.IEnumerator MyCoroutine()
    {
        Debug.Log("Coroutine started");

        yield return new WaitForSeconds(2.0f); // 等待两秒钟

        Debug.Log("Coroutine finished");
    }

    /// <summary>
    /// The steps run in order on the calling thread: delete the folder, remove jh.xr.engine,
    /// recreate the folder, remove com.ximmerse.xr, then add four packages; each request is awaited
    /// before the next is made.
    /// </summary>
    private static void PlayerSet(string type)
    {
        // isNewSDK true marks this class as the source of the choice; loadSDKType is assigned here
        // before it is read into the package reference below.
        isNewSDK = true;
        loadSDKType = type;
        try
        {
            // The empty catch keeps a failed delete from stopping the package requests.
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");
        }
        catch
        {

        }
        RemoveRequest request = Client.Remove("jh.xr.engine");
        // Spins with no pause until the removal completes, so the menu call does not return until
        // then.
        while (!request.IsCompleted)
        {
            // 等待卸载完成
        }
        // Recreates the folder deleted above once the first removal is done.
        Directory.CreateDirectory("Assets/GHZSDK");
        Debug.Log("卸载 完成 ：jh.xr.engine");

        // Neither removal's status is read, so the add below runs whatever they return.
        request = Client.Remove("com.ximmerse.xr");
        Debug.Log("正在卸载插件：com.ximmerse.xr");
        while (!request.IsCompleted)
        {
            // 等待卸载完成
        }
        Debug.Log("卸载 完成 ：com.ximmerse.xr");

        // Reads loadSDKType rather than type; they are equal here. For the A01 entry the git
        // reference's revision is XRSDK_A01, fetched from the GHZSDKXR repository rather than
        // BELTELIXClassSDKXR.
        AddAndRemoveRequest r = Client.AddAndRemove(new string[] { "com.unity.xr.arcore@4.2.8", "https://git.vendor.example:8843/BelteLixGlass/GHZSDKXR.git#XRSDK_" + loadSDKType, "com.unity.xr.arfoundation@4.2.8", "com.unity.xr.openxr@1.5.3" });
        // The log builds its own copy of the list, which must be kept in step with the array
        // above.
        Debug.Log("正在加载插件包：" + string.Join(", ", new string[] { "com.unity.xr.arcore@4.2.8", "https://git.vendor.example:8843/BelteLixGlass/GHZSDKXR.git#XRSDK_" + loadSDKType, "com.unity.xr.arfoundation@4.2.8", "com.unity.xr.openxr@1.5.3" }));
        while (!r.IsCompleted)
        {
        }
        // r.Error is read only when the add reports failure; success logs nothing more.
        if (r.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + r.Error.message);
        }
    }

}
