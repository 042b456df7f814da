using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Hours, minutes and seconds (Practical Astronomy with your Calculator or Spreadsheet).
    /// </summary>
    public static class DateTransformation
    {
        public static double HMSDH(double Hours, double Minutes, double Seconds)
        {
            double dh = Math.Abs(Hours) + Math.Abs(Minutes) / 60 + Math.Abs(Seconds) / 3600;
            return Hours < 0 || Minutes < 0 || Seconds < 0 ? -dh : dh;
        }

        /// <summary>
        /// Seconds of |DH| rounded to 1/100 s; 60 s carries into the minute.
        /// </summary>
        private static double RoundedSeconds(double DH, out double Seconds)
        {
            double total = Math.Abs(DH) * 3600;
            Seconds = Math.Round(total - 60 * Math.Floor(total / 60), 2);
            if (Seconds == 60)
            {
                Seconds = 0;
                total += 60;
            }
            return total;
        }

        /// <summary>
        /// Whole hours, with the sign of DH.
        /// </summary>
        public static double DHHour(double DH)
        {
            double hours = Math.Floor(RoundedSeconds(DH, out _) / 3600);
            return DH < 0 ? -hours : hours;
        }

        public static double DHMin(double DH) => Math.Floor(RoundedSeconds(DH, out _) / 60) % 60;

        public static double DHSec(double DH)
        {
            RoundedSeconds(DH, out double seconds);
            return seconds;
        }

        /// <summary>
        /// Local civil time and date to the Julian day of the instant in UT; DaylightSaving and
        /// ZoneCorrection in hours, east of Greenwich positive.
        /// </summary>
        public static double LctJDE(double LctHours, double LctMinutes, double LctSeconds, double DaylightSaving, double ZoneCorrection, double Day, double Month, double Year)
        {
            double ut = HMSDH(LctHours, LctMinutes, LctSeconds) - DaylightSaving - ZoneCorrection;
            return new AADate((long)Year, (long)Month, Day, AADate.AfterPapalReform((long)Year, (long)Month, Day)).Julian() + ut / 24;
        }
    }
}
