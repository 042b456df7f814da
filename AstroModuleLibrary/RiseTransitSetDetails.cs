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
            const double rad = Math.PI / 180;
            double Theta0 = Sidereal.ApparentGreenwichSiderealTime(JD) * 15;
            double deltaT = DynamicalTime.UTC2TT(JD) - JD;
            // Right ascensions in degrees, unwrapped across 0h around the middle one.
            double a2 = Alpha2 * 15, a1 = a2 + Wrap180(Alpha1 * 15 - a2), a3 = a2 + Wrap180(Alpha3 * 15 - a2);
            double sinPhi = Math.Sin(Latitude * rad), cosPhi = Math.Cos(Latitude * rad);
            double m0 = (a2 + Longitude - Theta0) / 360;
            RiseTransitSetDetails details = new RiseTransitSetDetails { bTransitValid = true };

            // Corrects m (fraction of the day) until it stays put; rise/set aim at altitude h0.
            Func<double, bool, double> refine = (m, transit) =>
            {
                for (int i = 0; i < 20; i++)
                {
                    double n = m + deltaT;
                    double alpha = Interpolate(n, a1, a2, a3);
                    double delta = Interpolate(n, Delta1, Delta2, Delta3) * rad;
                    double H = Wrap180(Theta0 + 360.985647 * m - Longitude - alpha);
                    double dm;
                    if (transit)
                        dm = -H / 360;
                    else
                    {
                        double h = Math.Asin(sinPhi * Math.Sin(delta) + cosPhi * Math.Cos(delta) * Math.Cos(H * rad)) / rad;
                        dm = (h - h0) / (360 * Math.Cos(delta) * cosPhi * Math.Sin(H * rad));
                    }
                    m += dm;
                    if (Math.Abs(dm) < 1e-7)
                        break;
                }
                return m * 24;
            };

            details.Transit = refine(Frac(m0), true);
            double cosH0 = (Math.Sin(h0 * rad) - sinPhi * Math.Sin(Delta2 * rad)) / (cosPhi * Math.Cos(Delta2 * rad));
            if (Math.Abs(cosH0) <= 1)
            {
                double H0 = Math.Acos(cosH0) / rad / 360;
                details.Rise = refine(Frac(m0 - H0), false);
                details.Set = refine(Frac(m0 + H0), false);
                details.bRiseValid = !double.IsNaN(details.Rise);
                details.bSetValid = !double.IsNaN(details.Set);
            }
            return details;
        }

        private static double Interpolate(double n, double y1, double y2, double y3)
        {
            double a = y2 - y1, b = y3 - y2;
            return y2 + n / 2 * (a + b + n * (b - a));
        }

        private static double Wrap180(double x)
        {
            return x - 360 * Math.Floor((x + 180) / 360);
        }

        private static double Frac(double x)
        {
            return x - Math.Floor(x);
        }
    }
}
