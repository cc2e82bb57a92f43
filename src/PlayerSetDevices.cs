/*
 * Switches the project's XR SDK packages to match a device type string. PlayerSet stores the type,
 * clears Assets/GHZSDK and starts startDownLoad, which removes two packages one after another. It
 * then adds ARCore, a git SDK whose revision is named from the type, and AR Foundation, and passes
 * the package list to PlayerSDKLoadSamplesSet. That last step resets the folder, backs up or
 * restores the Android manifest depending on whether the type is "DreamGlass", and copies samples
 * from the recognised packages.
 */
using System.Collections.Generic;
using System.IO;
using UnityEditor;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;
using UnityEngine;
using PackageInfo = UnityEditor.PackageManager.PackageInfo;

public class PlayerSetDevices : MonoBehaviour
{
    public void PlayerSet(string type)
    {
        // startDownLoad reads this static value later, both for the git revision and to pass on to
        // the sample step, so it must be set before the coroutine starts.
        GHZSDKSettings.loadSDKType = type;
        //Delete 清空文件夹
        try
        {
            // A folder that is missing or can't be deleted is ignored; the catch swallows any
            // error.
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");
        }
        catch
        {
        }
        Debug.Log("正在卸载插件：" + "jh.xr.engine");
        StartCoroutine(startDownLoad());
    }

    System.Collections.IEnumerator startDownLoad()
    {
        //先卸载
        UnityEditor.PackageManager.Requests.RemoveRequest rr = UnityEditor.PackageManager.Client.Remove("jh.xr.engine");
        // The removal's status is never checked, so the steps go on whether or not the package was
        // installed.
        while (!rr.IsCompleted)
        {
            yield return null;
        }

        //重新创建文件夹

        Directory.CreateDirectory("Assets/GHZSDK");

        Debug.Log("卸载 完成 ：" + "jh.xr.engine");

        rr = UnityEditor.PackageManager.Client.Remove("com.ximmerse.xr");
        Debug.Log("正在卸载插件：" + "com.ximmerse.xr");
        while (!rr.IsCompleted)
        {
            yield return null;
        }
        Debug.Log("卸载 完成 ：" + "com.ximmerse.xr");

        // For type "DreamGlass" the git entry ends in #XRSDK_DreamGlass, the part after # choosing
        // the git revision that Unity fetches.
        string[] packages = new string[] {
            "com.unity.xr.arcore@4.2.8" ,
            "https://git.example:8843/BelteLixGlass/GHZSDKXR.git#XRSDK_" + GHZSDKSettings.loadSDKType ,
            "com.unity.xr.arfoundation@4.2.8" };
        UnityEditor.PackageManager.Requests.AddAndRemoveRequest rest = UnityEditor.PackageManager.Client.AddAndRemove(packages);
        Debug.Log("正在加载插件包：" + string.Join(", ", packages));
        while (!rest.IsCompleted)
        {
            yield return null;
        }
        // A failed add is only logged; the listing and sample copying still run.
        if (rest.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + rest.Error.message);
        }

        //去查看是否有案例 有则下载

        UnityEditor.PackageManager.Requests.ListRequest request = Client.List(true);    // List packages installed for the Project

        // Yielding the enumerator runs the sample step as a nested coroutine, so this one ends
        // only after it.
        yield return PlayerSDKLoadSamplesSet(request, GHZSDKSettings.loadSDKType);
    }

    System.Collections.IEnumerator PlayerSDKLoadSamplesSet(UnityEditor.PackageManager.Requests.ListRequest request, string type)
    {
        try
        {
            // The folder is wiped again here, clearing the empty one made in startDownLoad, and made
            // again before samples are copied in.
            FileUtil.DeleteFileOrDirectory("Assets/GHZSDK");
        }
        catch
        {
        }
        Directory.CreateDirectory("Assets/GHZSDK");
        yield return null;
        AssetDatabase.Refresh();
        yield return null;
        // Status and Result below are read only after this loop sees the list request complete.
        while (!request.IsCompleted)
        {  //判断是否下载成功
        }
        //如果是 夸克设置AndroidManifest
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
                // An earlier backup already holds the project's manifest, so the current one is the
                // sample's and is removed instead, and the copy below is skipped.
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml.OLD"))
                {
                    //存在则删除
                    FileUtil.DeleteFileOrDirectory("Assets/Plugins/Android/AndroidManifest.xml");
                }
            }
            catch
            {
            }
            try
            {
                // With no backup yet, the project's manifest moves to AndroidManifest.xml.OLD,
                // freeing the path for the sample manifest; on a repeat DreamGlass run the first
                // backup stays intact.
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml"))
                {
                    //存在则删除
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
            //还原
            try
            {
                // For any other type, a backup left by a DreamGlass run replaces the current
                // manifest and is then deleted; with no backup, nothing changes.
                if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml.OLD"))
                {
                    //存在则删除
                    if (File.Exists("Assets/Plugins/Android/AndroidManifest.xml"))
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
        yield return null;

        if (request.Status == StatusCode.Success)
        {
            Debug.Log("开始所搜是否有测试案例：");
            foreach (PackageInfo package in request.Result)
            {
                Debug.Log("开始所搜是否有测试案例：" + package.name);
                // Only these three package names have samples copied; every other listed package
                // is just logged.
                if (package.name == "jh.xr.engine" || package.name == "com.ximmerse.xr" || package.name == "com.beltelix.xr")
                {
                    //开始整体复制
                    string oldPath = package.assetPath + "/Samples~";
                    // Folders ending in ~ are not imported by Unity, so copying Samples~ to, say,
                    // Assets/GHZSDK/com.beltelix.xr makes the samples project assets.
                    string newPath = "Assets/GHZSDK/" + package.name;

                    FileUtil.CopyFileOrDirectory(oldPath, newPath);
                    yield return null;

                    if (type == "DreamGlass")
                    {
                        Debug.Log("找到测试案例 进行复制：");
                        /// 因为如果是 夸克使用的话 需要替换 AndroidManifest
                        string oldmanifest = package.assetPath + "/Samples~/" + "SDK/Plugins/Android/AndroidManifest.xml";
                        string newmanifestPath = "Assets/Plugins/Android/AndroidManifest.xml";

                        // Fills the manifest path cleared earlier with the sample's own manifest.
                        FileUtil.CopyFileOrDirectory(oldmanifest, newmanifestPath);
                    }
                    yield return null;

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
