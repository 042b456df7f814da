/*
 * Carries sunrise, sunset and day length as display strings, together with a zodiac image int and
 * a zodiac name.
 */
namespace TheChronicle.Models
{
    public struct SunDigest
    {
        public string TimeRise { get; set; }
        public string TimeSet { get; set; }
        public string DayDuration { get; set; }
        public int TropicalZodiaImage { get; set; }
        public string TropicalZodiacName { get; set; }
    }
}
