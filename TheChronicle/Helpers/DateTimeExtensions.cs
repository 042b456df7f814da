using Java.Text;
using Java.Util;
using System;

namespace TheChronicle.Helpers
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Uses the device's default calendar and time zone, so the same DateTime gives a different
        /// instant on devices in different zones.
        /// </summary>
        public static Date DateTimeToNativeDate(this DateTime date)
        {
            Calendar nativeDate = Calendar.Instance;
            // Java Calendar months are zero-based, so a .NET month of 3 (March) becomes 2.
            nativeDate.Set(date.Year, date.Month - 1, date.Day, date.Hour, date.Minute, date.Second);
            return nativeDate.Time;
        }

        /// <summary>
        /// Formats the instant in the device's default zone, then parses the text back, so the
        /// result holds local wall-clock time.
        /// </summary>
        public static DateTime NativeDateToDateTime(this Date date)
        {
            string s = new SimpleDateFormat("yyyy-MM-dd HH:mm:ss").Format(date);
            // A null provider means the current culture does the parsing; the string has no
            // offset, so .DateTime returns the clock time as written.
            return DateTimeOffset.Parse(s, null, System.Globalization.DateTimeStyles.None).DateTime;
        }

        /// <summary>
        /// Метод для перевода времени в указанный часовой пояс
        /// </summary>
        /// <param name="date">Время которое требуется перевести</param>
        /// <param name="fromTZ">Часовой пояс с которого требуется выполнить перевод времени</param>
        /// <param name="toTZ">Часовой пояс в который требуется выполнить перевод времени</param>
        /// <returns>Переведённое имя в указанный часовой пояс </returns>
        public static Date ConvertTimeZone(Date date, Java.Util.TimeZone fromTZ, Java.Util.TimeZone toTZ)
        {
            long fromTZDst = 0;
            if (fromTZ.InDaylightTime(date))
            {
                fromTZDst = fromTZ.DSTSavings;
            }

            long fromTZOffset = fromTZ.RawOffset + fromTZDst;

            long toTZDst = 0;
            if (toTZ.InDaylightTime(date))
            {
                toTZDst = toTZ.DSTSavings;
            }
            long toTZOffset = toTZ.RawOffset + toTZDst;

            // Only the millisecond value is shifted; a Java Date has no zone of its own.
            return new Date(date.Time + (toTZOffset - fromTZOffset));
        }
    }
}
