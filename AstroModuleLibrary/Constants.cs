namespace AstroModuleLibrary
{
    public static class Constants
    {
        /// <summary>
        /// Epoch J1900.0 as used by the ayanamsa reference values (JD 1900 January 0.5).
        /// </summary>
        public const double J1900 = 2415020.0;

        public const double J2000 = 2451545.0;

        /// <summary>
        /// Days in a Julian century.
        /// </summary>
        public const double JCEphemerisDays = 36525.0;

        /// <summary>
        /// Days, as in Calendrical Calculations.
        /// </summary>
        public const double MeanSynodicMonth = 29.530588861;

        public const double MeanTropicalYear = 365.242189;

        /// <summary>
        /// Kilometres (IAU 1976).
        /// </summary>
        public const double EarthEquatorialRadius = 6378.14;
    }
}
