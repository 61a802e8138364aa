/*
 * Reads the current server date and time, returning the weekday numbered Monday 1 to Sunday 7, or
 * seconds since midnight.
 */
using System;
using Ark;
using LitJson;

namespace World
{
    public class TimeHelper
    {
        public TimeHelper() { }

        public static int GetDayOfWeek()
        {
            DateTime now = ServerTime.Instance().GetDateTime();
            if (now.DayOfWeek == 0)
            {
                return 7;
            }
            return (int)now.DayOfWeek;
        }

        public static int GetSecondsOfDay()
        {
            DateTime now = ServerTime.Instance().GetDateTime();
            // For example, 01:02:03 gives 3723.
            return now.Hour * 3600 + now.Minute * 60 + now.Second;
        }
    }
}
