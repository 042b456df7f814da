using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Rise, transit and set (Meeus, ch. 15) in hours UT after the 0h UT of the day computed; the
    /// Sun's twilight times too (an event that does not happen that day is NaN).
    /// </summary>
    public class RiseTransitSetDetails
    {
        public bool bRiseValid;
        public double Rise;
        public bool bTransitValid;
        public double Transit;
        public bool bSetValid;
        public double Set;

        public bool bTwilightsValid;
        public double GoldenHourRise;
        public double GoldenHourSet;
        public double BlueHourRise;
        public double BlueHourSet;
        public double CivilTwilightRise;
        public double CivilTwilightSet;
        public double NauticalTwilightRise;
        public double NauticalTwilightSet;
        public double AstronomicalTwilightRise;
        public double AstronomicalTwilightSet;

        /// <summary>
        /// Meeus ch. 15: JD is 0h UT of the day; alpha (hours) and delta (degrees) are the body's
        /// apparent positions at 0h TT of the day before, the day and the day after; longitude is
        /// west-positive, h0 the standard altitude in degrees.
        /// </summary>
        public static RiseTransitSetDetails Calculate(double JD, double Alpha1, double Delta1, double Alpha2, double Delta2,
            double Alpha3, double Delta3, double Longitude, double Latitude, double h0)
        {
            throw new NotImplementedException();
        }
    }
}
