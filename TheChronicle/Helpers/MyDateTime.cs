/*
 * Turns DateTime values, Julian Day numbers and decimal durations into display strings in the
 * app's selected language. The language comes from LocaleManager's stored choice and is turned
 * into .NET cultures here: neutral ones for reading date patterns, specific ones for formatting.
 * Julian Days are read with AADate, and AADate.AfterPapalReform picks the calendar. Gregorian days
 * go through DateTime and culture patterns, while earlier days are assembled by hand from month
 * names or zero-padded numbers. Duration strings take their unit labels from the Android string
 * resources passed in.
 */
using Android.Content.Res;
using AstroModuleLibrary;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TheChronicle.Helpers
{
    internal class MyDateTime
    {
        /// <summary>
        /// Chooses month-first or day-first order from the neutral culture's long date pattern. A
        /// pattern containing "MMMM d, yyyy" gives "month day, year"; anything else gives "day
        /// month year". Month names come from the current thread culture, since String.Format gets
        /// no format provider.
        /// </summary>
        public static string GetStringDate(DateTime localDate)
        {
            var curCulture = new CultureInfo(LocaleManager.GetCurrentLocale.Language, false);

            if (curCulture.DateTimeFormat.LongDatePattern.Contains("MMMM d, yyyy"))
            {
                return String.Format("{0:MMMM d, yyyy}", localDate);
            }
            else
            {
                return String.Format("{0:d MMMM yyyy}", localDate);
            }
        }
        public static string GetStringTime(DateTime localTime, bool bLongTimeFormat = false)
        {
            var curLocale = LocaleManager.GetCurrentLocale;

            if (bLongTimeFormat)
            {
                // "T" is the culture's long time pattern with seconds, and "t" is the short one.
                return localTime.ToString("T", CultureInfo.CreateSpecificCulture(curLocale.Language));
            }
            else
            {
                return localTime.ToString("t", CultureInfo.CreateSpecificCulture(curLocale.Language));
            }
        }

        public static string DateTime_To_LongStringDate(DateTime localDate)
        {
            var curLocale = LocaleManager.GetCurrentLocale;

            string sTime = "";
            // Russian and Ukrainian get a fixed 24-hour time with seconds; other languages use
            // their culture's long time pattern.
            if (new Regex("ru|uk").IsMatch(curLocale.Language))
            {
                sTime = String.Format("{0:HH:mm:ss}", localDate);
            }
            else
            {
                sTime = localDate.ToString("T", CultureInfo.CreateSpecificCulture(curLocale.Language));
            }

            var curCulture = new CultureInfo(curLocale.Language, false);
            string backDatePattern = curCulture.DateTimeFormat.ShortDatePattern;

            // The date part uses the neutral culture's short date pattern, formatted with the
            // specific culture's names and separators.
            return localDate.ToString(backDatePattern, CultureInfo.CreateSpecificCulture(curLocale.Language)) + " " + sTime;
        }

        // JD to Local Date/Time string
        public static string JD_To_StringDayAndMonth(double JD, bool bLongMonthName = false)
        {
            var curLocale = LocaleManager.GetCurrentLocale;
            DateTimeFormatInfo dtfi = CultureInfo.CreateSpecificCulture(curLocale.Language).DateTimeFormat;

            // Dates after the reform are read as Gregorian and go through DateTime. Earlier ones
            // are read in the Julian calendar and never reach DateTime, whose constructor would
            // take the fields as Gregorian.
            bool bAfterPapalReform = AADate.AfterPapalReform(JD);
            AADate d = new AADate(JD, bAfterPapalReform);
            long yr = 0;
            long mo = 0;
            long dy = 0;
            long hr = 0;
            long mn = 0;
            double sc = 0.0;
            d.Get(ref yr, ref mo, ref dy, ref hr, ref mn, ref sc);
            string sDayMonthFormat = dtfi.MonthDayPattern;

            if (bAfterPapalReform)
            {
                // The cast truncates seconds, e.g. 59.9 becomes 59, which keeps them in the range
                // DateTime accepts.
                DateTime dt = new DateTime((int)yr, (int)mo, (int)dy, (int)hr, (int)mn, (int)sc);
                if (bLongMonthName)
                {
                    // "m" is the culture's month-day pattern with the full month name.
                    var sDate = dt.ToString("m", CultureInfo.CreateSpecificCulture(curLocale.Language));
                    return sDate;
                }
                else
                {
                    string sResult;

                    // The short form mirrors the culture's month-day order with abbreviated names:
                    // "Mar 5" when the pattern has "MMMM d", and "5 Mar" otherwise. The names come
                    // from the current thread culture.
                    if (sDayMonthFormat.Contains("MMMM d"))
                    {
                        sResult = String.Format("{0:MMM d}", dt);
                    }
                    else
                    {
                        sResult = String.Format("{0:d MMM}", dt);
                    }

                    return sResult;
                }
            }
            else
            {
                string sMonth;

                if (bLongMonthName)
                {
                    // Here the month names come from the selected culture's own tables, and the
                    // order follows the same "MMMM d" test as the Gregorian branch.
                    sMonth = dtfi.GetMonthName((int)mo);

                    if (sDayMonthFormat.Contains("MMMM d"))
                    {
                        return sMonth + " " + dy.ToString();
                    }
                    else
                    {
                        return dy.ToString() + " " + sMonth;
                    }
                }
                else
                {
                    sMonth = dtfi.GetAbbreviatedMonthName((int)mo);

                    if (sDayMonthFormat.Contains("MMMM d"))
                    {
                        return sMonth + " " + dy.ToString();
                    }
                    else
                    {
                        return dy.ToString() + " " + sMonth;
                    }
                }
            }
        }

        public static string JD_To_StringDayOfWeek(double JD, bool bLongDayName)
        {
            DateTimeFormatInfo dtfi = CultureInfo.CreateSpecificCulture(LocaleManager.GetCurrentLocale.Language).DateTimeFormat;

            bool bAfterPapalReform = AADate.AfterPapalReform(JD);
            AADate d = new AADate(JD, bAfterPapalReform);
            if (bLongDayName)
                return dtfi.GetDayName(d.DayOfWeek()).UppercaseFirst();
            else
                return dtfi.GetAbbreviatedDayName(d.DayOfWeek());
        }

        public static string DateJD_To_ShortStringDate(double JD)
        {
            var curLocale = LocaleManager.GetCurrentLocale;

            // Read as Gregorian, as the DateTime it becomes and the DateTime its callers' JD came
            // from. The year must lie within 1..9999 or the constructor throws.
            AADate d = new AADate(JD, true);

            DateTime gmtDtUt = new DateTime((int)d.Year(), (int)d.Month(), (int)d.Day(),
                (int)d.Hour(), (int)d.Minute(), (int)d.Second());

            string sTime = "";
            // As elsewhere, Russian and Ukrainian get a fixed 24-hour HH:mm, and other languages
            // get their culture's short time.
            if (new Regex("ru|uk").IsMatch(curLocale.Language))
            {
                sTime = String.Format("{0:HH:mm}", gmtDtUt);
            }
            else
            {
                sTime = gmtDtUt.ToString("t",
                    CultureInfo.CreateSpecificCulture(curLocale.Language));
            }

            var curCulture = new CultureInfo(curLocale.Language, false);
            string backDatePattern = curCulture.DateTimeFormat.ShortDatePattern;

            // Shortens a four-digit year to two digits, e.g. "dd.MM.yyyy" becomes "dd.MM.yy".
            // Patterns with other year forms are left as they are.
            backDatePattern = backDatePattern.Replace("yyyy", "yy");

            return gmtDtUt.ToString(backDatePattern,
                CultureInfo.CreateSpecificCulture(curLocale.Language)) + " " + sTime;
        }
        public static string JD_To_LocalStringTime(double JD, bool bLongTimeFormat = false)
        {
            // A JD of exactly 0.0 shows as "--:--" instead of a time.
            if (JD != 0.0)
            {
                bool bAfterPapalReform = AADate.AfterPapalReform(JD);
                AADate d = new AADate(JD, bAfterPapalReform);
                long yr = 0;
                long mo = 0;
                long dy = 0;
                long hr = 0;
                long mn = 0;
                double sc = 0.0;
                d.Get(ref yr, ref mo, ref dy, ref hr, ref mn, ref sc);

                var curLocale = LocaleManager.GetCurrentLocale;
                if (bAfterPapalReform)
                {
                    // In this branch the cast truncates seconds and the short forms drop them. The
                    // Julian branch below rounds them into the minutes instead.
                    DateTime gmtDtUt = new DateTime((int)yr, (int)mo, (int)dy,
                        (int)hr, (int)mn, (int)sc);

                    if (bLongTimeFormat)
                    {
                        return gmtDtUt.ToString("T",
                            CultureInfo.CreateSpecificCulture(curLocale.Language));
                    }
                    else
                    {
                        if (new Regex("ru|uk").IsMatch(curLocale.Language))
                        {
                            return String.Format("{0:HH:mm}", gmtDtUt);
                        }
                        else
                        {
                            return gmtDtUt.ToString("t",
                                CultureInfo.CreateSpecificCulture(curLocale.Language));
                        }
                    }
                }
                else
                {
                    // Julian-calendar times are always shown as 24-hour values, padded by hand to
                    // two digits per field, e.g. hour 7 becomes "07".
                    string display_hr;
                    if (hr < 1)
                        display_hr = "00";
                    else if (hr >= 1 && hr < 10)
                        display_hr = "0" + hr.ToString();
                    else
                        display_hr = hr.ToString();

                    if (bLongTimeFormat)
                    {
                        string display_mn;
                        if (mn < 1)
                            display_mn = "00";
                        else if (mn >= 1 && mn < 10)
                            display_mn = "0" + mn.ToString();
                        else
                            display_mn = mn.ToString();

                        string display_sc;
                        // Rounded, but kept within its minute, as in JD_To_24HoursStringTime.
                        sc = Math.Min(59, Math.Round(sc));
                        if (sc < 1)
                            display_sc = "00";
                        else if (sc >= 1 && sc < 10)
                            display_sc = "0" + sc.ToString();
                        else
                            display_sc = sc.ToString();

                        return display_hr + ":" + display_mn + ":" + display_sc;
                    }
                    else
                    {
                        // Seconds are rounded into minutes, e.g. 14 min 40 s → 15, but kept within
                        // the hour: 59 min 30 s stays 59.
                        double roundDbSec = Math.Min(59, Math.Round(mn + (sc / 60.0)));
                        string display_min;
                        if (roundDbSec < 1)
                            display_min = "00";
                        else if (roundDbSec >= 1 && roundDbSec < 10)
                            display_min = "0" + roundDbSec.ToString();
                        else
                            display_min = roundDbSec.ToString();

                        return display_hr + ":" + display_min;
                    }
                }
            }
            else
            {
                return "--:--";
            }
        }
        public static string JD_To_24HoursStringTime(double JD, bool bLongTimeFormat = false)
        {
            // Unlike JD_To_LocalStringTime, both calendars take the same hand-built 24-hour path
            // here, so the output never depends on the language.
            if (JD != 0.0)
            {
                bool bAfterPapalReform = AADate.AfterPapalReform(JD);
                AADate d = new AADate(JD, bAfterPapalReform);
                long yr = 0;
                long mo = 0;
                long dy = 0;
                long hr = 0;
                long mn = 0;
                double sc = 0.0;
                d.Get(ref yr, ref mo, ref dy, ref hr, ref mn, ref sc);
                // Rounded, but kept within its minute: 59.6 s shows as "59", not "60".
                sc = Math.Min(59, Math.Round(sc));

                string display_hr;
                if (hr < 1)
                    display_hr = "00";
                else if (hr >= 1 && hr < 10)
                    display_hr = "0" + hr.ToString();
                else
                    display_hr = hr.ToString();

                if (bLongTimeFormat)
                {
                    string display_mn;
                    if (mn < 1)
                        display_mn = "00";
                    else if (mn >= 1 && mn < 10)
                        display_mn = "0" + mn.ToString();
                    else
                        display_mn = mn.ToString();

                    string display_sc;
                    if (sc < 1)
                        display_sc = "00";
                    else if (sc >= 1 && sc < 10)
                        display_sc = "0" + sc.ToString();
                    else
                        display_sc = sc.ToString();

                    return display_hr + ":" + display_mn + ":" + display_sc;
                }
                else
                {
                    // Seconds, already rounded and capped above, are folded into the minutes and
                    // capped at 59. So 10 h 59 min 45 s gives "10:59", not "10:60" or "11:00".
                    double roundDbSec = Math.Min(59, Math.Round(mn + (sc / 60.0)));
                    string display_min;
                    if (roundDbSec < 1)
                        display_min = "00";
                    else if (roundDbSec >= 1 && roundDbSec < 10)
                        display_min = "0" + roundDbSec.ToString();
                    else
                        display_min = roundDbSec.ToString();

                    return display_hr + ":" + display_min;
                }
            }
            else
            {
                return "--:--";
            }
        }
        public static string GeStringDayDuration(Resources res, double decimalHours)
        {
            double hours = DateTransformation.DHHour(decimalHours);
            double minutes = DateTransformation.DHMin(decimalHours);
            double seconds = Math.Round(DateTransformation.DHSec(decimalHours));

            // The hour part is left out below one hour, and minutes are zero-padded only when it
            // is shown. Seconds are padded unless hours and minutes are both zero. For example,
            // hours 0, minutes 5, seconds 7 gives "5", the minute label, ":07", then the second
            // label.
            string StringHours = hours < 1 ? "" : hours.ToString() + res.GetString(Resource.String.str_hour) + ":";
            string StringMin = hours < 1 ? minutes.ToString() : minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
            string StringSec = hours < 1 && minutes < 1 ? seconds.ToString() : seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();

            return StringHours + StringMin + res.GetString(Resource.String.str_min) + ":" + StringSec + res.GetString(Resource.String.str_sec);
        }
        public static string GetTimeDuration(Resources res, double decimalHours)
        {
            // A duration of exactly zero shows as "-". Otherwise minutes are never zero-padded and
            // seconds are left out: hours 2 and minutes 5 give "2", the hour label, ":5", then the
            // minute label.
            if (decimalHours != 0.0)
            {
                double hours = DateTransformation.DHHour(decimalHours);
                double minutes = DateTransformation.DHMin(decimalHours);

                string StringHours = hours < 1 ? "" : hours.ToString() + res.GetString(Resource.String.str_hour) + ":";

                return StringHours + minutes.ToString() + res.GetString(Resource.String.str_min);
            }
            else
                return "-";
        }
        public static string GetDayAndTimeDuration(Resources res, double decimalDays, bool bSeconds = false)
        {
            // Whole days are split off by truncation, and the remainder is turned into hours for
            // the split, e.g. 1.5 days gives 1 day and a tail of 12.0 hours.
            double days = Math.Truncate(decimalDays);
            double tail = (decimalDays - days) * 24.0;
            double hours = DateTransformation.DHHour(tail);
            double minutes = DateTransformation.DHMin(tail);
            double seconds = Math.Round(DateTransformation.DHSec(tail));

            string StringDays = days < 1 ? "" : days.ToString() + res.GetString(Resource.String.str_day) + " ";
            string StringHours = hours < 1 ? "" : hours.ToString() + res.GetString(Resource.String.str_hour) + ":";
            // Minutes lose their padding only when both days and hours are zero. So 1 day, 0 h and
            // 5 min gives "1", the day label, " 05", then the minute label, with no hour part.
            string StringMin = days < 1 && hours < 1 ? minutes.ToString() : minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();

            if (bSeconds)
            {
                // Seconds follow the same rule one level down: they are unpadded only when days,
                // hours and minutes are all zero.
                string StringSec = days < 1 && hours < 1 && minutes < 1 ? seconds.ToString() : seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();

                return StringDays + StringHours + StringMin + res.GetString(Resource.String.str_min) + ":" + StringSec + res.GetString(Resource.String.str_sec);
            }
            else
            {
                return StringDays + StringHours + StringMin + res.GetString(Resource.String.str_min);
            }
        }
    }
}
