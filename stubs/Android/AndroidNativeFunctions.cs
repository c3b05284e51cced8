// Stand-in for the "Android Native Functions" plug-in (global AndroidNativeFunctions; no Android device here): toast logs, the clipboard is kept in memory, no other app is installed.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class AndroidNativeFunctions
{
    // What SetClipboard last put on the clipboard (read back by tests).
    public static string ClipboardText { get; private set; }

    // The device's advertising id: stable per device (derived from SystemInfo.deviceUniqueIdentifier).
    public static string AndroidAdvertisementId()
    {
        var hash = MD5.HashData(Encoding.UTF8.GetBytes("advertising-id:" + SystemInfo.deviceUniqueIdentifier));
        return new Guid(hash).ToString();
    }

    public static bool isInstalledApp(string packageName)
    {
        Debug.Log("[Android stand-in] isInstalledApp " + packageName + ": not installed");
        return false;
    }

    public static void SetClipboard(string text)
    {
        Debug.Log("[Android stand-in] clipboard: " + text);
        ClipboardText = text;
    }

    public static void ShowToast(string message)
    {
        Debug.Log("[Android stand-in] toast: " + message);
    }
}
