/*
 * Stores one shared observer location and locality name for the whole process. GeoLocation reads
 * these values. Until SetLocation runs, the numbers stay 0 and the name stays null.
 */
using System.Runtime.CompilerServices;

namespace AstroModule.Astrology
{
    public static class GlobalLocation
    {
        public static double Latitude { get; private set; }

        public static double Longitude { get; private set; }

        /// <summary>
        /// Eastern time zone positive
        /// </summary>
        public static double TimeZoneOffset { get; private set; }

        public static string LocalityName { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLocation(double latitude, double longitude, double timeZoneOffset, string localityName)
        {
            Latitude = latitude;
            // The sign is flipped on storage, so an input of 10 is stored as -10.
            Longitude = longitude * -1d;
            TimeZoneOffset = timeZoneOffset;
            LocalityName = localityName;
        }
    }
}
