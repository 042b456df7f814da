using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Nutation and the obliquity of the ecliptic (Meeus, ch. 22). JD is in TT.
    /// </summary>
    public static class Nutation
    {
        public static double NutationInLongitude(double JD)
        {
            throw new NotImplementedException();
        }

        public static double NutationInObliquity(double JD)
        {
            throw new NotImplementedException();
        }

        public static double MeanObliquityOfEcliptic(double JD)
        {
            throw new NotImplementedException();
        }
    }
}
