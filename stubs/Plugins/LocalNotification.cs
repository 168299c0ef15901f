// Stand-in for the company library's local notifications (Android): it keeps what is scheduled.
namespace JALNEDOR
{
    public static class LocalNotification
    {
        /// <summary>Schedules notification id to show title and message delaySeconds from now.</summary>
        public static void SetNotificationAndroid(int id, string title, string message, string largeIcon, string smallIcon, int delaySeconds, bool sound)
        {
            throw new System.NotImplementedException("GAP #12");
        }

        public static void CancelAllLocalNotifications()
        {
            throw new System.NotImplementedException("GAP #12");
        }
    }
}
