// Plain stand-in for the Unity editor's Package Manager, not Unity's own: it holds only the
// members that src/ calls. An installed package is a folder Packages/NAME of the project; every
// request is complete as soon as it is made; packages to add are printed and recorded in
// UnityStandIn.Requested, since no registry or git server is reached from here.
using System;
using System.IO;
using UnityEditor.PackageManager.Requests;

namespace UnityEditor.PackageManager
{
    public enum StatusCode { Success, Failure }

    public class Error
    {
        public string message { get; }

        internal Error(string message) => this.message = message;
    }

    public class PackageInfo
    {
        public string name { get; }
        public string assetPath { get; }

        internal PackageInfo(string name)
        {
            this.name = name;
            assetPath = "Packages/" + name;
        }
    }

    public static class Client
    {
        public static ListRequest List(bool offlineMode = false)
        {
            string[] folders = Directory.Exists("Packages") ? Directory.GetDirectories("Packages") : new string[0];
            Array.Sort(folders, StringComparer.Ordinal);
            var packages = Array.ConvertAll(folders, folder => new PackageInfo(Path.GetFileName(folder)));
            return new ListRequest { Result = packages };
        }

        public static RemoveRequest Remove(string packageName)
        {
            if (FileUtil.DeleteFileOrDirectory("Packages/" + packageName)) return new RemoveRequest();
            return new RemoveRequest { Status = StatusCode.Failure, Error = new Error("Cannot remove " + packageName + ": it is not installed in this project") };
        }

        public static AddAndRemoveRequest AddAndRemove(string[] packagesToAdd = null, string[] packagesToRemove = null)
        {
            if (Array.IndexOf(packagesToAdd ?? new string[0], null) >= 0)
                return new AddAndRemoveRequest { Status = StatusCode.Failure, Error = new Error("A package to add has no identifier") };
            foreach (string name in packagesToRemove ?? new string[0]) Remove(name);
            foreach (string id in packagesToAdd ?? new string[0])
            {
                UnityStandIn.Requested.Add(id);
                Console.WriteLine("Package Manager: install requested, not fetched here: " + id);
            }
            return new AddAndRemoveRequest();
        }
    }
}

namespace UnityEditor.PackageManager.Requests
{
    public class Request
    {
        public bool IsCompleted => true;
        public StatusCode Status { get; internal set; } = StatusCode.Success;
        public Error Error { get; internal set; }
    }

    public class ListRequest : Request
    {
        public PackageInfo[] Result { get; internal set; }
    }

    public class RemoveRequest : Request { }

    public class AddAndRemoveRequest : Request { }
}

namespace UnityEditor.PackageManager.UI
{
    /// <summary>Empty: src/ only names this namespace in a using directive.</summary>
    public class NamespaceAnchor { }
}
