/*
 * Collects one day's light phases for display. Two int fields come first, and every other member
 * is already formatted text. Most phases come as a group of Starts, Ends and Duration, while
 * single moments such as Sunrise, SolarNoon and Midnight stand alone.
 */
namespace TheChronicle.Models
{
    /// <summary>
    /// As a mutable struct it is copied on assignment, so setting a property on a copy returned
    /// from a property or a list leaves the stored value unchanged. default(TwilightDigest) has
    /// every string null and both ints 0.
    /// </summary>
    public struct TwilightDigest
    {
        /// <summary>
        /// These are the only two non-string members; this struct gives their int values no meaning
        /// of its own.
        /// </summary>
        public int ColorIndicator { get; set; }
        public int CurrentLightName { get; set; }
        public string DaylightDuration { get; set; }
        public string NightDuration { get; set; }
        /// <summary>
        /// Each group holds three independent strings; nothing here checks that Duration matches
        /// the gap between Starts and Ends.
        /// </summary>
        public string AstronomicalTRStarts { get; set; }
        public string AstronomicalTREnds { get; set; }
        public string AstronomicalTRDuration { get; set; }
        public string AstronomicalTSStarts { get; set; }
        public string AstronomicalTSEnds { get; set; }
        public string AstronomicalTSDuration { get; set; }
        public string NauticalTRStarts { get; set; }
        public string NauticalTREnds { get; set; }
        public string NauticalTRDuration { get; set; }
        public string NauticalTSStarts { get; set; }
        public string NauticalTSEnds { get; set; }
        public string NauticalTSDuration { get; set; }
        public string CivilTRStarts { get; set; }
        public string CivilTREnds { get; set; }
        public string CivilTRDuration { get; set; }
        public string CivilTSStarts { get; set; }
        public string CivilTSEnds { get; set; }
        public string CivilTSDuration { get; set; }
        public string GoldenHRStarts { get; set; }
        public string GoldenHREnds { get; set; }
        public string GoldenHRDuration { get; set; }
        public string GoldenHSStarts { get; set; }
        public string GoldenHSEnds { get; set; }
        public string GoldenHSDuration { get; set; }
        public string BlueHRStarts { get; set; }
        public string BlueHREnds { get; set; }
        public string BlueHRDuration { get; set; }
        public string BlueHSStarts { get; set; }
        public string BlueHSEnds { get; set; }
        public string BlueHSDuration { get; set; }
        public string Sunrise { get; set; }
        public string MorningStarts { get; set; }
        public string MorningEnds { get; set; }
        public string MorningDuration { get; set; }
        public string SolarNoon { get; set; }
        public string AfternoonStarts { get; set; }
        public string AfternoonEnds { get; set; }
        public string AfternoonDuration { get; set; }
        public string Sunset { get; set; }
        public string FullDarknessStarts { get; set; }
        public string FullDarknessEnds { get; set; }
        public string FullDarknessDuration { get; set; }
        public string Midnight { get; set; }
    }
}
