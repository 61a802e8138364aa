/*
 * Formats a countdown in seconds as text through one shared instance. GetRemainTimeText splits the
 * seconds into hours, minutes and seconds and picks a layout from the show type. For the units
 * layout it hands off to UnitsText, which rebuilds its text in one StringBuilder kept on the
 * instance.
 */
namespace Engine
{
    using System.Text;
    using Engine.UI;

    /// <summary>
    /// Turns a remaining time in seconds into display text in one of the DigitCountDownShowType forms.
    /// </summary>
    public class TimeParser
    {
        private static TimeParser sInstance;
        private readonly StringBuilder mBuilder = new StringBuilder();

        public static TimeParser Instance()
        {
            return sInstance ?? (sInstance = new TimeParser());
        }

        /// <summary>
        /// omitZero leaves out the leading parts that are zero (hours in Clock, units in Units); a
        /// negative time shows as zero.
        /// </summary>
        public string GetRemainTimeText(int showType, int seconds, bool omitZero)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            // hours is the full count and does not wrap at 24: 90061 seconds gives hours 25,
            // minutes 1 and secs 1.
            int hours = seconds / 3600;
            int minutes = seconds / 60 % 60;
            int secs = seconds % 60;
            switch ((DigitCountDownShowType)showType)
            {
                case DigitCountDownShowType.ClockFixed:
                    return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, secs);
                case DigitCountDownShowType.Units:
                    return UnitsText(seconds, omitZero);
                case DigitCountDownShowType.SecondFixed:
                    return seconds + GlobalVar.SECOND;
                case DigitCountDownShowType.DayClock:
                    // The day count is taken from whole days and the clock wraps hours at 24, so
                    // 90061 seconds shows as 1, the day word, then 01:01:01.
                    return string.Format("{0}{1}{2:D2}:{3:D2}:{4:D2}", seconds / 86400, GlobalVar.DAY, hours % 24, minutes, secs);
                default:
                    // Any other show type uses a clock whose hours are unpadded and may pass 24.
                    // With omitZero and under an hour, 125 seconds gives 2:05.
                    if (hours > 0 || !omitZero)
                    {
                        return string.Format("{0}:{1:D2}:{2:D2}", hours, minutes, secs);
                    }
                    return string.Format("{0}:{1:D2}", minutes, secs);
            }
        }

        private string UnitsText(int seconds, bool omitZero)
        {
            int[] values = { seconds / 86400, seconds / 3600 % 24, seconds / 60 % 60, seconds % 60 };
            string[] words = { GlobalVar.DAY, GlobalVar.HOUR, GlobalVar.MINUTE, GlobalVar.SECOND };
            mBuilder.Length = 0;
            for (int i = 0; i < values.Length; i++)
            {
                // Leading zero units are skipped only while nothing has been written yet, and
                // seconds are never skipped. With omitZero, 125 seconds gives 2, the minute word,
                // 5, the second word, and 0 seconds still shows as 0 and the second word.
                if (omitZero && mBuilder.Length == 0 && values[i] == 0 && i < values.Length - 1)
                {
                    continue;
                }
                mBuilder.Append(values[i]).Append(words[i]);
            }
            return mBuilder.ToString();
        }
    }
}
