using System;
using System.IO;
using System.Linq;
using UnityEditor;
using Xunit;

// The working directory and the statics are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each job as the editor does, through the start's Program.Run, in a Unity project folder of
/// its own, and checks the settings kept, the files left and the package ids requested.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// The project's own manifest, which device choices may replace with an SDK or shadow manifest
    /// or keep beside itself as .OLD.
    /// </summary>
    const string Manifest = "Assets/Plugins/Android/AndroidManifest.xml";
    const string LoadAll = "BELTELIX/GHZXRLoadSamples/LoadALL";

    /// <summary>Each known package, where it keeps its samples, and the Assets folder LoadALL copies them to.</summary>
    static readonly (string package, string samples, string folder)[] KnownPackages =
    {
        ("com.beltelix.avideoplayer", "Samples~", "Assets/AVProPlayer"),
        ("jh.immersalsdk.engine", "package/Samples~", "Assets/Immersal"),
        ("jh.trilib.engine", "Samples~", "Assets/TriLibXR"),
        ("com.beltelix.yiyan", "package/Samples~", "Assets/YiYanPackage"),
        ("com.maxst.unilivekit", "Samples~", "Assets/LiveKitRTC"),
        ("con.beltelix.obe", "package/Samples~", "Assets/OOBEPackage"),
        ("con.beltelix.login", "package/Samples~", "Assets/LoginXR"),
        ("jh.baseeditor.engine", "Samples~", "Assets/BaseLoad"),
        ("com.beltelix.mqtt", "package/Samples~", "Assets/MQTT"),
    };

    /// <summary>
    /// Field initializers run before the constructor body, so this is the directory from before the
    /// test moved into its project.
    /// </summary>
    readonly string previousDirectory = Directory.GetCurrentDirectory();
    /// <summary>
    /// Format "N" gives 32 hex digits with no dashes; xUnit builds a new instance per test, so each
    /// test gets a fresh folder.
    /// </summary>
    readonly string project = Path.Combine(Path.GetTempPath(), "unity-project-" + Guid.NewGuid().ToString("N"));

    public JobTests()
    {
        Directory.CreateDirectory(project);
        Directory.SetCurrentDirectory(project);
        // Device menus set these statics, and LoadALL depends on them; leftovers from an earlier
        // test would change what it copies.
        GHZSDKSettings.loadSDKType = null;
        GHZSDKSettings.isNewSDK = false;
        // A callback left over from an earlier test would otherwise fire during this test's first
        // Run.
        EditorApplication.delayCall = null;
        UnityStandIn.Kept.Clear();
        UnityStandIn.Requested.Clear();
    }

    public void Dispose()
    {
        // Restored first so the process no longer sits in the folder being deleted.
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(project, true);
    }

    static void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    /// <summary>An installed package with a sample file, and for the SDK the two manifests it ships.</summary>
    static void Install(string package, string samples = "Samples~")
    {
        // Demo/readme.txt is what the LoadALL and PlayerSet tests look for after copying; the two
        // manifests let the tests tell which one a device choice put in place.
        Write($"Packages/{package}/{samples}/Demo/readme.txt", package);
        Write($"Packages/{package}/{samples}/SDK/Plugins/Android/AndroidManifest.xml", "sdk manifest");
        Write($"Packages/{package}/{samples}/ShadowCreator/Plugins/Android/AndroidManifest.xml", "shadow manifest");
    }

    /// <summary>The requested ids without the git server's address.</summary>
    static string[] Requested() => UnityStandIn.Requested.Select(id => id.Substring(id.LastIndexOf('/') + 1)).ToArray();

    /// <summary>
    /// Throws when the setting was never kept, so a job that skips a setting fails the test here.
    /// </summary>
    static object Kept(string name) => UnityStandIn.Kept[name];

    /// <summary>
    /// Program.Run returns 1 for an unknown menu path, but an exception inside a job is only
    /// printed by Report, so such failures show up in the assertions that follow.
    /// </summary>
    static void Run(params string[] args) => Assert.Equal(0, Program.Run(args));

    [Fact]
    public void AVProPlayer_sets_quality_deletes_its_folder_and_adds_the_video_player()
    {
        // A file makes the folder exist, so its deletion can be observed.
        Write("Assets/AVProPlayer/old.txt", "old");

        Run("BELTELIX/GHZXRPackage/AVProPlayer");

        Assert.Equal(2, Kept("QualitySettings.qualityLevel"));
        Assert.False(Directory.Exists("Assets/AVProPlayer"));
        Assert.Equal(new[] { "VideoPlayerXR.git" }, Requested());
    }

    [Theory]
    [InlineData("BELTELIX/GHZXRImmersalPackage/ImmersalSDK_DreamGlass", "Assets/Immersal", "ImmersalSDK.git#ImmersalSDK_DreamGlass")]
    [InlineData("BELTELIX/GHZXRPackage/LiveKitRTC", "Assets/LiveKitRTC", "UniTaskXR.git", "WebRtcXR.git", "LiveKitXR.git")]
    [InlineData("BELTELIX/GHZXRPackage/LoginXR", "Assets/LoginXR", "LoginXR.git")]
    [InlineData("BELTELIX/GHZXRPackage/MQTT", "Assets/MQTT", "GHZMQTTXR.git")]
    [InlineData("BELTELIX/GHZXRPackage/OOBEPackage", null, "OOBEPackageXR.git")]
    [InlineData("BELTELIX/GHZXRPackage/TriLib", "Assets/TriLibXR", "TriLibXR.git", "com.unity.inputsystem")]
    [InlineData("BELTELIX/GHZXRPackage/YiYanPackage", "Assets/YiYanPackage", "YiYanXR.git")]
    public void Package_menu_deletes_its_folder_and_adds_its_packages(string menu, string folder, params string[] ids)
    {
        // A null folder means that menu's Assets folder isn't checked.
        if (folder != null) Write(folder + "/old.txt", "old");

        Run(menu);

        if (folder != null) Assert.False(Directory.Exists(folder));
        // The comparison is order-sensitive, so the ids must be requested in this order.
        Assert.Equal(ids, Requested());
    }

    [Theory]
    [InlineData("BELTELIXGlassSDK", false, "BELTELIXClassSDKXR.git#XRSDK_Phone")]
    [InlineData("GHZSDK", true, "GHZSDKXR.git#XRSDK_Phone")]
    public void Device_menu_sets_the_player_and_swaps_the_sdk_packages(string family, bool isNewSDK, string sdk)
    {
        // SDK packages that the device menu is expected to remove; the old file checks that
        // Assets/GHZSDK is emptied but not deleted.
        Install("jh.xr.engine");
        Install("com.ximmerse.xr");
        Write("Assets/GHZSDK/old.txt", "old");

        Run($"BELTELIX/{family}/SDK_Phone");

        Assert.Equal(AndroidSdkVersions.AndroidApiLevel28, Kept("PlayerSettings.Android.minSdkVersion"));
        Assert.Equal(UIOrientation.LandscapeLeft, Kept("PlayerSettings.defaultInterfaceOrientation"));
        Assert.Equal(ScriptingImplementation.IL2CPP, Kept("PlayerSettings.ScriptingBackend(Android)"));
        // Kept through the non-public SetBatchingForPlatform, which the job reaches by reflection.
        Assert.Equal(new[] { 1, 1 }, Kept("PlayerSettings.Batching(Android)"));
        Assert.Equal(SerializationMode.ForceText, Kept("EditorSettings.serializationMode"));
        Assert.Equal(2, Kept("QualitySettings.qualityLevel"));
        Assert.Equal(("Phone", isNewSDK), (GHZSDKSettings.loadSDKType, GHZSDKSettings.isNewSDK));
        Assert.False(Directory.Exists("Packages/jh.xr.engine"));
        Assert.False(Directory.Exists("Packages/com.ximmerse.xr"));
        Assert.Empty(Directory.GetFileSystemEntries("Assets/GHZSDK"));
        // Unlike a PlayerSet call (see the last test), the menu also requests OpenXR.
        Assert.Equal(new[] { "com.unity.xr.arcore@4.2.8", sdk, "com.unity.xr.arfoundation@4.2.8", "com.unity.xr.openxr@1.5.3" }, Requested());
    }

    [Theory]
    [InlineData("BELTELIXGlassSDK")]
    [InlineData("GHZSDK")]
    public void Device_settings_differ_where_the_devices_do(string family)
    {
        // Each call runs in the same project, and Kept is overwritten on every Run, so each check
        // sees only the latest device's values.
        void AssertDevice(string type, AndroidSdkVersions api, AndroidArchitecture architecture, bool mtRendering, UIOrientation orientation)
        {
            Run($"BELTELIX/{family}/SDK_{type}");
            Assert.Equal(api, Kept("PlayerSettings.Android.minSdkVersion"));
            Assert.Equal(architecture, Kept("PlayerSettings.Android.targetArchitectures"));
            Assert.Equal(mtRendering, Kept("PlayerSettings.MobileMTRendering(Android)"));
            Assert.Equal(orientation, Kept("PlayerSettings.defaultInterfaceOrientation"));
        }

        AssertDevice("DreamGlass", AndroidSdkVersions.AndroidApiLevel26, AndroidArchitecture.ARMv7, true, UIOrientation.Portrait);
        AssertDevice("A01", AndroidSdkVersions.AndroidApiLevel26, AndroidArchitecture.ARM64, false, UIOrientation.LandscapeLeft);
        AssertDevice("Rhinox", AndroidSdkVersions.AndroidApiLevel28, AndroidArchitecture.ARM64, true, UIOrientation.Portrait);
        AssertDevice("Nreal", AndroidSdkVersions.AndroidApiLevel28, AndroidArchitecture.ARM64, true, UIOrientation.Portrait);
    }

    [Fact]
    public void LoadALL_copies_every_known_package_and_the_chosen_sdk_samples()
    {
        // Each package gets its own samples layout, either Samples~ or package/Samples~.
        foreach (var (package, samples, _) in KnownPackages) Install(package, samples);
        Install("com.beltelix.xr");

        // The device choice comes first so that LoadALL knows which SDK samples to copy; Phone
        // leaves the project manifest absent.
        Run("BELTELIX/GHZSDK/SDK_Phone", LoadAll);

        // Samples are copied into a subfolder named after the package, such as
        // Assets/MQTT/com.beltelix.mqtt.
        foreach (var (package, _, folder) in KnownPackages) Assert.True(File.Exists($"{folder}/{package}/Demo/readme.txt"), folder);
        Assert.True(File.Exists("Assets/GHZSDK/com.beltelix.xr/Demo/readme.txt"));
        Assert.False(File.Exists(Manifest));
    }

    [Fact]
    public void LoadALL_copies_sdk_samples_only_after_a_device_choice_and_the_old_family_takes_the_shadow_manifest()
    {
        Install("jh.xr.engine");
        Write(Manifest, "project manifest");

        // With no device chosen yet, no SDK samples are copied and the project manifest stays.
        Run(LoadAll);

        Assert.False(Directory.Exists("Assets/GHZSDK/jh.xr.engine"));
        Assert.Equal("project manifest", File.ReadAllText(Manifest));

        // The device menu removes jh.xr.engine, so no SDK package is left to give a manifest.
        Run("BELTELIX/BELTELIXGlassSDK/SDK_Phone", LoadAll);

        Assert.Equal("project manifest", File.ReadAllText(Manifest));

        // The BELTELIXGlassSDK choice from the earlier Run still stands, because the statics
        // persist within the test, so this LoadALL copies com.beltelix.xr and the shadow manifest.
        Install("com.beltelix.xr");
        Run(LoadAll);

        Assert.True(File.Exists("Assets/GHZSDK/com.beltelix.xr/Demo/readme.txt"));
        Assert.Equal("shadow manifest", File.ReadAllText(Manifest));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DreamGlass_keeps_the_project_manifest_as_OLD_and_another_device_puts_it_back(bool byComponent)
    {
        // The same choice made either through the PlayerSet component path or through the device
        // menu followed by LoadALL.
        string[] Choose(string type) => byComponent ? new[] { "PlayerSetDevices.PlayerSet:" + type } : new[] { "BELTELIX/GHZSDK/SDK_" + type, LoadAll };
        Install("com.beltelix.xr");
        Write(Manifest, "project manifest");

        Run(Choose("DreamGlass"));
        // A second run shows that .OLD still holds the project manifest rather than the SDK
        // manifest from the first run.
        Run(Choose("DreamGlass"));

        Assert.Equal("sdk manifest", File.ReadAllText(Manifest));
        Assert.Equal("project manifest", File.ReadAllText(Manifest + ".OLD"));

        // Choosing another device puts the saved project manifest back and drops the .OLD copy.
        Run(Choose("Phone"));

        Assert.Equal("project manifest", File.ReadAllText(Manifest));
        Assert.False(File.Exists(Manifest + ".OLD"));
    }

    [Fact]
    public void RemoveALL_deletes_the_sample_folders_and_removes_only_its_installed_packages()
    {
        // Folders RemoveALL deletes; LoginXR is only emptied, and BaseLoad and MQTT are left as
        // they are.
        string[] folders = { "Immersal", "AVProPlayer", "GHZSDK", "TriLibXR", "OOBEPackage", "LiveKitRTC", "YiYanPackage" };
        foreach (string folder in folders.Concat(new[] { "LoginXR", "BaseLoad", "MQTT" })) Write($"Assets/{folder}/sample.txt", folder);
        foreach (string package in new[] { "jh.xr.engine", "com.unity.inputsystem", "com.other.package" }) Install(package);

        Run("BELTELIX/GHZXRLoadSamples/RemoveALL");

        foreach (string folder in folders) Assert.False(Directory.Exists("Assets/" + folder), folder);
        Assert.Empty(Directory.GetFileSystemEntries("Assets/LoginXR"));
        Assert.True(File.Exists("Assets/BaseLoad/sample.txt"));
        Assert.True(File.Exists("Assets/MQTT/sample.txt"));
        // GetDirectories returns relative paths with the "Packages/" prefix; only the unrelated
        // package survives.
        Assert.Equal(new[] { "Packages/com.other.package" }, Directory.GetDirectories("Packages"));
    }

    [Fact]
    public void PlayerSetDevices_swaps_the_sdk_and_copies_its_samples()
    {
        Install("jh.xr.engine");
        Install("com.ximmerse.xr");
        Install("com.beltelix.xr");

        Run("PlayerSetDevices.PlayerSet:Phone");

        Assert.Equal("Phone", GHZSDKSettings.loadSDKType);
        // Both older SDK packages are removed, while com.beltelix.xr stays so its samples can be
        // copied.
        Assert.Equal(new[] { "Packages/com.beltelix.xr" }, Directory.GetDirectories("Packages"));
        Assert.Equal(new[] { "com.unity.xr.arcore@4.2.8", "GHZSDKXR.git#XRSDK_Phone", "com.unity.xr.arfoundation@4.2.8" }, Requested());
        Assert.Equal(new[] { "Assets/GHZSDK/com.beltelix.xr" }, Directory.GetDirectories("Assets/GHZSDK"));
        Assert.True(File.Exists("Assets/GHZSDK/com.beltelix.xr/Demo/readme.txt"));
    }
}
