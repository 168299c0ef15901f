// Stand-in for the company library's local notifications (Android): nothing is shown; it keeps
// what is scheduled.
using System.Collections.Generic;

namespace JALNEDOR
{
    public static class LocalNotification
    {
        /// <summary>The notifications scheduled, by id: "title: message (in N s)".</summary>
        public static SortedDictionary<int, string> Scheduled = new SortedDictionary<int, string>();

        /// <summary>Schedules notification id to show title and message delaySeconds from now; it replaces one of the same id.</summary>
        public static void SetNotificationAndroid(int id, string title, string message, string largeIcon, string smallIcon, int delaySeconds, bool sound)
        {
            Scheduled[id] = title + ": " + message + " (in " + delaySeconds + " s)";
        }

        public static void CancelAllLocalNotifications()
        {
            Scheduled.Clear();
        }
    }
}
