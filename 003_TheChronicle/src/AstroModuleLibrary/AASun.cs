using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// The Sun (Meeus, ch. 25, with the VSOP87 Earth terms of his Appendix III), the search for a
    /// given solar longitude (Calendrical Calculations) and the Sun's rise, set and twilights.
    /// </summary>
    public static class AASun
    {
        public static double ApparentEclipticLongitude(double JD, bool bHighPrecision)
        {
            throw new NotImplementedException();
        }

        public static double SolarLongitude(double JD)
        {
            throw new NotImplementedException();
        }

        public static double SolarLongitudeAfter(double Lambda, double JD)
        {
            throw new NotImplementedException();
        }

        public static RiseTransitSetDetails GetSunRiseTransitSet(double JD, double Longitude, double Latitude, bool bHighPrecision)
        {
            throw new NotImplementedException();
        }
    }
}
