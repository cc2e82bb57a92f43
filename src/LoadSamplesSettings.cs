/*
 * Editor menu commands that remove or reinstall sample content that ships inside installed
 * packages. The remove command deletes fixed folders under Assets, then lists the installed
 * packages and uninstalls those on a fixed name list. The load command makes one ListRequest and
 * passes it to a chain of helpers. Each helper clears its folder under Assets, waits for the
 * shared request to finish, recreates the folder and copies the matching package's Samples~ folder
 * into it. Most helpers make that copy from an EditorApplication.delayCall callback, so it runs
 * after the menu call returns, and the SDK helpers also replace the project's Android manifest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEditor;

using UnityEngine;
using UnityEngine.Networking;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;
using System.Threading;

/// <summary>
/// Static-only holder with no fields; the helpers share only the ListRequest passed to them and the
/// folders on disk.
/// </summary>
public class LoadSamplesSettings
{
    /// <summary>
    /// Undoes most of LoadALL: deletes eight of the sample folders the load helpers create, leaving
    /// Assets/MQTT and Assets/BaseLoad, and then uninstalls the listed packages that are present.
    /// </summary>
    [MenuItem("BELTELIX/GHZXRLoadSamples/RemoveALL")]
    public static void RemoveALLInit()
    {
        // Each delete sits in its own try/catch with an empty handler, so a failure on one folder
        // still lets the following deletes and the package removal run.
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/Immersal");
        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/AVProPlayer");

        }
        catch
        {
        }
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");

        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/TriLibXR");

        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/LoginXR");

        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/OOBEPackage");

        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/LiveKitRTC");

        }
        catch
        {
        }

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/YiYanPackage");

        }
        catch
        {
        }

        // Compared exactly against PackageInfo.name below; a name here that is not installed is
        // simply never matched.
        List<string> packageNames = new List<string>();
        packageNames.Add("jh.xr.engine");
        packageNames.Add("con.beltelix.login");
        packageNames.Add("con.beltelix.obe");

        packageNames.Add("com.maxst.unilivekit");
        packageNames.Add("com.beltelix.yiyan");
        packageNames.Add("jh.trilib.engine");
        packageNames.Add("com.beltelix.avideoplayer");
        packageNames.Add("jh.immersalsdk.engine");

        packageNames.Add("com.ximmerse.xr");
        packageNames.Add("com.unity.xr.arcore");
        packageNames.Add("com.unity.xr.arfoundation");
        packageNames.Add("com.unity.webrtc");
        packageNames.Add("com.cysharp.unitask");

        packageNames.Add("com.unity.inputsystem");
        packageNames.Add("com.beltelix.xr");
        packageNames.Add("com.beltelix.mqtt");
       

        // Passing true lists the project's packages in offline mode, without querying a registry;
        // the loop then blocks the editor thread, polling every 500 ms until the request
        // completes.
        ListRequest request = Client.List(true);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        // Filled only inside the delayCall callback below, which runs on a later editor update
        // after this method has returned.
        List<string> installedNames = new List<string>();
        Directory.CreateDirectory("Assets/LoginXR");
        // Filtering and removal are deferred; the lambda captures request, packageNames and
        // installedNames and reads them when it runs.
        EditorApplication.delayCall += () =>
        {
            
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {
                foreach (var package in request.Result)
                {

                    if (packageNames.Contains(package.name))
                    {
                        installedNames.Add(package.name);
                    }
                }
            }
            else
            {
                // On a failed list nothing is collected, so installedNames stays empty and no
                // package is removed.
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }

            // Only installed names reach AddAndRemove, and the call is skipped when none match;
            // null for the add list makes it a removal-only request, again polled every 500 ms.
            if (installedNames.Count > 0)
            {
                AddAndRemoveRequest removeRequest = Client.AddAndRemove(null, installedNames.ToArray());
                while (!removeRequest.IsCompleted)
                {
                    Thread.Sleep(500);
                }
            }

            // Logged and followed by a refresh whether or not anything was removed or the listing
            // failed.
            Debug.Log("RemoveBack Error=1=>");
            AssetDatabase.Refresh();
        };

    }


    /// <summary>
    /// Reinstalls all samples. The single ListRequest made here is shared by every helper: the
    /// first helper to wait on it blocks until it completes, and later helpers find it already
    /// complete.
    /// </summary>
    [MenuItem("BELTELIX/GHZXRLoadSamples/LoadALL")]
    public static void LoadALLInit()
    {
        ListRequest request = Client.List(true);
        Debug.Log("LoadALLInit");

        // The SDK samples step runs only when GHZSDKSettings.loadSDKType is set; isNewSDK chooses
        // the type-aware helper over the older one that overwrites the manifest.
        if(GHZSDKSettings.loadSDKType != null)
        {
            if (GHZSDKSettings.isNewSDK)
            {
                PlayerSDKLoadSamplesSet(request, GHZSDKSettings.loadSDKType);
            }
            else
            {
                PlayerShadowSDKSamplesSet(request);
            }
            
        }

        // Each helper below registers its own delayCall handler, and those handlers run later in
        // the order they were added, after all of these synchronous calls have returned.
        PlayerAVProSamplesSet(request);
        PlayerImmersalSamplesSet(request);
        PlayerTriLibSamplesSet(request);
        PlayerYiYanSamplesSet(request);
        PlayerLiveSamplesSet(request);
        PlayerOOBESamplesSet(request);
        PlayerLoginSamplesSet(request);
        PlayerBaseSamplesSet(request);
        PlayerMQTTSamplesSet(request);
    }

    /// <summary>
    /// Clears Assets/MQTT, waits for the shared listing, recreates the empty folder and schedules a
    /// copy of the matching package's package/Samples~ into it; on a failed listing the folder
    /// stays empty and the error is logged.
    /// </summary>
    public static void PlayerMQTTSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/MQTT");

        }
        catch
        {
        }

        // The refresh lets the asset database see the deletion before the folder is created again.
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        // Polls every 500 ms; when an earlier helper has already waited on the same request, this
        // loop exits at once.
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        Directory.CreateDirectory("Assets/MQTT");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {


                    if (package.name == "com.beltelix.mqtt")
                    {
                        // assetPath is the package's path under Packages/, so a package at
                        // Packages/p gives Packages/p/package/Samples~; Unity does not import a
                        // folder whose name ends in a tilde, which is why its contents are copied
                        // into Assets.
                        string sourcePath = package.assetPath + "/package/Samples~";
                        // Copy target is Assets/MQTT/com.beltelix.mqtt; CopyFileOrDirectory needs
                        // the destination not to exist, which is why the parent was cleared first.
                        string copyPath = "Assets/MQTT/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();


                    }

                }

            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }


        };
    }


    /// <summary>
    /// Same flow as the MQTT helper for Assets/BaseLoad, but the samples sit at the package root's
    /// /Samples~ rather than under /package/; if the package is not installed the recreated folder
    /// stays empty.
    /// </summary>
    public static void PlayerBaseSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/BaseLoad");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        Directory.CreateDirectory("Assets/BaseLoad");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {


                    if (package.name == "jh.baseeditor.engine")
                    {
                        string sourcePath = package.assetPath + "/Samples~";
                        // Example: a package at Packages/p gives source Packages/p/Samples~ and
                        // destination Assets/BaseLoad/p, which cannot already exist because its
                        // parent was just recreated empty.
                        string copyPath = "Assets/BaseLoad/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();


                    }

                }

            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }


        };
    }



    /// <summary>
    /// Same delete, wait, recreate and deferred-copy flow for Assets/LoginXR, taking samples from
    /// package/Samples~.
    /// </summary>
    public static void PlayerLoginSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/LoginXR");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        Directory.CreateDirectory("Assets/LoginXR");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {


                    if (package.name == "con.beltelix.login")
                    {
                        string sourcePath = package.assetPath + "/package/Samples~";
                        string copyPath = "Assets/LoginXR/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();


                    }

                }

            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }


        };
    }

    /// <summary>
    /// Same flow for Assets/OOBEPackage, with samples from package/Samples~.
    /// </summary>
    public static void PlayerOOBESamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/OOBEPackage");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        Directory.CreateDirectory("Assets/OOBEPackage");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {


                    if (package.name == "con.beltelix.obe")
                    {
                        string sourcePath = package.assetPath + "/package/Samples~";
                        string copyPath = "Assets/OOBEPackage/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();


                    }

                }

            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }


        };
    }

    /// <summary>
    /// Same flow for Assets/LiveKitRTC, with samples at the package root's Samples~.
    /// </summary>
    public static void PlayerLiveSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/LiveKitRTC");

        }
        catch
        {
        }


        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }
        Directory.CreateDirectory("Assets/LiveKitRTC");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);

        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {
                foreach (var package in request.Result)
                {
                    if (package.name == "com.maxst.unilivekit")
                    {
                        string sourcePath = package.assetPath + "/Samples~";
                        string copyPath = "Assets/LiveKitRTC/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();
                    }
                }
            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }
        };
    }

    /// <summary>
    /// Same flow for Assets/YiYanPackage, with samples from package/Samples~.
    /// </summary>
    public static void PlayerYiYanSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/YiYanPackage");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        Directory.CreateDirectory("Assets/YiYanPackage");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {


                    if (package.name == "com.beltelix.yiyan")
                    {
                        string sourcePath = package.assetPath + "/package/Samples~";
                        string copyPath = "Assets/YiYanPackage/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();


                    }

                }

            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }


        };
    }
    /// <summary>
    /// Same flow for Assets/TriLibXR, with samples at the package root's Samples~.
    /// </summary>
    public static void PlayerTriLibSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/TriLibXR");

        }
        catch
        {
        }


        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }
        Directory.CreateDirectory("Assets/TriLibXR");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);

        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {
                foreach (var package in request.Result)
                {
                    if (package.name == "jh.trilib.engine")
                    {
                        string sourcePath = package.assetPath + "/Samples~";
                        string copyPath = "Assets/TriLibXR/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();
                    }
                }
            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }
        };
    }

    /// <summary>
    /// Differs in order: the folder is recreated before waiting on the listing, and one more
    /// refresh follows the wait; the copy from package/Samples~ still runs in delayCall.
    /// </summary>
    public static void PlayerImmersalSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/Immersal");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        Directory.CreateDirectory("Assets/Immersal");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }

        AssetDatabase.Refresh();
        

        EditorApplication.delayCall += () =>
        {
            Thread.Sleep(1000);
            if (request.Status == StatusCode.Success)
            {


                foreach (var package in request.Result)
                {
                    if (package.name == "jh.immersalsdk.engine")
                    {
                        string sourcePath = package.assetPath + "/package/Samples~";
                        string copyPath = "Assets/Immersal/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();

                    }
                }


            }
            else
            {
                Debug.LogError("Failed to list installed packages: " + request.Error.message);
            }
        };
    }

    /// <summary>
    /// Unlike the other helpers, the listing status is checked synchronously, and delayCall is
    /// registered only for a matching package, so nothing is deferred when the listing fails or the
    /// package is absent.
    /// </summary>
    public static void PlayerAVProSamplesSet(ListRequest request)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/AVProPlayer");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);


        Debug.Log("正在加载插件包：CreateDirectory");
        // Here the folder is recreated before the wait on the listing, not after it.
        Directory.CreateDirectory("Assets/AVProPlayer");
        AssetDatabase.Refresh();
        Thread.Sleep(1000);

        // Spins without sleeping until the shared request completes.
        while (!request.IsCompleted) { }
        AssetDatabase.Refresh();

        Debug.Log("正在加载插件包：IsCompleted");
        if (request.Status == StatusCode.Success)
        {

            Debug.Log("正在加载插件包：Success");
            foreach (var package in request.Result)
            {


                if (package.name == "com.beltelix.avideoplayer")
                {
                    Debug.Log("正在加载插件包：package");
                    // sourcePath and package are captured by the lambda now; the copy and refresh
                    // happen on a later editor update.
                    string sourcePath = package.assetPath + "/Samples~";
                    EditorApplication.delayCall += () =>
                    {

                        Debug.Log("正在加载插件包：delayCall");

                        Thread.Sleep(1000);

                        string copyPath = "Assets/AVProPlayer/" + package.name;
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                        AssetDatabase.Refresh();

                        Debug.Log("正在加载插件包：Refresh");


                    };

                }

            }

        }
        else
        {
            Debug.LogError("Failed to list installed packages: " + request.Error.message);
        }
    }

    /// <summary>
    /// Older SDK path: copies samples from any of the three XR packages and replaces the project's
    /// Android manifest with the ShadowCreator one of each package found.
    /// </summary>
    public static void PlayerShadowSDKSamplesSet(ListRequest request ) 
    {

        // Runs entirely synchronously with no delayCall, so the copies happen on the editor thread
        // as soon as the shared request has completed.
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        Thread.Sleep(1000);
        while (!request.IsCompleted)
        {
            Thread.Sleep(500);
        }
        Directory.CreateDirectory("Assets/GHZSDK");
        // Makes sure Assets/Plugins/Android exists so the manifest copy below has a destination
        // folder; any exception is swallowed.
        try
        {
            if (!Directory.Exists("Assets/Plugins/Android/"))
            {
                Directory.CreateDirectory("Assets/Plugins");
                Directory.CreateDirectory("Assets/Plugins/Android");
            }
        }
        catch
        {
        }

        if (request.Status == StatusCode.Success)
        {
            Debug.Log("开始所搜是否有测试案例：");
            foreach (var package in request.Result)
            {


                // If several of these packages are installed, each copies its own samples, and the
                // last one's manifest stays.
                if (package.name == "jh.xr.engine" || package.name == "com.ximmerse.xr" || package.name== "com.beltelix.xr")
                {
                    string sourcePath = package.assetPath + "/Samples~";
                    string copyPath = "Assets/GHZSDK/" + package.name;
                    FileUtil.CopyFileOrDirectory(sourcePath, copyPath);

                    Debug.Log("找到测试案例 进行复制：");

                    // Example: a package at Packages/p supplies
                    // Packages/p/Samples~/ShadowCreator/Plugins/Android/AndroidManifest.xml.
                    sourcePath = package.assetPath + "/Samples~/ShadowCreator/Plugins/Android/AndroidManifest.xml";
                    copyPath = "Assets/Plugins/Android/AndroidManifest.xml";
                    // The current manifest is deleted so the copy has a free destination; on this
                    // path the previous manifest is not kept anywhere.
                    try
                    {
                        if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml"))
                        {
                            FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml");
                        }
                    }
                    catch
                    {
                    }
                    FileUtil.CopyFileOrDirectory(sourcePath, copyPath);
                    Debug.Log("找到测试案例 全部复制完成：");
                    AssetDatabase.Refresh();


                }

            }


        }
        else
        {
            Debug.LogError("Failed to list installed packages: " + request.Error.message);
        }
    }

    /// <summary>
    /// New-SDK path: copies each matching XR package's samples to Assets/GHZSDK/&lt;name&gt; and
    /// matches the Android manifest to type. Only "DreamGlass" installs the package manifest and
    /// keeps the user's as AndroidManifest.xml.OLD; any other type restores that backup.
    /// </summary>
    public static void PlayerSDKLoadSamplesSet(ListRequest request, string type)
    {

        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");

        }
        catch
        {
        }

        AssetDatabase.Refresh();
        // Spins without sleeping until the shared request completes.
        while (!request.IsCompleted) { }
        Directory.CreateDirectory("Assets/GHZSDK");
        // Trace for a first DreamGlass run: manifest M exists and there is no .OLD, so M is copied
        // to .OLD and deleted, and the package manifest is copied in later. A second DreamGlass
        // run finds .OLD, deletes the package manifest, skips the backup because no manifest
        // remains, and copies the package manifest again.
        if (type == "DreamGlass")
        {
            try
            {
                if (!Directory.Exists("Assets/Plugins/Android/"))
                {
                    Directory.CreateDirectory("Assets/Plugins");
                    Directory.CreateDirectory("Assets/Plugins/Android");
                }
            }
            catch
            {
            }

            try
            {
                // A kept .OLD already holds the user's manifest, so the current one is the SDK's and
                // is removed instead, and the backup copy below is skipped.
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml.OLD"))
                {
                    FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml");
                }
            }
            catch
            {
            }

            try
            {
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml"))
                {
                    FileUtil.CopyFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml", "Assets/Plugins/Android/AndroidManifest.xml.OLD");
                    FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml");
                }
            }
            catch
            {
            }

        }
            else
            {

            // Any other type restores the backup: the current manifest is deleted, .OLD is copied
            // back to AndroidManifest.xml and then removed, so no .OLD remains. Without a .OLD
            // nothing is touched.
            try
            {
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml.OLD"))
                {

                    if(File.Exists("Assets/Plugins/Android/AndroidManifest.xml"))
                    {

                        FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml");
                    }
                    FileUtil.CopyFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml.OLD", "Assets/Plugins/Android/AndroidManifest.xml");
                    FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml.OLD");
                }
            }
            catch
            {
            }


        }

        // As in the older SDK helper, this loop runs synchronously, with no delayCall.
        if (request.Status == StatusCode.Success)
        {
            Debug.Log("开始所搜是否有测试案例：");
            foreach (var package in request.Result)
            {
                Debug.Log("开始所搜是否有测试案例："+ package.name);

                if (package.name == "jh.xr.engine" || package.name == "com.ximmerse.xr" || package.name == "com.beltelix.xr")
                {
                    string sourcePath = package.assetPath + "/Samples~";
                    string copyPath = "Assets/GHZSDK/" + package.name;
                    FileUtil.CopyFileOrDirectory(sourcePath, copyPath);

                    if (type == "DreamGlass")
                    {
                        Debug.Log("找到测试案例 进行复制：");
                        // Example: a package at Packages/p supplies
                        // Packages/p/Samples~/SDK/Plugins/Android/AndroidManifest.xml, and the
                        // DreamGlass block above has already cleared the destination.
                        sourcePath = package.assetPath + "/Samples~/SDK/Plugins/Android/AndroidManifest.xml";
                        copyPath = "Assets/Plugins/Android/AndroidManifest.xml";
                        FileUtil.CopyFileOrDirectory(sourcePath, copyPath);


                    }
                    Debug.Log("找到测试案例 全部复制完成：");
                    AssetDatabase.Refresh();


                }

            }


        }
        else
        {
            Debug.LogError("Failed to list installed packages: " + request.Error.message);
        }
    }




}
