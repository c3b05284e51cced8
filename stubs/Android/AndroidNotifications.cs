// Stand-in for the Android local-notification plug-in (Assets.External_Assets.NotificationsAndroid; no Android device here): the ids of scheduled notifications are kept and each is logged.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.NotificationsAndroid
{
    public static class AndroidLocalNotification
    {
        // The ids of the notifications now scheduled.
        static readonly HashSet<int> scheduled = new HashSet<int>();

        // A new notification with the id of a scheduled one replaces it, as on Android. Nothing is scheduled when enabled is false.
        public static void SendNotificationBasic(int id, long delaySeconds, string title, string message, bool enabled)
        {
            if (!enabled)
            {
                Debug.Log("[Android stand-in] notification " + id + " not scheduled (disabled)");
                return;
            }
            scheduled.Add(id);
            Debug.Log("[Android stand-in] notification " + id + " in " + delaySeconds + " s: " + title + " / " + message);
        }

        public static void CancelNotification(int id, bool supported)
        {
            if (!supported)
                return;
            if (scheduled.Remove(id))
                Debug.Log("[Android stand-in] notification " + id + " cancelled");
        }
    }

    public static class AndroidHelper
    {
        // The stand-in plays a current Android device (API level 28).
        public static int GetSdkLevel()
        {
            return 28;
        }
    }
}
