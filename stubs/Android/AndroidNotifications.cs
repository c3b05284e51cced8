// Stand-in for the Android local-notification plug-in (Assets.External_Assets.NotificationsAndroid; no Android device here): scheduled notifications are kept in a list and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.NotificationsAndroid
{
    public class ScheduledNotification
    {
        public int Id;
        public long DelaySeconds;
        public string Title;
        public string Message;
    }

    public static class AndroidLocalNotification
    {
        // The notifications now scheduled, in the order they were sent.
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        // A new notification with the id of a scheduled one replaces it, as on Android. Nothing is scheduled when enabled is false.
        public static void SendNotificationBasic(int id, long delaySeconds, string title, string message, bool enabled)
        {
            if (!enabled)
            {
                Debug.Log("[Android stand-in] notification " + id + " not scheduled (disabled)");
                return;
            }
            Scheduled.RemoveAll(n => n.Id == id);
            Scheduled.Add(new ScheduledNotification { Id = id, DelaySeconds = delaySeconds, Title = title, Message = message });
            Debug.Log("[Android stand-in] notification " + id + " in " + delaySeconds + " s: " + title + " / " + message);
        }

        public static void CancelNotification(int id, bool supported)
        {
            if (!supported)
                return;
            if (Scheduled.RemoveAll(n => n.Id == id) > 0)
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
