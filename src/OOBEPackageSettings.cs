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
        // Blocks the editor main thread until the package manager reports completion; the
        // request's status is only logged, so a failed install ends the wait the same as a
        // success.
        UnityEditor.PackageManager.Requests.AddAndRemoveRequest rest = UnityEditor.PackageManager.Client.AddAndRemove(new string[] { "https://git.example:8843/BelteLixUnityModel/OOBEPackageXR.git" });
        while (!rest.IsCompleted)
        {
            Debug.Log("正在加载插件包：" + rest.Status);
            System.Threading.Thread.Sleep(500);
        }
    }
}
