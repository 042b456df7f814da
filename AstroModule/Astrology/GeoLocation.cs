/*
 * Builds the observer's location for an instant given as a Julian day in standard time. Latitude
 * and longitude always come from GlobalLocation. For years up to 1900, the time zone offset is
 * copied from GlobalLocation and daylight saving is set to 0. For later dates, the offset is the
 * base offset of this machine's local time zone, and daylight saving is looked up for that
 * instant.
 */
using System;
using System.Runtime.CompilerServices;

namespace AstroModule.Astrology
{
    public struct GeoLocation
    {
        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public double TimeZoneOffset { get; private set; }

        public int DaylightSavingTime { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeoLocation(double JD_StandardTime) : this()
        {
            AADate currentTime = new AADate(JD_StandardTime, true);
            // Dates in 1900 or earlier skip the system time zone rules and always get a daylight
            // saving value of 0.
            if (currentTime.Year() <= 1900)
            {
                Latitude = GlobalLocation.Latitude;
                Longitude = GlobalLocation.Longitude;
                TimeZoneOffset = GlobalLocation.TimeZoneOffset;
                DaylightSavingTime = 0;
            }
            else
            {
                Latitude = GlobalLocation.Latitude;
                Longitude = GlobalLocation.Longitude;
                TimeZoneInfo timeZoneInfo = TimeZoneInfo.Local;
                // The base offset ignores daylight saving, so a zone at UTC-5 gives -5 here all
                // year.
                TimeZoneOffset = timeZoneInfo.BaseUtcOffset.TotalHours;
                // The offset in hours becomes a fraction of a day, so -5 hours adds -5/24, about
                // -0.2083 days.
                currentTime = new AADate(JD_StandardTime + TimeZoneOffset / 24.0, true);
                // The casts drop fractional seconds.
                DateTime dateTime = new DateTime((int)currentTime.Year(), (int)currentTime.Month(), (int)currentTime.Day(), (int)currentTime.Hour(), (int)currentTime.Minute(), (int)currentTime.Second());
                int daylightSavingTime = timeZoneInfo.IsDaylightSavingTime(dateTime) ? 1 : 0;
                DaylightSavingTime = daylightSavingTime;
            }
        }
    }
}
