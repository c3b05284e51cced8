// Stand-in for the Google Analytics V4 Unity plug-in's GoogleAnalyticsV4 component (not available here): starts a session and writes hits to the console.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string androidTrackingCode;
    public string IOSTrackingCode;
    public string otherTrackingCode;
    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;
    public bool dryRun;

    public void StartSession()
    {
        Debug.Log("GoogleAnalytics session start: " + productName + " " + bundleVersion);
    }

    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalytics screen: " + title);
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Debug.Log("GoogleAnalytics exception" + (isFatal ? " (fatal)" : "") + ": " + exceptionDescription);
    }
}
