using System;
using System.Globalization;

namespace NorbeRo
{
    public static class TimeFuncs
    {
        /// <summary>
        /// One fixed, culture-independent form, so what is written on one machine reads back on
        /// any other.
        /// </summary>
        const string LONG_DATE_AND_TIME_withMsecs_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// E.g. 7 March 2024, 14:05:09 and 42 ms gives "2024-03-07 14:05:09.042".
        /// </summary>
        public static string GetLongDataAndTimeStr_withMsecs(DateTime dateTime)
        {
            return dateTime.ToString(LONG_DATE_AND_TIME_withMsecs_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads back what GetLongDataAndTimeStr_withMsecs wrote; false for any other text.
        /// </summary>
        public static bool StringToDateTime(string dateTimeStr, out DateTime dateTime)
        {
            return DateTime.TryParseExact(dateTimeStr, LONG_DATE_AND_TIME_withMsecs_FORMAT,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
        }
    }
}
