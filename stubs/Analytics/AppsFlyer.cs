// Stand-in for the AppsFlyer Unity plug-in (not available here): takes the keys and initialises, writing to the console.
using UnityEngine;

public class AppsFlyer
{
    private static string s_appId;

    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appleAppId)
    {
        s_appId = appleAppId;
    }

    public static void init(string key)
    {
        Debug.Log("AppsFlyer init: app " + s_appId);
    }

    public static void loadConversionData(string callbackObject)
    {
        Debug.Log("AppsFlyer conversion data requested for " + callbackObject);
    }
}
