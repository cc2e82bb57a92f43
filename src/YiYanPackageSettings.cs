/*
 * Menu command under BELTELIX that deletes Assets/YiYanPackage, then installs a git-hosted YiYan
 * package through the package manager.
 */
using System.Threading;
using UnityEditor;
using UnityEngine;

public class YiYanPackageSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/YiYanPackage")]
    public static void YiYanPackageInit()
    {
        Debug.Log("YiYanPackageInit");
        PlayerSet();
    }

    static void PlayerSet()
    {
        try
        {
            // Any delete error is swallowed.
            FileUtil.DeleteFileOrDirectory("Assets/YiYanPackage");
        }
        catch { }

        UnityEditor.PackageManager.Requests.AddAndRemoveRequest rest = UnityEditor.PackageManager.Client.AddAndRemove(new string[] { "https://git.example:8843/BelteLixUnityModel/YiYanXR.git" });
        // Blocks the editor thread, polling every 500 ms and logging the status; failure ends the
        // wait like success and is logged after.
        while (!rest.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + rest.Status);
            System.Threading.Thread.Sleep(500);
        }
        if (rest.Status == UnityEditor.PackageManager.StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + rest.Error.message);
        }
    }
}
