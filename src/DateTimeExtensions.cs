using System;

namespace DateTimeExtensions
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// The date and time as KIF and CSA headers write them: 2019/03/30 10:05:00.
        /// </summary>
        public static string ToPattern(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy/MM/dd HH:mm:ss");
        }
    }
}
