/*
 * Computes the Sun's geocentric position from the Earth's heliocentric VSOP87 series, then offers
 * three services built on it: the apparent longitude, the search for when that longitude reaches a
 * target, and rise, transit, set and twilight times. Position is the one path to the coordinates;
 * SolarLongitude and SolarLongitudeAfter reach it through ApparentEclipticLongitude, and
 * GetSunRiseTransitSet calls it three times and shares the results among six
 * RiseTransitSetDetails.Calculate runs. The coefficient tables are static readonly fields, built
 * by Terms once during type initialisation.
 */
using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// The Sun (Meeus, ch. 25, with the VSOP87 Earth terms of his Appendix III), the search for a
    /// given solar longitude (Calendrical Calculations) and the Sun's rise, set and twilights.
    /// bHighPrecision asks AA+ for the full VSOP87 series, which are not in the library; the book's
    /// abridged series (about 1″) serve both.
    /// </summary>
    public static class AASun
    {
        // Appendix III, Earth: L0..L5, B0..B1, R0..R4; A in 1e-8 rad (AU), B in rad, C in rad per millennium.
        private static readonly VSOP87Coefficient[][] EarthL =
        {
            Terms(175347046, 0, 0, 3341656, 4.6692568, 6283.07585, 34894, 4.6261, 12566.1517, 3497, 2.7441, 5753.3849,
                3418, 2.8289, 3.5231, 3136, 3.6277, 77713.7715, 2676, 4.4181, 7860.4194, 2343, 6.1352, 3930.2097,
                1324, 0.7425, 11506.7698, 1273, 2.0371, 529.691, 1199, 1.1096, 1577.3435, 990, 5.233, 5884.927,
                902, 2.045, 26.298, 857, 3.508, 398.149, 780, 1.179, 5223.694, 753, 2.533, 5507.553,
                505, 4.583, 18849.228, 492, 4.205, 775.523, 357, 2.92, 0.067, 317, 5.849, 11790.629,
                284, 1.899, 796.298, 271, 0.315, 10977.079, 243, 0.345, 5486.778, 206, 4.806, 2544.314,
                205, 1.869, 5573.143, 202, 2.458, 6069.777, 156, 0.833, 213.299, 132, 3.411, 2942.463,
                126, 1.083, 20.775, 115, 0.645, 0.98, 103, 0.636, 4694.003, 102, 0.976, 15720.839,
                102, 4.267, 7.114, 99, 6.21, 2146.17, 98, 0.68, 155.42, 86, 5.98, 161000.69,
                85, 1.3, 6275.96, 85, 3.67, 71430.7, 80, 1.81, 17260.15, 79, 3.04, 12036.46,
                75, 1.76, 5088.63, 74, 3.5, 3154.69, 74, 4.68, 801.82, 70, 0.83, 9437.76,
                62, 3.98, 8827.39, 61, 1.82, 7084.9, 57, 2.78, 6286.6, 56, 4.39, 14143.5,
                56, 3.47, 6279.55, 52, 0.19, 12139.55, 52, 1.33, 1748.02, 51, 0.28, 5856.48,
                49, 0.49, 1194.45, 41, 5.37, 8429.24, 41, 2.4, 19651.05, 39, 6.17, 10447.39,
                37, 6.04, 10213.29, 37, 2.57, 1059.38, 36, 1.71, 2352.87, 36, 1.78, 6812.77,
                33, 0.59, 17789.85, 30, 0.44, 83996.85, 30, 2.74, 1349.87, 25, 3.16, 4690.48),
            Terms(628331966747, 0, 0, 206059, 2.678235, 6283.07585, 4303, 2.6351, 12566.1517, 425, 1.59, 3.523,
                119, 5.796, 26.298, 109, 2.966, 1577.344, 93, 2.59, 18849.23, 72, 1.14, 529.69,
                68, 1.87, 398.15, 67, 4.41, 5507.55, 59, 2.89, 5223.69, 56, 2.17, 155.42,
                45, 0.4, 796.3, 36, 0.47, 775.52, 29, 2.65, 7.11, 21, 5.34, 0.98,
                19, 1.85, 5486.78, 19, 4.97, 213.3, 17, 2.99, 6275.96, 16, 0.03, 2544.31,
                16, 1.43, 2146.17, 15, 1.21, 10977.08, 12, 2.83, 1748.02, 12, 3.26, 5088.63,
                12, 5.27, 1194.45, 12, 2.08, 4694, 11, 0.77, 553.57, 10, 1.3, 6286.6,
                10, 4.24, 1349.87, 9, 2.7, 242.73, 9, 5.64, 951.72, 8, 5.3, 2352.87,
                6, 2.65, 9437.76, 6, 4.67, 4690.48),
            Terms(52919, 0, 0, 8720, 1.0721, 6283.0758, 309, 0.867, 12566.152, 27, 0.05, 3.52,
                16, 5.19, 26.3, 16, 3.68, 155.42, 10, 0.76, 18849.23, 9, 2.06, 77713.77,
                7, 0.83, 775.52, 5, 4.66, 1577.34, 4, 1.03, 7.11, 4, 3.44, 5573.14,
                3, 5.14, 796.3, 3, 6.05, 5507.55, 3, 1.19, 242.73, 3, 6.12, 529.69,
                3, 0.31, 398.15, 3, 2.28, 553.57, 2, 4.38, 5223.69, 2, 3.75, 0.98),
            Terms(289, 5.844, 6283.076, 35, 0, 0, 17, 5.49, 12566.15, 3, 5.2, 155.42,
                1, 4.72, 3.52, 1, 5.3, 18849.23, 1, 5.97, 242.73),
            Terms(114, 3.142, 0, 8, 4.13, 6283.08, 1, 3.84, 12566.15),
            Terms(1, 3.14, 0)
        };

        /// <summary>
        /// Latitude series B0 and B1; after the scaling in Terms the amplitudes are radians, and
        /// Position negates the sum because the Sun's geocentric latitude is opposite to the
        /// Earth's heliocentric latitude.
        /// </summary>
        private static readonly VSOP87Coefficient[][] EarthB =
        {
            Terms(280, 3.199, 84334.662, 102, 5.422, 5507.553, 80, 3.88, 5223.69, 44, 3.7, 2352.87, 32, 4, 1577.34),
            Terms(9, 3.9, 5507.55, 6, 1.73, 5223.69)
        };

        /// <summary>
        /// Radius series R0 to R4 in AU after scaling; the constant term 100013989 of R0 becomes
        /// 1.00013989, close to the mean Earth–Sun distance.
        /// </summary>
        private static readonly VSOP87Coefficient[][] EarthR =
        {
            Terms(100013989, 0, 0, 1670700, 3.0984635, 6283.07585, 13956, 3.05525, 12566.1517, 3084, 5.1985, 77713.7715,
                1628, 1.1739, 5753.3849, 1576, 2.8469, 7860.4194, 925, 5.453, 11506.77, 542, 4.564, 3930.21,
                472, 3.661, 5884.927, 346, 0.964, 5507.553, 329, 5.9, 5223.694, 307, 0.299, 5573.143,
                243, 4.273, 11790.629, 212, 5.847, 1577.344, 186, 5.022, 10977.079, 175, 3.012, 18849.228,
                110, 5.055, 5486.778, 98, 0.89, 6069.78, 86, 5.69, 15720.84, 86, 1.27, 161000.69,
                65, 0.27, 17260.15, 63, 0.92, 529.69, 57, 2.01, 83996.85, 56, 5.24, 71430.7,
                49, 3.25, 2544.31, 47, 2.58, 775.52, 45, 5.54, 9437.76, 43, 6.01, 6275.96,
                39, 5.36, 4694, 38, 2.39, 8827.39, 37, 0.83, 19651.05, 37, 4.9, 12139.55,
                36, 1.67, 12036.46, 35, 1.84, 2942.46, 33, 0.24, 7084.9, 32, 0.18, 5088.63,
                32, 1.78, 398.15, 28, 1.21, 6286.6, 28, 1.9, 6279.55, 26, 4.59, 10447.39),
            Terms(103019, 1.10749, 6283.07585, 1721, 1.0644, 12566.1517, 702, 3.142, 0, 32, 1.02, 18849.23,
                31, 2.84, 5507.55, 25, 1.32, 5223.69, 18, 1.42, 1577.34, 10, 5.91, 10977.08,
                9, 1.42, 6275.96, 9, 0.27, 5486.78),
            Terms(4359, 5.7846, 6283.0758, 124, 5.579, 12566.152, 12, 3.14, 0, 9, 3.63, 77713.77,
                6, 1.87, 5573.14, 3, 5.47, 18849.23),
            Terms(145, 4.273, 6283.076, 7, 3.92, 12566.15),
            Terms(4, 2.56, 6283.08)
        };

        /// <summary>
        /// Turns a flat list of (A, B, C) triples into coefficients, multiplying only A by 1e-8 so
        /// the tables can hold the book's integers; B and C are copied unchanged.
        /// </summary>
        private static VSOP87Coefficient[] Terms(params double[] v)
        {
            // Integer division: a list whose length is not a multiple of three drops its trailing
            // one or two values, so every call must supply whole triples.
            VSOP87Coefficient[] terms = new VSOP87Coefficient[v.Length / 3];
            for (int i = 0; i < terms.Length; i++)
                terms[i] = new VSOP87Coefficient { A = v[3 * i] * 1e-8, B = v[3 * i + 1], C = v[3 * i + 2] };
            return terms;
        }

        /// <summary>
        /// Geocentric ecliptic longitude and latitude of date (degrees, FK5) and distance (AU);
        /// apparent adds nutation and aberration to the longitude. JD in TT.
        /// </summary>
        private static void Position(double JD, bool apparent, out double Lambda, out double Beta, out double R)
        {
            // Heliocentric longitude of the Earth, converted from radians to degrees; Theta below
            // adds 180° to make it the geocentric longitude of the Sun.
            double L = VSOP87.Calculate(JD, EarthL, EarthL.Length, true) * 180 / Math.PI;
            double B = VSOP87.Calculate(JD, EarthB, EarthB.Length, false) * 180 / Math.PI;
            // R stays in AU; it feeds the aberration term and is handed back to callers.
            R = VSOP87.Calculate(JD, EarthR, EarthR.Length, false);
            // Julian centuries from J2000; at JD 2451545 + 36525 it is exactly 1.
            double T = (JD - Constants.J2000) / Constants.JCEphemerisDays;
            double Theta = L + 180;
            // Meeus (25.9) auxiliary longitude λ′ for the FK5 conversion, kept in radians because
            // it is only used inside cos and sin.
            double LambdaDash = (Theta - 1.397 * T - 0.00031 * T * T) * Math.PI / 180;
            // FK5 correction of −0.09033″ to the longitude, expressed in degrees.
            Lambda = Theta - 0.09033 / 3600;
            // B is negated to turn the Earth's heliocentric latitude into the Sun's geocentric
            // one, then the FK5 term 0.03916″(cos λ′ − sin λ′) is added; the latitude gets no
            // nutation or aberration.
            Beta = -B + 0.03916 * (Math.Cos(LambdaDash) - Math.Sin(LambdaDash)) / 3600;
            // Nutation in longitude and the aberration −20.4898″/R are summed in arcseconds and
            // divided by 3600; at R = 1 AU the aberration is about −0.00569°.
            if (apparent)
                Lambda += (Nutation.NutationInLongitude(JD) - 20.4898 / R) / 3600;
            // C# % keeps the sign of the dividend, so a remainder such as −2 is lifted to 358 by
            // the next lines, leaving the result in 0..360.
            Lambda %= 360;
            if (Lambda < 0)
                Lambda += 360;
        }

        /// <summary>Apparent geocentric longitude of the Sun in degrees, JD in TT.</summary>
        public static double ApparentEclipticLongitude(double JD, bool bHighPrecision)
        {
            // bHighPrecision does not reach Position, so both settings give the same value.
            Position(JD, true, out double Lambda, out _, out _);
            return Lambda;
        }

        /// <summary>CC3 solar-longitude: the apparent longitude, 0..360.</summary>
        public static double SolarLongitude(double JD)
        {
            // Passes false; as above, the flag has no effect on the result.
            return ApparentEclipticLongitude(JD, false);
        }

        /// <summary>
        /// CC3 solar-longitude-after: the first moment (TT) after JD when the apparent longitude of
        /// the Sun is Lambda degrees; bisection inside ±5 days of the mean-motion estimate.
        /// </summary>
        public static double SolarLongitudeAfter(double Lambda, double JD)
        {
            // Days per degree of mean solar motion, 365.242189 / 360 ≈ 1.0146.
            double rate = Constants.MeanTropicalYear / 360;
            // Estimate from the arc still to go: Mod puts it in 0..360, so going from 350° to a
            // target of 0° the arc is 10° and tau is about JD + 10.15 days.
            double tau = JD + rate * CoordinateTransformation.Mod(Lambda - SolarLongitude(JD), 360);
            // The bracket spans ±5 days around the estimate but never starts before JD, so a
            // crossing earlier than JD cannot be returned.
            double a = Math.Max(JD, tau - 5), b = tau + 5;
            // Halving stops once the bracket is at most 1e-6 day, about 0.09 s.
            while (b - a > 1e-6)
            {
                double mid = (a + b) / 2;
                // A difference below 180° means the Sun has already passed Lambda at mid, so the
                // crossing is in the left half; when Lambda equals the longitude at JD, every mid
                // tests as passed and the result converges to JD.
                if (CoordinateTransformation.Mod(SolarLongitude(mid) - Lambda, 360) < 180)
                    b = mid;
                else
                    a = mid;
            }
            return (a + b) / 2;
        }

        /// <summary>
        /// Rise, transit and set of the Sun (h0 = -0.8333°) for the day starting at JD (0h UT),
        /// in hours UT, with the twilights: golden hour +6°, blue hour -4°, civil -6°, nautical
        /// -12°, astronomical -18°. Longitude west-positive, degrees.
        /// </summary>
        public static RiseTransitSetDetails GetSunRiseTransitSet(double JD, double Longitude, double Latitude, bool bHighPrecision)
        {
            // Positions for JD − 1, JD and JD + 1 at indices 0, 1 and 2, handed to Calculate in
            // that order.
            double[] alpha = new double[3], delta = new double[3];
            for (int i = 0; i < 3; i++)
            {
                double jd = JD + i - 1;
                Position(jd, true, out double Lambda, out double Beta, out _);
                // Uses the true obliquity, mean plus nutation in obliquity in arcseconds over
                // 3600, to match the apparent longitude from Position.
                AAMoon.EclipticToEquatorial(Lambda, Beta, Nutation.MeanObliquityOfEcliptic(jd) + Nutation.NutationInObliquity(jd) / 3600, out double a, out delta[i]);
                // Right ascension goes from degrees to hours, e.g. 180° becomes 12 h.
                alpha[i] = a / 15;
            }
            // The closure captures the arrays, so the six runs below share one set of positions
            // and differ only in the altitude h0.
            Func<double, RiseTransitSetDetails> at = h0 => RiseTransitSetDetails.Calculate(JD, alpha[0], delta[0], alpha[1], delta[1],
                alpha[2], delta[2], Longitude, Latitude, h0);
            // Standard altitude −0.8333° (50′), the usual allowance for refraction plus the solar
            // semidiameter.
            RiseTransitSetDetails details = at(-0.8333);
            RiseTransitSetDetails golden = at(6), blue = at(-4), civil = at(-6), nautical = at(-12), astronomical = at(-18);
            // True when at least one of the five twilight altitudes yields a valid rise; the set
            // flags are not consulted for this.
            details.bTwilightsValid = golden.bRiseValid || blue.bRiseValid || civil.bRiseValid || nautical.bRiseValid || astronomical.bRiseValid;
            // Each twilight time is NaN when its event does not occur, so callers must test it
            // with double.IsNaN rather than compare it to a number.
            details.GoldenHourRise = golden.bRiseValid ? golden.Rise : double.NaN;
            details.GoldenHourSet = golden.bSetValid ? golden.Set : double.NaN;
            details.BlueHourRise = blue.bRiseValid ? blue.Rise : double.NaN;
            details.BlueHourSet = blue.bSetValid ? blue.Set : double.NaN;
            details.CivilTwilightRise = civil.bRiseValid ? civil.Rise : double.NaN;
            details.CivilTwilightSet = civil.bSetValid ? civil.Set : double.NaN;
            details.NauticalTwilightRise = nautical.bRiseValid ? nautical.Rise : double.NaN;
            details.NauticalTwilightSet = nautical.bSetValid ? nautical.Set : double.NaN;
            details.AstronomicalTwilightRise = astronomical.bRiseValid ? astronomical.Rise : double.NaN;
            details.AstronomicalTwilightSet = astronomical.bSetValid ? astronomical.Set : double.NaN;
            return details;
        }
    }
}
