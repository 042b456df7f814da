/*
 * Computes the times of a year's equinoxes and solstices, and season lengths from them. Calculate
 * evaluates the mean event from a polynomial table, adds the periodic correction and, when asked,
 * refines the result against the Sun's apparent longitude. The four event methods only choose the
 * row k, from 0 for March to 3 for December, and each season method subtracts two events.
 */
using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Equinoxes and solstices (Meeus, ch. 27), as JDE (TT), and the lengths of the seasons in
    /// days. bHighPrecision refines the result with the Sun's apparent longitude (Meeus p. 180).
    /// </summary>
    public static class EquinoxesAndSolstices
    {
        // Tables 27.A (years -1000..1000, Y = year/1000) and 27.B (1000..3000, Y = (year-2000)/1000):
        // March, June, September, December, each as the coefficients of Y^0..Y^4.
        private static readonly double[,] TableA =
        {
            { 1721139.29189, 365242.13740, 0.06134, 0.00111, -0.00071 },
            { 1721233.25401, 365241.72562, -0.05323, 0.00907, 0.00025 },
            { 1721325.70455, 365242.49558, -0.11677, -0.00297, 0.00074 },
            { 1721414.39987, 365242.88257, -0.00769, -0.00933, -0.00006 }
        };

        private static readonly double[,] TableB =
        {
            { 2451623.80984, 365242.37404, 0.05169, -0.00411, -0.00057 },
            { 2451716.56767, 365241.62603, 0.00325, 0.00888, -0.00030 },
            { 2451810.21715, 365242.01767, -0.11575, 0.00337, 0.00078 },
            { 2451900.05952, 365242.74049, -0.06223, -0.00823, 0.00032 }
        };

        // Table 27.C: A, B (degrees), C (degrees per century).
        private static readonly double[] Periodic =
        {
            485, 324.96, 1934.136, 203, 337.23, 32964.467, 199, 342.08, 20.186, 182, 27.85, 445267.112,
            156, 73.14, 45036.886, 136, 171.52, 22518.443, 77, 222.54, 65928.934, 74, 296.72, 3034.906,
            70, 243.58, 9037.513, 58, 119.81, 33718.147, 52, 297.17, 150.678, 50, 21.02, 2281.226,
            45, 247.54, 29929.562, 44, 325.15, 31555.956, 29, 60.93, 4443.417, 18, 155.12, 67555.328,
            17, 288.79, 4562.452, 16, 198.04, 62894.029, 14, 199.76, 31436.921, 12, 95.39, 14577.848,
            12, 287.11, 31931.756, 12, 320.81, 34777.259, 9, 227.73, 1222.114, 8, 15.45, 16859.074
        };

        private static double Calculate(long Year, int k, bool bHighPrecision)
        {
            // Years below 1000, negative ones included, use TableA with Y = Year/1000, so 500
            // gives Y = 0.5. The year 2024 uses TableB with Y = 0.024.
            double[,] table = Year < 1000 ? TableA : TableB;
            double Y = Year < 1000 ? Year / 1000.0 : (Year - 2000) / 1000.0;
            double JDE0 = 0;
            // Horner's scheme from the Y^4 coefficient down gives table[k,0] + table[k,1]·Y + … +
            // table[k,4]·Y^4.
            for (int i = 4; i >= 0; i--)
                JDE0 = JDE0 * Y + table[k, i];
            double T = (JDE0 - Constants.J2000) / Constants.JCEphemerisDays;
            double W = (35999.373 * T - 2.47) * Math.PI / 180;
            double deltaLambda = 1 + 0.0334 * Math.Cos(W) + 0.0007 * Math.Cos(2 * W);
            double S = 0;
            // Periodic holds 24 triples A, B, C, and each adds A·cos(B + C·T) with the degrees
            // converted to radians.
            for (int i = 0; i < Periodic.Length; i += 3)
                S += Periodic[i] * Math.Cos((Periodic[i + 1] + Periodic[i + 2] * T) * Math.PI / 180);
            // S is in units of 0.00001 day. The A values total 1978 and Δλ is at least about
            // 0.966, so the shift is at most about 0.02 day.
            double JDE = JDE0 + 0.00001 * S / deltaLambda;
            if (bHighPrecision)
            {
                for (int i = 0; i < 10; i++)
                {
                    // The target longitude is k·90° (0, 90, 180 or 270). A step of
                    // 58·sin(difference) days moves JDE toward it: a longitude 0.01° short gives
                    // 58·sin 0.01° ≈ 0.0101 day, about 15 minutes later.
                    double correction = 58 * Math.Sin((k * 90 - AASun.ApparentEclipticLongitude(JDE, true)) * Math.PI / 180);
                    JDE += correction;
                    // Stops once a step is below 1e-6 day (under 0.1 s), or after 10 steps at
                    // most.
                    if (Math.Abs(correction) < 1e-6)
                        break;
                }
            }
            return JDE;
        }

        public static double NorthwardEquinox(long Year, bool bHighPrecision = false)
        {
            return Calculate(Year, 0, bHighPrecision);
        }

        public static double NorthernSolstice(long Year, bool bHighPrecision = false)
        {
            return Calculate(Year, 1, bHighPrecision);
        }

        public static double SouthwardEquinox(long Year, bool bHighPrecision = false)
        {
            return Calculate(Year, 2, bHighPrecision);
        }

        public static double SouthernSolstice(long Year, bool bHighPrecision = false)
        {
            return Calculate(Year, 3, bHighPrecision);
        }

        public static double LengthOfSpring(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            // Each hemisphere's spring runs from its own spring equinox to the next solstice in
            // the same calendar year. Both events are recomputed on every call.
            return bNorthernHemisphere ? NorthernSolstice(Year, bHighPrecision) - NorthwardEquinox(Year, bHighPrecision)
                : SouthernSolstice(Year, bHighPrecision) - SouthwardEquinox(Year, bHighPrecision);
        }

        public static double LengthOfSummer(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            // Southern summer starts at the December solstice and ends at the next year's March
            // equinox, hence Year + 1; northern winter does the same.
            return bNorthernHemisphere ? SouthwardEquinox(Year, bHighPrecision) - NorthernSolstice(Year, bHighPrecision)
                : NorthwardEquinox(Year + 1, bHighPrecision) - SouthernSolstice(Year, bHighPrecision);
        }

        public static double LengthOfAutumn(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            return bNorthernHemisphere ? SouthernSolstice(Year, bHighPrecision) - SouthwardEquinox(Year, bHighPrecision)
                : NorthernSolstice(Year, bHighPrecision) - NorthwardEquinox(Year, bHighPrecision);
        }

        public static double LengthOfWinter(long Year, bool bNorthernHemisphere, bool bHighPrecision = false)
        {
            return bNorthernHemisphere ? NorthwardEquinox(Year + 1, bHighPrecision) - SouthernSolstice(Year, bHighPrecision)
                : SouthwardEquinox(Year, bHighPrecision) - NorthernSolstice(Year, bHighPrecision);
        }
    }
}
