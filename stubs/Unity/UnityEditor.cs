// Plain stand-in for the Unity editor's API, not Unity itself: it holds only the members that
// src/ calls. The Unity project is the working directory, settings are kept in
// UnityStandIn.Kept and printed, and delayCall is fired by the program that hosts the menus.
using System;
using System.IO;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MenuItem : Attribute
    {
        public string menuItem;

        public MenuItem(string itemName) => menuItem = itemName;
    }

    public static class FileUtil
    {
        /// <summary>Deletes a file or a whole folder; false when the path isn't there.</summary>
        public static bool DeleteFileOrDirectory(string path)
        {
            if (File.Exists(path)) File.Delete(path);
            else if (Directory.Exists(path)) Directory.Delete(path, true);
            else return false;
            return true;
        }

        /// <summary>Copies a file or a whole folder to a destination that must not be there yet, in a folder that must be.</summary>
        public static void CopyFileOrDirectory(string source, string dest)
        {
            if (File.Exists(dest) || Directory.Exists(dest)) throw new IOException(dest + " is already there");
            string parent = Path.GetDirectoryName(dest);
            if (parent != "" && !Directory.Exists(parent)) throw new IOException(parent + " is not there");
            if (File.Exists(source)) File.Copy(source, dest);
            else if (Directory.Exists(source)) CopyDirectory(source, dest);
            else throw new IOException(source + " is not there");
        }

        static void CopyDirectory(string source, string dest)
        {
            Directory.CreateDirectory(dest);
            foreach (string file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(dest, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(source)) CopyDirectory(dir, Path.Combine(dest, Path.GetFileName(dir)));
        }
    }

    public static class AssetDatabase
    {
        /// <summary>Does nothing: there is no asset database here.</summary>
        public static void Refresh() { }
    }

    public static class EditorApplication
    {
        public delegate void CallbackFunction();

        /// <summary>Run by the host on its next updates.</summary>
        public static CallbackFunction delayCall;
    }

    public static class EditorSettings
    {
        public static SerializationMode serializationMode { set => UnityStandIn.Keep("EditorSettings.serializationMode", value); }
    }

    public static class PlayerSettings
    {
        public static class Android
        {
            public static AndroidSdkVersions minSdkVersion { set => UnityStandIn.Keep("PlayerSettings.Android.minSdkVersion", value); }
            public static AndroidSdkVersions targetSdkVersion { set => UnityStandIn.Keep("PlayerSettings.Android.targetSdkVersion", value); }
            public static AndroidArchitecture targetArchitectures { set => UnityStandIn.Keep("PlayerSettings.Android.targetArchitectures", value); }
        }

        public static UIOrientation defaultInterfaceOrientation { set => UnityStandIn.Keep("PlayerSettings.defaultInterfaceOrientation", value); }

        public static void SetApiCompatibilityLevel(BuildTargetGroup group, ApiCompatibilityLevel level) => UnityStandIn.Keep("PlayerSettings.ApiCompatibilityLevel(" + group + ")", level);

        public static void SetMobileMTRendering(BuildTargetGroup group, bool enable) => UnityStandIn.Keep("PlayerSettings.MobileMTRendering(" + group + ")", enable);

        public static void SetUseDefaultGraphicsAPIs(BuildTarget platform, bool automatic) => UnityStandIn.Keep("PlayerSettings.UseDefaultGraphicsAPIs(" + platform + ")", automatic);

        public static void SetGraphicsAPIs(BuildTarget platform, UnityEngine.Rendering.GraphicsDeviceType[] apis) => UnityStandIn.Keep("PlayerSettings.GraphicsAPIs(" + platform + ")", apis);

        public static void SetScriptingBackend(BuildTargetGroup group, ScriptingImplementation backend) => UnityStandIn.Keep("PlayerSettings.ScriptingBackend(" + group + ")", backend);

        /// <summary>Non-public, as the code reaches it by reflection.</summary>
        static void SetBatchingForPlatform(BuildTarget platform, int staticBatching, int dynamicBatching) => UnityStandIn.Keep("PlayerSettings.Batching(" + platform + ")", new[] { staticBatching, dynamicBatching });
    }

    public enum BuildTarget { Android }

    public enum BuildTargetGroup { Android }

    public enum AndroidSdkVersions { AndroidApiLevelAuto, AndroidApiLevel26, AndroidApiLevel28 }

    public enum AndroidArchitecture { ARMv7, ARM64 }

    public enum UIOrientation { Portrait, LandscapeLeft }

    public enum ApiCompatibilityLevel { NET_Unity_4_8 }

    public enum ScriptingImplementation { IL2CPP }

    public enum SerializationMode { ForceText }
}

namespace UnityEditor.Networking
{
    /// <summary>Empty: src/ only names this namespace in a using directive.</summary>
    public class NamespaceAnchor { }
}
