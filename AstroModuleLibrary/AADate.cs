using System;
using AstroModuleLibrary.Astrology;

namespace AstroModuleLibrary
{
    /// <summary>
    /// A moment as a Julian day, with the calendar (Julian or Gregorian) it is read in (Meeus ch. 7),
    /// plus the time-zone helpers of Calendrical Calculations.
    /// </summary>
    public class AADate
    {
        private double m_dblJulian;
        private bool m_bGregorianCalendar;

        public AADate()
        {
        }

        public AADate(double JD, bool bGregorianCalendar)
        {
            Set(JD, bGregorianCalendar);
        }

        public AADate(long Year, long Month, double Day, bool bGregorianCalendar)
        {
            Set(Year, Month, Day, 0, 0, 0, bGregorianCalendar);
        }

        public AADate(long Year, long Month, double Day, double Hour, double Minute, double Second, bool bGregorianCalendar)
        {
            Set(Year, Month, Day, Hour, Minute, Second, bGregorianCalendar);
        }

        public void Set(double JD, bool bGregorianCalendar)
        {
            m_dblJulian = JD;
            m_bGregorianCalendar = bGregorianCalendar;
        }

        public void Set(long Year, long Month, double Day, double Hour, double Minute, double Second, bool bGregorianCalendar)
        {
            Set(DateToJD(Year, Month, Day + Hour / 24 + Minute / 1440 + Second / 86400, bGregorianCalendar), bGregorianCalendar);
        }

        public double Julian() => m_dblJulian;

        public bool InGregorianCalendar() => m_bGregorianCalendar;

        /// <summary>
        /// The first Gregorian day, 1582 October 15, is JD 2299160.5.
        /// </summary>
        public static bool AfterPapalReform(double JD) => JD >= 2299160.5;

        public static bool AfterPapalReform(long Year, long Month, double Day) =>
            Year > 1582 || (Year == 1582 && (Month > 10 || (Month == 10 && Day >= 15)));

        /// <summary>
        /// Meeus (7.1); in the Julian calendar B = 0.
        /// </summary>
        private static double DateToJD(long Year, long Month, double Day, bool bGregorianCalendar)
        {
            if (Month < 3)
            {
                Year--;
                Month += 12;
            }
            double B = 0;
            if (bGregorianCalendar)
            {
                double A = Math.Floor(Year / 100.0);
                B = 2 - A + Math.Floor(A / 4);
            }
            return Math.Floor(365.25 * (Year + 4716)) + Math.Floor(30.6001 * (Month + 1)) + Day + B - 1524.5;
        }

        /// <summary>
        /// Calendar date from the Julian day (Meeus ch. 7), with the seconds since 0h rounded to the
        /// millisecond, so that 12h does not read as 11:59:59.999.
        /// </summary>
        private void GetDate(out long Year, out long Month, out long Day, out double Seconds)
        {
            double Z = Math.Floor(m_dblJulian + 0.5);
            Seconds = Math.Round((m_dblJulian + 0.5 - Z) * 86400, 3);
            if (Seconds >= 86400)
            {
                Z++;
                Seconds = 0;
            }
            double A = Z;
            if (m_bGregorianCalendar)
            {
                double alpha = Math.Floor((Z - 1867216.25) / 36524.25);
                A = Z + 1 + alpha - Math.Floor(alpha / 4);
            }
            double B = A + 1524;
            double C = Math.Floor((B - 122.1) / 365.25);
            double D = Math.Floor(365.25 * C);
            double E = Math.Floor((B - D) / 30.6001);
            Day = (long)(B - D - Math.Floor(30.6001 * E));
            Month = (long)(E < 14 ? E - 1 : E - 13);
            Year = (long)(Month > 2 ? C - 4716 : C - 4715);
        }

        public void Get(ref long Year, ref long Month, ref long Day, ref long Hour, ref long Minute, ref double Second)
        {
            GetDate(out Year, out Month, out Day, out double seconds);
            Hour = (long)(seconds / 3600);
            Minute = (long)((seconds - Hour * 3600) / 60);
            Second = seconds - Hour * 3600 - Minute * 60;
        }

        public long Year()
        {
            GetDate(out long year, out _, out _, out _);
            return year;
        }

        public long Month()
        {
            GetDate(out _, out long month, out _, out _);
            return month;
        }

        public long Day()
        {
            GetDate(out _, out _, out long day, out _);
            return day;
        }

        public long Hour()
        {
            long Y = 0, M = 0, D = 0, H = 0, Mi = 0;
            double S = 0;
            Get(ref Y, ref M, ref D, ref H, ref Mi, ref S);
            return H;
        }

        public long Minute()
        {
            long Y = 0, M = 0, D = 0, H = 0, Mi = 0;
            double S = 0;
            Get(ref Y, ref M, ref D, ref H, ref Mi, ref S);
            return Mi;
        }

        public double Second()
        {
            long Y = 0, M = 0, D = 0, H = 0, Mi = 0;
            double S = 0;
            Get(ref Y, ref M, ref D, ref H, ref Mi, ref S);
            return S;
        }

        /// <summary>
        /// 0 is Sunday (Meeus ch. 7: JD + 1.5 modulo 7 at 0h).
        /// </summary>
        public DayOfWeek DayOfWeek() => (DayOfWeek)(long)CoordinateTransformation.Mod(Math.Floor(m_dblJulian + 1.5), 7);

        private static bool IsLeap(long Year, bool bGregorianCalendar) =>
            bGregorianCalendar ? (Year % 4 == 0 && Year % 100 != 0) || Year % 400 == 0 : CoordinateTransformation.Mod(Year, 4) == 0;

        public long DaysInMonth()
        {
            GetDate(out long year, out long month, out _, out _);
            if (month == 2)
                return IsLeap(year, m_bGregorianCalendar) ? 29 : 28;
            return month == 4 || month == 6 || month == 9 || month == 11 ? 30 : 31;
        }

        /// <summary>
        /// The year plus the part of it elapsed, e.g. about 1987.5 at the start of July 1987.
        /// </summary>
        public double FractionalYear()
        {
            long year = Year();
            double start = DateToJD(year, 1, 1, m_bGregorianCalendar);
            double daysInYear = IsLeap(year, m_bGregorianCalendar) ? 366 : 365;
            return year + (m_dblJulian - start) / daysInYear;
        }

        /// <summary>
        /// Julian day of 0h of the civil day holding JD.
        /// </summary>
        public static double CivilMidnight(double JD) => Math.Floor(JD - 0.5) + 0.5;

        public static double StandardFromUniversal(double JD, double TimeZone) => JD + TimeZone / 24;

        public static double UniversalFromStandard(double JD, double TimeZone) => JD - TimeZone / 24;

        /// <summary>
        /// Local mean time to zone time (CC3). The longitude is west-positive, so local mean time
        /// runs behind universal time by Longitude/360 of a day.
        /// </summary>
        public static double StandardFromLocal(double JD, IGeoLocation Location) =>
            StandardFromUniversal(JD + Location.Longitude / 360, Location.TimeZoneOffset);

        public static double LocalFromStandard(double JD, IGeoLocation Location) =>
            UniversalFromStandard(JD, Location.TimeZoneOffset) - Location.Longitude / 360;
    }
}
