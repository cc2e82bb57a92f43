using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor;

/// <summary>
/// Does the Unity editor's part for the BELTELIX menus: run in a Unity project folder, it runs
/// each menu path given, in order, as one editor session, firing EditorApplication.delayCall after
/// each as the editor's next updates do. "PlayerSetDevices.PlayerSet:TYPE" does what a scene's
/// button does.
/// </summary>
public static class Program
{
    const string PlayerSetPrefix = "PlayerSetDevices.PlayerSet:";

    public static int Main(string[] args) => Run(args);

    public static int Run(params string[] args)
    {
        Dictionary<string, MethodInfo> menus = typeof(PlayerSetDevices).Assembly.GetTypes()
            .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(method => method.GetCustomAttribute<MenuItem>() != null)
            .ToDictionary(method => method.GetCustomAttribute<MenuItem>().menuItem);
        if (args.Length == 0) return Usage("no menu path given", menus);

        foreach (string arg in args)
        {
            if (arg.StartsWith(PlayerSetPrefix))
            {
                string type = arg.Substring(PlayerSetPrefix.Length);
                Report(() => new PlayerSetDevices().PlayerSet(type));
            }
            else if (menus.TryGetValue(arg, out MethodInfo method))
            {
                Report(() => method.Invoke(null, null));
            }
            else
            {
                return Usage("unknown menu path: " + arg, menus);
            }
            while (EditorApplication.delayCall != null)
            {
                Delegate[] callbacks = EditorApplication.delayCall.GetInvocationList();
                EditorApplication.delayCall = null;
                foreach (EditorApplication.CallbackFunction callback in callbacks) Report(() => callback());
            }
        }
        return 0;
    }

    /// <summary>Prints an exception as the editor's console shows it, and goes on.</summary>
    static void Report(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
        }
    }

    static int Usage(string error, Dictionary<string, MethodInfo> menus)
    {
        Console.Error.WriteLine(error);
        Console.Error.WriteLine("Menu paths:");
        foreach (string path in menus.Keys.OrderBy(path => path, StringComparer.Ordinal)) Console.Error.WriteLine("  " + path);
        Console.Error.WriteLine("  " + PlayerSetPrefix + "TYPE");
        return 1;
    }
}
