/*
 * Each menu entry first writes a fixed set of Android player and editor settings, then calls
 * PlayerSet with the device name, which becomes the revision suffix of the SDK package reference.
 * PlayerSet records the choice in the static fields of GHZSDKSettings and deletes Assets/GHZSDK.
 * It then queues the rest on EditorApplication.delayCall, so the menu call returns before any
 * package request is made. The queued callback removes two packages one after the other,
 * recreating the deleted folder between them, and then adds four packages in a single request.
 */
using UnityEditor;
using System.Threading;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;

using UnityEngine;
using System.IO;

/// <summary>
/// Menu entries that set Android player options for one device model, then swap in the matching SDK
/// package from the BELTELIXClassSDKXR repository.
/// </summary>
public class BELTELIXGlassSDKSettings
{
    [MenuItem("BELTELIX/BELTELIXGlassSDK/SDK_DreamGlass")]
    public static void DreamGlassInit()
    {
        Debug.Log("DreamGlassInit");
        DreamGlassSet();
        PlayerSet("DreamGlass");
    }

    [MenuItem("BELTELIX/BELTELIXGlassSDK/SDK_Phone")]
    public static void PhoneInit()
    {
        Debug.Log("Phone");
        PhoneSet();
        PlayerSet("Phone");
    }

    [MenuItem("BELTELIX/BELTELIXGlassSDK/SDK_Rhinox")]
    public static void RhinoxInit()
    {
        Debug.Log("RhinoxInit");
        RhinoxSet();
        PlayerSet("Rhinox");
    }

    [MenuItem("BELTELIX/BELTELIXGlassSDK/SDK_Nreal")]
    public static void NrealInit()
    {
        Debug.Log("NrealInit");
        NrealSet();
        PlayerSet("Nreal");
    }

    [MenuItem("BELTELIX/BELTELIXGlassSDK/SDK_A01")]
    public static void A01Init()
    {
        Debug.Log("A01Init");
        A01Set();
        PlayerSet("A01");
    }

    /// <summary>
    /// DreamGlass profile: minimum API level 26 and an ARMv7-only build, unlike Phone, Rhinox and
    /// Nreal, which use API level 28 and ARM64; portrait orientation, multithreaded rendering on.
    /// </summary>
    static void DreamGlassSet()
    {
        PlayerSettings.Android.minSdkVersion = AndroidSdkVersions.AndroidApiLevel26;
        // AndroidApiLevelAuto targets the highest API level installed in the Android SDK, so the
        // result depends on the machine that builds.
        PlayerSettings.Android.targetSdkVersion = AndroidSdkVersions.AndroidApiLevelAuto;
        PlayerSettings.SetApiCompatibilityLevel(BuildTargetGroup.Android, ApiCompatibilityLevel.NET_Unity_4_8);
        PlayerSettings.SetMobileMTRendering(BuildTargetGroup.Android, true);
        // Automatic graphics API selection is switched off first so that the explicit list on the
        // next line, OpenGL ES 3 alone, is the one the build uses.
        PlayerSettings.SetUseDefaultGraphicsAPIs(BuildTarget.Android, false);
        PlayerSettings.SetGraphicsAPIs(BuildTarget.Android, new UnityEngine.Rendering.GraphicsDeviceType[] { UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 });
        PlayerSettings.SetScriptingBackend(BuildTargetGroup.Android, ScriptingImplementation.IL2CPP);
        PlayerSettings.Android.targetArchitectures = AndroidArchitecture.ARMv7;
        PlayerSettings.defaultInterfaceOrientation = UIOrientation.Portrait;
        // ForceText is an editor-wide setting, not an Android one, so choosing any device also
        // switches asset serialization to text for the whole project.
        EditorSettings.serializationMode = SerializationMode.ForceText;

        // SetBatchingForPlatform is not public, so it is looked up by name through reflection; if
        // the running Unity version has no such static non-public method, GetMethod returns null
        // and the Invoke below throws, leaving the quality level unset.
        var methodInfo = typeof(PlayerSettings).GetMethod("SetBatchingForPlatform", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        int staticBatching = 1;
        // The array must match the method's three parameters in order: the build target, then the
        // same value 1 for both integer slots.
        var param = new object[3] { BuildTarget.Android, staticBatching, staticBatching };

        methodInfo.Invoke(null, param);
        // Index 2 is a position in the project's own quality-level list, so the level it selects
        // depends on how that list is set up.
        QualitySettings.SetQualityLevel(2);
    }

    /// <summary>
    /// Phone profile: API level 28, ARM64, landscape-left orientation and multithreaded rendering
    /// on; otherwise the same steps as DreamGlassSet.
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
    /// Rhinox and Nreal write identical values (API level 28, ARM64, portrait, multithreaded
    /// rendering on) and differ only in statement order, so a change meant for both has to be made
    /// in each.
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
    /// A01 profile: API level 26 like DreamGlass but ARM64, landscape-left, and the only profile
    /// that turns multithreaded rendering off.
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
    /// type picks the revision of the SDK repository; for the Phone entry the package reference
    /// ends in XRSDK_Phone.
    /// </summary>
    private static void PlayerSet(string type)
    {
        // The selection goes into GHZSDKSettings' static fields, with isNewSDK false marking that
        // this menu, not the GHZSDK one, made the last choice; as plain static fields they do not
        // survive a domain reload.
        GHZSDKSettings.isNewSDK = false;
        GHZSDKSettings.loadSDKType = type;
        try
        {
            // The empty catch lets the package steps go ahead even if the delete throws.
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");
        }
        catch
        {

        }
      
        // delayCall runs its handlers once, after the current menu call and inspector updates
        // finish, so every setting above is written before the Package Manager is touched.
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            Debug.Log("正在卸载插件：jh.xr.engine");
            RemoveRequest request = Client.Remove("jh.xr.engine");
            // Spins without pausing until the removal completes, keeping the editor thread busy;
            // the next request is made only after this one finishes.
            while (!request.IsCompleted)
            {
                // 等待卸载完成
            }
            // Recreates the Assets/GHZSDK folder deleted before the callback was queued, so it
            // exists again before the second removal and the add.
            Directory.CreateDirectory("Assets/GHZSDK");
            Debug.Log("卸载 完成 ：jh.xr.engine");

            // Neither removal's status is read, so the add below runs whether or not they
            // succeeded.
            request = Client.Remove("com.ximmerse.xr");
            Debug.Log("正在卸载插件：com.ximmerse.xr");
            while (!request.IsCompleted)
            {
                // 等待卸载完成
            }
            Debug.Log("卸载 完成 ：com.ximmerse.xr");

            // One request adds all four packages: three Unity XR packages pinned to fixed versions
            // and the device-specific git reference, whose revision for the Nreal entry is
            // XRSDK_Nreal; no removal list is passed.
            AddAndRemoveRequest r = Client.AddAndRemove(new string[] { "com.unity.xr.arcore@4.2.8", "https://git.vendor.example:8843/BelteLixGlass/BELTELIXClassSDKXR.git#XRSDK_" + type, "com.unity.xr.arfoundation@4.2.8", "com.unity.xr.openxr@1.5.3" });
            // The logged list repeats the array above by hand, so both must be edited together.
            Debug.Log("正在加载插件包：" + string.Join(", ", new string[] { "com.unity.xr.arcore@4.2.8", "https://git.vendor.example:8843/BelteLixGlass/BELTELIXClassSDKXR.git#XRSDK_" + type, "com.unity.xr.arfoundation@4.2.8", "com.unity.xr.openxr@1.5.3" }));
            while (!r.IsCompleted)
            {
            }
            if (r.Status == StatusCode.Failure)
            {
                Debug.LogError("Failed to add packages: " + r.Error.message);
            }
        };
    }

}
