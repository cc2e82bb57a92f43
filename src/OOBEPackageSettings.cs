using UnityEditor;
using UnityEngine;

public class OOBEPackageSettings
{
    [MenuItem("BELTELIX/GHZXRPackage/OOBEPackage")]
    public static void OOBEPackageInit()
    {
        Debug.Log("OOBEPackageInit");
        PlayerSet();
    }

    static void PlayerSet()
    {
        // Blocks the editor main thread until the package manager reports completion; a failed
        // install ends the wait the same as a success, and is then logged as an error.
        UnityEditor.PackageManager.Requests.AddAndRemoveRequest rest = UnityEditor.PackageManager.Client.AddAndRemove(new string[] { "https://git.example:8843/BelteLixUnityModel/OOBEPackageXR.git" });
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
