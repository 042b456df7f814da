/*
 * Static helpers for an Android app that render HTML into styled text, search, filter and
 * capitalise strings, parse numbers and UTC offset strings, format angles and offsets as
 * degree-minute-second or hh:mm text, turn calendar dates into Julian dynamical time through the
 * astronomy library, and convert dp and sp to pixels. The methods share no state; each works only
 * from its arguments and, for the display conversions, the given Context's metrics.
 */
using Android.Content;
using Android.Content.Res;
using Android.Text;
using Android.Util;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace TheChronicle.Helpers
{
    public static class ExtMethods
    {


        public static ISpanned FromHtml(this string html)
        {

            ISpanned result;

            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
            {
                 // From API 24 "moved" to FromHtml(string, int) with option to add
                 // Html.FromHtmlOptions.ModeLegacy for new with the same behavior as old.
                 // https://developer.android.com/reference/android/os/Build.VERSION_CODES#N
                result = Android.Text.Html.FromHtml(html, FromHtmlOptions.ModeLegacy);
            }
            else
            {
                result = Android.Text.Html.FromHtml(html);
            }

            return result;
        }

        public static bool Contains(this string source, string toCheck, StringComparison comparisonType)
        {
            // An empty toCheck gives IndexOf 0, so the method returns true for it.
            return source.IndexOf(toCheck, comparisonType) >= 0;
        }

        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Only ASCII letters, digits, '.' and '_' survive, so "my file-1.txt" becomes
                // "myfile1.txt" and accented letters such as 'é' are dropped.
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static string LocationToString(this double location)
        {
            // Seconds are rounded to whole numbers and zero-padded below 10, while minutes are not
            // padded; degrees are made absolute, so the text carries no sign.
            double seconds = Math.Round(DateTransformation.DHSec(location));
            return Math.Abs(CoordinateTransformation.DDDeg(location)) + "°" + DateTransformation.DHMin(location) + "'" + (seconds < 10 ? "0" + seconds : seconds + "") + "\"";
        }

        /// <summary>
        /// Transforms a double of the utc offset to a string
        /// </summary>
        public static string UTC_To_String(this double utc)
        {
            // Hours and minutes both come from the absolute value, and the fractional hour times
            // 60 is truncated to whole minutes: -5.5 gives hours 5, minutes 30 and "-05:30", while
            // 0 gives "00:00" with no sign.
            double hours = Math.Abs(Math.Truncate(utc));
            double minutes = (int)((Math.Abs(utc) - hours) * 60); ;
            string addition = "";

            if (utc > 0)
            {
                addition = "+";
            }
            else if (utc < 0)
            {
                addition = "-";
            }


            return addition + (hours < 10 ? "0" + hours : hours + "") + ":" + (minutes < 10 ? "0" + minutes : minutes + "");

        }

        public static string Degrees2String(double position, bool bDMSFormat = true)
        {
            StringBuilder builder = new StringBuilder();

            // Unlike LocationToString, a leading "-" marks negative positions and seconds are not
            // padded; with bDMSFormat false the seconds are left out.
            if (position < 0)
            {
                builder.Append("-");
            }
            if (bDMSFormat)
            {
                builder.AppendFormat("{0}°{1}'{2}\"", Math.Abs(CoordinateTransformation.DDDeg(position)), DateTransformation.DHMin(position),
                    Math.Round(DateTransformation.DHSec(position)));
            }
            else
            {
                builder.AppendFormat("{0}°{1}'", Math.Abs(CoordinateTransformation.DDDeg(position)), DateTransformation.DHMin(position));
            }

            return builder.ToString();
        }

        public static string UppercaseFirst(this string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Return char and concat substring.
            char[] a = s.ToCharArray();
            // Only the first character changes, using the current culture, so "hello world"
            // becomes "Hello world".
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }

        public static double ConvertStringToDouble(this string value)
        {
            if (value == null) return 0.0;
            double parsed;
            // A failed parse leaves parsed at 0, which is what gets returned. The invariant
            // culture fixes '.' as the decimal separator and ',' for thousands, so "1,234.5" gives
            // 1234.5. Exponents are not allowed, so "1e3" gives 0.
            double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign |
                                    NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                CultureInfo.InvariantCulture, out parsed);
            // Callers get 0 instead of a NaN or infinite value.
            if (double.IsNaN(parsed) || double.IsInfinity(parsed))
                return 0.0;
            return parsed;
        }

        public static double GetDoubleTimeZoneFromString(this string value)
        {
            value = value.Trim();
            // The pattern allows an optional hyphen, Unicode minus, '±' or '+', then digits, then
            // optionally ':' with exactly two digits. Inputs such as "5.5" or "05:3" fall through
            // to return 0.
            const string pattern = @"^[-−±+]?\d+(\:\d{2})?$";
            Regex regex = new Regex(pattern);
            if (regex.IsMatch(value))
            {
                StringBuilder offset_hour_ms = new StringBuilder(value);
                // The sign is dropped and the rest is split at ':', so "5", "05:30", "+5" and
                // "+05:30" all parse; a missing minute part counts as zero.
                string[] parts = value.TrimStart('-', '−', '±', '+').Split(':');
                string h = parts[0];
                string m = parts.Length > 1 ? parts[1] : "0";

                int hour = int.Parse(h);
                int minute = int.Parse(m);

                //Negative if wanted
                if (Regex.IsMatch((offset_hour_ms[0] + "").Trim(), "[-−]"))
                {
                    hour *= -1;
                }

                return CoordinateTransformation.DMSDD(hour, minute, 0);
            }
            return 0;
        }

        /// <summary>
        /// Determines the starting and ending date in TDT from year, month and day (c. 31-10-19)
        /// </summary>
        public static void GetStartAndEndDateInTDT(int yearStart, int monthStart, int dayStart, int yearEnd, int monthEnd, int dayEnd, ref double jTTStart, ref double jdTTEnd)
        {
            // Both dates are taken at local midnight. AfterPapalReform chooses the calendar flag
            // for each date on its own.
            AADate start = new AADate(yearStart, monthStart, dayStart, 0, 0, 0, AADate.AfterPapalReform(yearStart, monthStart, dayStart));
            AADate end = new AADate(yearEnd, monthEnd, dayEnd, 0, 0, 0, AADate.AfterPapalReform(yearEnd, monthEnd, dayEnd));

            double localStart = start.Julian();
            double localEnd = end.Julian();

            GeoLocation locationStart = new GeoLocation(localStart);
            GeoLocation locationEnd = new GeoLocation(localEnd);

            // Each date gets its own offset, time zone plus daylight saving time, so a period that
            // crosses a DST change converts each end correctly. The results come back through the
            // ref parameters.
            double utcOffsetStart = locationStart.TimeZoneOffset + locationStart.DaylightSavingTime;
            double utcOffsetEnd = locationEnd.TimeZoneOffset + locationEnd.DaylightSavingTime;

            jTTStart = DynamicalTime.UTC2TT(AADate.UniversalFromStandard(localStart, utcOffsetStart));
            jdTTEnd = DynamicalTime.UTC2TT(AADate.UniversalFromStandard(localEnd, utcOffsetEnd));

        }
        public static float ConvertDpToPixel(float dp, Context context)
        {
            // The dp value is scaled by DensityDpi over the 160 dpi baseline, so 10 dp on a 480
            // dpi screen gives 30 px, unrounded.
            return dp * ((int)context.Resources.DisplayMetrics.DensityDpi / (float)DisplayMetricsDensity.Default);
        }

        public static int ConvertSpToPx(float sp, Context context)
        {
            // Sp units include the user's font scale, and the int cast truncates the pixel value
            // toward zero.
            return (int)TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Sp, sp, context.Resources.DisplayMetrics);
        }


    }


}
