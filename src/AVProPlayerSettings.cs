/*
 * Adds an editor menu entry that sets the quality level to index 2, deletes the Assets/AVProPlayer
 * folder and then asks the Package Manager to add one git-hosted package, blocking the editor
 * thread until that request ends.
 */
using System.Threading;
using UnityEditor.PackageManager;
using UnityEditor.PackageManager.Requests;
using UnityEditor;
using UnityEngine;

public class AVProPlayerSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/AVProPlayer")]
    public static void AVProPlayerInit()
    {
        Debug.Log("AVProPlayerInit");
        QualitySet();
        PlayerSet();
    }

    private static void QualitySet()
    {
        QualitySettings.SetQualityLevel(2);
    }

    private static void PlayerSet()
    {
        try
        {
            FileUtil.DeleteFileOrDirectory("Assets/AVProPlayer/");
        }
        catch
        {
           
        }

        AddAndRemoveRequest r = Client.AddAndRemove(new string[] { "https://git.vendor.example:8843/BelteLixGlass/VideoPlayerXR.git" });
        while (!r.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + r.Status.ToString());
            // Polls every 500 ms and logs the request status each time, so a slow fetch shows a
            // repeated progress line.
            Thread.Sleep(500);
        }
        if (r.Status == StatusCode.Failure)
        {
            Debug.LogError("Failed to add packages: " + r.Error.message);
        }
    }
}
