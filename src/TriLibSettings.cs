/*
 * Menu command under BELTELIX that deletes Assets/TriLibXR and then installs a git-hosted TriLib
 * package plus com.unity.inputsystem in one request.
 */
using System.Threading;
using UnityEditor;
using UnityEditor.PackageManager;
using UnityEngine;
using Material = UnityEngine.Material;

public class TriLibSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/TriLib")]

    public static void TriLibInit()
    {
        Debug.Log("TriLibInit");
        PlayerSet();
    }

    static void PlayerSet()
    {
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/TriLibXR");
        }
        catch { }

        UnityEditor.PackageManager.Requests.AddAndRemoveRequest rest = UnityEditor.PackageManager.Client.AddAndRemove(new string[] { "https://git.example:8843/BelteLixGlass/TriLibXR.git", "com.unity.inputsystem" });
        // Sleeps the editor's main thread in 500 ms steps until done; a failed request also ends
        // the loop and is then logged.
        while (!rest.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + rest.Status);
            System.Threading.Thread.Sleep(500);
        }
        if (rest.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + rest.Error.message);
        }
    }
}
