using System;

namespace AstroModuleLibrary
{
    public static class CoordinateTransformation
    {
        public static double DegreesToRadians(double Degrees) => Degrees * Math.PI / 180;

        public static double MapTo0To360Range(double Degrees) => Mod(Degrees, 360);

        public static double MapTo0To24Range(double HourAngle) => Mod(HourAngle, 24);

        /// <summary>
        /// Floored modulo: the result has the sign of y, e.g. Mod(-1, 12) = 11.
        /// </summary>
        public static double Mod(double x, double y) => x - y * Math.Floor(x / y);

        /// <summary>
        /// Like Mod, but in the range 1..y: Amod(12, 12) = Amod(0, 12) = 12 (Calendrical Calculations).
        /// </summary>
        public static double Amod(double x, double y) => y + Mod(x, -y);

        /// <summary>
        /// Degrees, minutes, seconds to decimal degrees; negative if any part is negative.
        /// </summary>
        public static double DMSDD(double Degrees, double Minutes, double Seconds)
        {
            double dd = Math.Abs(Degrees) + Math.Abs(Minutes) / 60 + Math.Abs(Seconds) / 3600;
            return Degrees < 0 || Minutes < 0 || Seconds < 0 ? -dd : dd;
        }

        public static double DDDH(double Degrees) => Degrees / 15;

        public static double DHDD(double Hours) => Hours * 15;

        /// <summary>
        /// Whole degrees of decimal degrees, with their sign (Practical Astronomy DDDeg).
        /// </summary>
        public static double DDDeg(double Degrees) => DateTransformation.DHHour(Degrees);
    }
}
