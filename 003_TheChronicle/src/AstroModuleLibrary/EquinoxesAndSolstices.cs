using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Equinoxes and solstices (Meeus, ch. 27), as JDE (TT), and the lengths of the seasons in days.
    /// </summary>
    public static class EquinoxesAndSolstices
    {
        public static double NorthwardEquinox(long Year, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double NorthernSolstice(long Year, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double SouthwardEquinox(long Year, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double SouthernSolstice(long Year, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double LengthOfSpring(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double LengthOfSummer(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }

        public static double LengthOfAutumn(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            throw new NotImplementedException();
        }
    }
}
