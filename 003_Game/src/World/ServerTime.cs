using System;
using System.Collections.Generic;

namespace World
{
    /// <summary>
    /// 服务器时间: the server's clock (Unix seconds) as last told, moved on by each frame's update.
    /// Dates are in the server's time zone; listeners hear each minute, day and month that passes.
    /// </summary>
    public class ServerTime : WorldSingleton<ServerTime>
    {
        /// <summary>
        /// Time 0 of the server clock, 1970-01-01 UTC.
        /// </summary>
        public readonly DateTime hdd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private int m_serverTime;
        private double m_elapsed;
        private int m_timeZone;
        private DateTime m_last;
        private List<IGameTimeListener> m_listeners = new List<IGameTimeListener>();

        public void PluginListener(IGameTimeListener listener)
        {
            if (!m_listeners.Contains(listener))
                m_listeners.Add(listener);
        }

        public void SetServerTime(int serverTime)
        {
            m_serverTime = serverTime;
            m_elapsed = 0;
        }

        /// <summary>
        /// Seconds the server's local time is ahead of UTC (28800 for UTC+8).
        /// </summary>
        public void SetServerTimeZone(int timeZone)
        {
            m_timeZone = timeZone;
        }

        public override void Update(float dt)
        {
            if (m_serverTime == 0)
                return;
            m_elapsed += dt;
            DateTime now = GetDateTime();
            DateTime last = m_last;
            m_last = now;
            if (last == default(DateTime) || (now - last).Ticks < 0)
                return;
            bool minute = now.Minute != last.Minute || now - last >= TimeSpan.FromMinutes(1);
            bool day = now.Date != last.Date;
            bool month = now.Month != last.Month || now.Year != last.Year;
            IGameTimeListener[] listeners = m_listeners.ToArray();
            foreach (IGameTimeListener l in listeners)
            {
                if (minute) l.OnMinutePass();
                if (day) l.OnDayPass();
                if (month) l.OnMonthPass();
            }
        }

        public int GetRealTime()
        {
            return m_serverTime + (int)m_elapsed;
        }

        /// <summary>
        /// Seconds from now to time; 0 or less once it has passed.
        /// </summary>
        public int GetRemainTime(int time)
        {
            return time - GetRealTime();
        }

        public uint GetTickCount()
        {
            return (uint)Environment.TickCount;
        }

        public DateTime GetDateTime()
        {
            return GetDateTime(GetRealTime());
        }

        private DateTime GetDateTime(int time)
        {
            return new DateTime(hdd.AddSeconds((double)time + m_timeZone).Ticks, DateTimeKind.Unspecified);
        }

        public string FormatTime(string format, int time)
        {
            return GetDateTime(time).ToString(format);
        }

        public int GetSecondOfDay()
        {
            return (int)GetDateTime().TimeOfDay.TotalSeconds;
        }

        /// <summary>
        /// 1 for Monday through 7 for Sunday.
        /// </summary>
        public int GetWeekDay()
        {
            int day = (int)GetDateTime().DayOfWeek;
            return day == 0 ? 7 : day;
        }

        /// <summary>
        /// Seconds since Monday 00:00.
        /// </summary>
        public int GetSecondOfWeek()
        {
            return (GetWeekDay() - 1) * 86400 + GetSecondOfDay();
        }

        public int GetSecondOfMonth()
        {
            return (GetDateTime().Day - 1) * 86400 + GetSecondOfDay();
        }

        public int GetMonthDays()
        {
            DateTime now = GetDateTime();
            return DateTime.DaysInMonth(now.Year, now.Month);
        }

        public bool IsInToday(int time)
        {
            return GetDateTime(time).Date == GetDateTime().Date;
        }

        /// <summary>
        /// The time of 00:00 on the day time falls in.
        /// </summary>
        public int GetDayZeroTime(int time)
        {
            return time - (int)GetDateTime(time).TimeOfDay.TotalSeconds;
        }
    }
}
