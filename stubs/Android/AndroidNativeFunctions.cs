// Stand-in for the "Android Native Functions" plug-in (global AndroidNativeFunctions; no Android device here): toast and clipboard log, the other apps installed are the package names listed in "installed_apps.txt" in Engine.DataPath (none unless a test writes it).
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class AndroidNativeFunctions
{
    // The device's advertising id: stable per device (derived from SystemInfo.deviceUniqueIdentifier).
    public static string AndroidAdvertisementId()
    {
        var hash = MD5.HashData(Encoding.UTF8.GetBytes("advertising-id:" + SystemInfo.deviceUniqueIdentifier));
        return new Guid(hash).ToString();
    }

    public static bool isInstalledApp(string packageName)
    {
        string file = System.IO.Path.Combine(Engine.DataPath, "installed_apps.txt");
        bool installed = System.IO.File.Exists(file) && Array.IndexOf(System.IO.File.ReadAllLines(file), packageName) >= 0;
        Debug.Log("[Android stand-in] isInstalledApp " + packageName + ": " + (installed ? "installed" : "not installed"));
        return installed;
    }

    public static void SetClipboard(string text)
    {
        Debug.Log("[Android stand-in] clipboard: " + text);
    }

    public static void ShowToast(string message)
    {
        Debug.Log("[Android stand-in] toast: " + message);
    }
}
