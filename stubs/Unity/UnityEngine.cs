// Plain stand-in for the Unity engine's API, not Unity itself: it holds only the members that
// src/ calls. Logs go to the console, settings are kept in UnityStandIn.Kept, and a coroutine
// runs to its end as soon as it is started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>What the stand-in keeps of the settings it is given and the packages it is asked to add.</summary>
public static class UnityStandIn
{
    public static readonly Dictionary<string, object> Kept = new Dictionary<string, object>();
    public static readonly List<string> Requested = new List<string>();

    internal static void Keep(string name, object value)
    {
        Kept[name] = value;
        string shown = value is IEnumerable items && !(value is string) ? string.Join(", ", items.Cast<object>()) : Convert.ToString(value);
        Console.WriteLine(name + " = " + shown);
    }
}

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) => UnityStandIn.Keep("QualitySettings.qualityLevel", index);
    }

    public class MonoBehaviour
    {
        /// <summary>Runs the coroutine to its end at once; a yielded IEnumerator runs nested.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested) StartCoroutine(nested);
            }
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    /// <summary>Empty: src/ only names it in an alias.</summary>
    public class Material { }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { OpenGLES3 }
}

namespace UnityEngine.Networking
{
    /// <summary>Empty: src/ only names this namespace in a using directive.</summary>
    public class NamespaceAnchor { }
}
