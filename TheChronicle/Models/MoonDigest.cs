/*
 * Groups the text and image values for one day's moon summary: the day number and span, age, phase
 * and its time, rise and set times, tropical zodiac sign and illuminated fraction.
 */
namespace TheChronicle.Models
{
    public struct MoonDigest
    {
        public int MoonImage { get; set; }
        public string DayNumber { get; set; }
        public string DayStartEnd { get; set; }
        public string MoonAge { get; set; }
        public string MoonPhase { get; set; }
        public string MoonPhaseDTime { get; set; }
        public string TimeRise { get; set; }
        public string TimeSet { get; set; }

        public int TropicalZodiaImage { get; set; }
        public string TropicalZodiacName { get; set; }

        public string IlluminatedFractionK { get; set; }
    }
}
