using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Dynamical (terrestrial) time against civil time (Meeus ch. 10).
    /// </summary>
    public static class DynamicalTime
    {
        /// <summary>
        /// Starts (JD, 0h UTC) of each TAI−UTC step since 1972, and the step's TAI−UTC in seconds
        /// from 10 s on; TT = TAI + 32.184 s.
        /// </summary>
        private static readonly double[] LeapSecondDates =
        {
            2441317.5, 2441499.5, 2441683.5, 2442048.5, 2442413.5, 2442778.5, 2443144.5, 2443509.5,
            2443874.5, 2444239.5, 2444786.5, 2445151.5, 2445516.5, 2446247.5, 2447161.5, 2447892.5,
            2448257.5, 2448804.5, 2449169.5, 2449534.5, 2450083.5, 2450630.5, 2451179.5, 2453736.5,
            2454832.5, 2456109.5, 2457204.5, 2457754.5
        };

        /// <summary>
        /// No leap second is announced after 2017 and they are to stop by 2035, so TAI−UTC holds
        /// until then; outside 1972–2035 ΔT comes from the Espenak–Meeus polynomials.
        /// </summary>
        private const double LeapSecondsEnd = 2464328.5;

        /// <summary>
        /// TT − UTC in seconds at the civil moment JD.
        /// </summary>
        private static double DeltaT(double JD)
        {
            if (JD >= LeapSecondDates[0] && JD < LeapSecondsEnd)
            {
                int steps = 0;
                while (steps < LeapSecondDates.Length && JD >= LeapSecondDates[steps])
                    steps++;
                return 32.184 + 9 + steps;
            }
            double y = (JD - Constants.J2000) / 365.25 + 2000;
            double t;
            if (y < -500 || y >= 2150)
            {
                t = (y - 1820) / 100;
                return -20 + 32 * t * t;
            }
            if (y < 500)
                return Polynomial(y / 100, 10583.6, -1014.41, 33.78311, -5.952053, -0.1798452, 0.022174192, 0.0090316521);
            if (y < 1600)
                return Polynomial((y - 1000) / 100, 1574.2, -556.01, 71.23472, 0.319781, -0.8503463, -0.005050998, 0.0083572073);
            if (y < 1700)
                return Polynomial(y - 1600, 120, -0.9808, -0.01532, 1 / 7129.0);
            if (y < 1800)
                return Polynomial(y - 1700, 8.83, 0.1603, -0.0059285, 0.00013336, -1 / 1174000.0);
            if (y < 1860)
                return Polynomial(y - 1800, 13.72, -0.332447, 0.0068612, 0.0041116, -0.00037436, 0.0000121272, -0.0000001699, 0.000000000875);
            if (y < 1900)
                return Polynomial(y - 1860, 7.62, 0.5737, -0.251754, 0.01680668, -0.0004473624, 1 / 233174.0);
            if (y < 1920)
                return Polynomial(y - 1900, -2.79, 1.494119, -0.0598939, 0.0061966, -0.000197);
            if (y < 1941)
                return Polynomial(y - 1920, 21.20, 0.84493, -0.076100, 0.0020936);
            if (y < 1961)
                return Polynomial(y - 1950, 29.07, 0.407, -1 / 233.0, 1 / 2547.0);
            if (y < 1986)
                return Polynomial(y - 1975, 45.45, 1.067, -1 / 260.0, -1 / 718.0);
            if (y < 2005)
                return Polynomial(y - 2000, 63.86, 0.3345, -0.060374, 0.0017275, 0.000651814, 0.00002373599);
            if (y < 2050)
                return Polynomial(y - 2000, 62.92, 0.32217, 0.005589);
            t = (y - 1820) / 100;
            return -20 + 32 * t * t - 0.5628 * (2150 - y);
        }

        private static double Polynomial(double t, params double[] coefficients)
        {
            double sum = 0;
            for (int i = coefficients.Length - 1; i >= 0; i--)
                sum = sum * t + coefficients[i];
            return sum;
        }

        public static double UTC2TT(double JD) => JD + DeltaT(JD) / 86400;

        /// <summary>
        /// ΔT changes by well under a second a day, so taking it at JD − ΔT is exact except within
        /// a minute after a leap second.
        /// </summary>
        public static double TT2UTC(double JD) => JD - DeltaT(JD - DeltaT(JD) / 86400) / 86400;
    }
}
