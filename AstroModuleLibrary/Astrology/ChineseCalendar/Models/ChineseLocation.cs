/*
 * Supplies the coordinates and time-zone offset for a given JD. ChineseCalendarMainOLD builds one
 * whenever its location type is ChineseLocation or unmatched, and its StandardTime/UniversalTime
 * conversions read the offset from it.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
    public struct ChineseLocation : IGeoLocation
    {
		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
		public double Elevation { get; private set; }
		public double TimeZoneOffset { get; private set; }

        public ChineseLocation(double JD)
        {
            var date = new AADate(JD, true);
            // The Gregorian year of the JD picks the set: 1929 and later get a whole 8-hour
            // offset, and earlier years get a fractional offset with another longitude.
            if (date.Year() >= 1929)
            {
                Latitude = 39.9166666666667;
                Longitude = -120.0;
                Elevation = 43.5;
                TimeZoneOffset = 8.0;
            }
            else // По Пекину
            {
                Latitude = 39.9166666666667;
                Longitude = -116.4166666666667;
                Elevation = 43.5;
                TimeZoneOffset = 7.7611111111111;
            }
        }
    }
}
