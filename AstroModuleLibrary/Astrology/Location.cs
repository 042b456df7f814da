using System;
using System.Linq;
using AstroModuleLibrary.Astrology.Enums;

namespace AstroModuleLibrary.Astrology
{
    /// <summary>
    /// Glogal location struct  initialized at the time of program initialization
    /// However the program uses this glocal location only once i.e at the time of 
    /// inititialization or when we are assuming UT is 0  
    /// </summary>
    public static class GlobalLocation
    {
        /// <summary>
        /// Every GeoLocation copies these shared values, so a change through SetLocation applies to
        /// every GeoLocation created after it.
        /// </summary>
        public static double Latitude
        { get; private set; }

        public static double Longitude
        { get; private set; }

        /// <summary>
        /// Unlike the other members, this has a public setter and can be changed without
        /// SetLocation.
        /// </summary>
        public static double Elevation
        { get; set; }

        public static double TimeZoneOffset
        { get; private set; }

        public static string LocalityName
        { get; private set; }

        public static void SetLocation(double latitude, double longitude, double timeZoneOffset, string localityName)
        {
            Latitude = latitude;
            // The sign is flipped on store, so Longitude here and in GeoLocation has the opposite
            // sign to the value passed in; callers must allow for this.
            Longitude = longitude * (-1);
            TimeZoneOffset = timeZoneOffset;
            LocalityName = localityName;
        }
    }
    /// <summary>
    /// Struct that holds default value of Geographic Location. This struct is used to calculate rise and sets 
    /// of all celestial bodies. If the date should continue in old era and the year is greater than 1900, it uses
    /// the value of the global structure.
    /// </summary>
    public struct GeoLocation : IGeoLocation
    {
        public double Latitude
        { get; private set; }

        public double Longitude
        { get; private set; }

        public double Elevation
        { get; private set; }

        public double TimeZoneOffset
        { get; private set; }
        public int DaylightSavingTime
        { get; private set; }

        /// <summary>
        /// Default location constructor.
        /// </summary>
        /// <param name="JD_StandardTime">Date, with uncorrected time zone, i.e UTC+Timezone</param>
        public GeoLocation(double JD_StandardTime) : this()
        {
            AADate dtmStandardTime = new AADate(JD_StandardTime, true);

            // After 1900 the offset and daylight flag come from the device time zone; in or before
            // 1900 the offset set through SetLocation is used and daylight saving is taken as 0.
            if (dtmStandardTime.Year() > 1900)
            {
                this.Latitude = GlobalLocation.Latitude;
                this.Longitude = GlobalLocation.Longitude;
                this.Elevation = GlobalLocation.Elevation;
                var localZone = TimeZoneInfo.Local;
                // BaseUtcOffset does not include daylight saving; DST is reported separately in
                // DaylightSavingTime.
                this.TimeZoneOffset = localZone.BaseUtcOffset.TotalHours;

                // The JD is moved to local standard time before the DST lookup, so the check is
                // made against the local wall-clock date.
                dtmStandardTime = new AADate(JD_StandardTime + this.TimeZoneOffset / 24d, true);
                // DateTime throws for a year above 9999; fractional seconds are dropped by the
                // casts.
                DateTime tempDate = new DateTime((int)dtmStandardTime.Year(), (int)dtmStandardTime.Month(),
                    (int)dtmStandardTime.Day(), (int)dtmStandardTime.Hour(), (int)dtmStandardTime.Minute(), (int)dtmStandardTime.Second());

                this.DaylightSavingTime = localZone.IsDaylightSavingTime(tempDate) ? 1 : 0;
            }
            else
            {
                this.Latitude = GlobalLocation.Latitude;
                this.Longitude = GlobalLocation.Longitude;
                this.Elevation = GlobalLocation.Elevation;
                this.TimeZoneOffset = GlobalLocation.TimeZoneOffset;
                this.DaylightSavingTime = 0;
            }
        }
    }
    /// <summary>
    /// Struct that holds user defined Geographic Locations. 
    /// </summary>
    public struct ManualSettingsOfGeoLocation : IGeoLocation
    {
        public double Latitude
        { get; private set; }

        public double Longitude
        { get; private set; }

        public double Elevation
        { get; private set; }

        public double TimeZoneOffset
        { get; private set; }

        /// <summary>
        ///  Constructor for manual location settings 
        /// </summary>
        /// <param name="Latitude">Latitude of a particular location.</param>
        /// <param name="Longitude">Longitude of a particular location.</param>
        /// <param name="Elevation">Elevation of the particular location.</param>
        /// <param name="TimeZoneOffset">Time zone offset from the UT of that particular location.</param>
        public ManualSettingsOfGeoLocation(double Latitude, double Longitude, double Elevation, double TimeZoneOffset)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Elevation = Elevation;
            this.TimeZoneOffset = TimeZoneOffset;
        }
    }
}
