using System.Linq;

namespace TheChronicle
{
    /// <summary>
    /// App-wide fixed lists shared by the Chinese calendar and birthday screens.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// UTC offsets in "+HH:MM" form, west to east; index 15 is "±00:00", the zero position of
        /// the time-zone wheel (40 steps a turn).
        /// </summary>
        public static readonly string[] TimeZones = {
            "-12:00", "-11:00", "-10:00", "-09:30", "-09:00", "-08:00", "-07:00", "-06:00",
            "-05:00", "-04:30", "-04:00", "-03:30", "-03:00", "-02:00", "-01:00", "±00:00",
            "+01:00", "+02:00", "+03:00", "+03:30", "+04:00", "+04:30", "+05:00", "+05:30",
            "+05:45", "+06:00", "+06:30", "+07:00", "+08:00", "+08:45", "+09:00", "+09:30",
            "+10:00", "+10:30", "+11:00", "+12:00", "+12:45", "+13:00", "+13:45", "+14:00" };

        /// <summary>
        /// Thumbnails of the 60 years of the sexagenary cycle, indexed by the position in the
        /// cycle minus 1; one placeholder image stands for all of them.
        /// </summary>
        public static readonly int[] ChineseZodiacAnimalsThumbIds =
            Enumerable.Repeat(Resource.Drawable.chinese_zodiac_thumb, 60).ToArray();
    }
}
