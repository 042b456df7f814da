/*
 * Moves star and ecliptic positions from one equinox to another. PrecessEquatorial (FK5 angles)
 * and PrecessEquatorialFK4 only produce ζ, z and θ in arcseconds and share Rotate for the rotation
 * itself. PrecessEcliptic works directly in ecliptic coordinates.
 * CalculateEllipticalPositionOfAStar chains the steps: proper motion from J2000 to JD, precession,
 * then equatorial to ecliptic with optional nutation.
 */
using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Precession (Meeus, ch. 21) and the ecliptic position of date of a catalogue star.
    /// </summary>
    public static class Precession
    {
        public enum PrecessMethod { FK4, FK5 }

        private const double rad = Math.PI / 180;

        /// <summary>Ecliptic coordinates (degrees) of the equinox of JD0 to that of JD (21.5-21.7).</summary>
        public static AA2DCoordinate PrecessEcliptic(double Lambda0, double Beta0, double JD0, double JD)
        {
            // T places the starting equinox JD0 and t the span to JD, both in units of
            // Constants.JCEphemerisDays days. With t = 0, η and p are zero and the position comes
            // back unchanged.
            double T = (JD0 - Constants.J2000) / Constants.JCEphemerisDays, t = (JD - JD0) / Constants.JCEphemerisDays;
            double T2 = T * T, t2 = t * t;
            double eta = ((47.0029 - 0.06603 * T + 0.000598 * T2) * t + (-0.03302 + 0.000598 * T) * t2 + 0.000060 * t2 * t) / 3600 * rad;
            double Pi = (174.876384 + (3289.4789 * T + 0.60622 * T2 - (869.8089 + 0.50491 * T) * t + 0.03536 * t2) / 3600) * rad;
            double p = ((5029.0966 + 2.22226 * T - 0.000042 * T2) * t + (1.11113 - 0.000042 * T) * t2 - 0.000006 * t2 * t) / 3600 * rad;
            double l = Lambda0 * rad, b = Beta0 * rad;
            double A = Math.Cos(eta) * Math.Cos(b) * Math.Sin(Pi - l) - Math.Sin(eta) * Math.Sin(b);
            double B = Math.Cos(b) * Math.Cos(Pi - l);
            double C = Math.Cos(eta) * Math.Sin(b) + Math.Sin(eta) * Math.Cos(b) * Math.Sin(Pi - l);
            return new AA2DCoordinate { X = CoordinateTransformation.MapTo0To360Range((p + Pi - Math.Atan2(A, B)) / rad), Y = Math.Asin(C) / rad };
        }

        /// <summary>
        /// Equatorial coordinates with Newcomb's FK4 angles. Unlike AA+, α is in degrees in and out:
        /// the only caller (Ayanamsa) passes a longitude in degrees.
        /// </summary>
        public static AA2DCoordinate PrecessEquatorialFK4(double Alpha0, double Delta0, double JD0, double JD)
        {
            // The FK4 angles count T from JD 2415020.3135 and t in units of 36524.2199 days, not
            // from J2000.
            double T = (JD0 - 2415020.3135) / 36524.2199, t = (JD - JD0) / 36524.2199, t2 = t * t, t3 = t2 * t;
            double zeta = (2304.250 + 1.396 * T) * t + 0.302 * t2 + 0.018 * t3;
            double z = zeta + 0.791 * t2 + 0.001 * t3;
            double theta = (2004.682 - 0.853 * T) * t - 0.426 * t2 - 0.042 * t3;
            return Rotate(Alpha0, Delta0, zeta, z, theta);
        }

        private static AA2DCoordinate PrecessEquatorial(double Alpha0, double Delta0, double JD0, double JD)
        {
            double T = (JD0 - Constants.J2000) / Constants.JCEphemerisDays, t = (JD - JD0) / Constants.JCEphemerisDays, T2 = T * T, t2 = t * t, t3 = t2 * t;
            double common = 2306.2181 + 1.39656 * T - 0.000139 * T2;
            double zeta = common * t + (0.30188 - 0.000344 * T) * t2 + 0.017998 * t3;
            double z = common * t + (1.09468 + 0.000066 * T) * t2 + 0.018203 * t3;
            double theta = (2004.3109 - 0.85330 * T - 0.000217 * T2) * t - (0.42665 + 0.000217 * T) * t2 - 0.041833 * t3;
            return Rotate(Alpha0, Delta0, zeta, z, theta);
        }

        // 21.4, angles in arcseconds, α and δ in degrees.
        private static AA2DCoordinate Rotate(double Alpha0, double Delta0, double zeta, double z, double theta)
        {
            zeta = zeta / 3600 * rad; z = z / 3600 * rad; theta = theta / 3600 * rad;
            double a = Alpha0 * rad, d = Delta0 * rad;
            double A = Math.Cos(d) * Math.Sin(a + zeta);
            double B = Math.Cos(theta) * Math.Cos(d) * Math.Cos(a + zeta) - Math.Sin(theta) * Math.Sin(d);
            double C = Math.Sin(theta) * Math.Cos(d) * Math.Cos(a + zeta) + Math.Cos(theta) * Math.Sin(d);
            // atan2 keeps the quadrant of α + z, and MapTo0To360Range brings the sum back into
            // 0–360°. δ comes from asin, so it stays within ±90°.
            return new AA2DCoordinate { X = CoordinateTransformation.MapTo0To360Range((Math.Atan2(A, B) + z) / rad), Y = Math.Asin(C) / rad };
        }

        /// <summary>
        /// Ecliptic longitude (X) and latitude (Y) in degrees, mean equinox of JD, of a J2000 star
        /// (RA in hours, proper motions in mas/yr with the RA one times cos δ). bMotionInSpace uses
        /// distance and radial velocity too (Meeus p. 141); bNutation gives the true equinox.
        /// </summary>
        public static AA2DCoordinate CalculateEllipticalPositionOfAStar(double JD, StarsCatalog.StarInformation star, PrecessMethod method, bool bMotionInSpace, bool bNutation)
        {
            // Elapsed Julian years from J2000, negative before it; the proper motions are applied
            // per year.
            double years = (JD - Constants.J2000) / 365.25;
            double a = star.Alpha0 * 15 * rad, d = star.Delta0 * rad;
            // Dividing mas/yr by 3,600,000 gives degrees per year. Dividing by cos δ removes the
            // catalogue's cos δ factor, so the RA rate grows as δ nears ±90°.
            double da = star.ProperMotionAlpha / 3600000 * rad / Math.Cos(d), dd = star.ProperMotionDelta / 3600000 * rad;
            if (bMotionInSpace)
            {
                // With RadialVelocity in km/s, dividing by 977792 gives parsecs per Julian year,
                // which matches a Distance in parsecs.
                double r = star.Distance, dr = star.RadialVelocity / 977792;
                double x = r * Math.Cos(d) * Math.Cos(a), y = r * Math.Cos(d) * Math.Sin(a), zz = r * Math.Sin(d);
                double dx = x / r * dr - zz * dd * Math.Cos(a) - y * da;
                double dy = y / r * dr - zz * dd * Math.Sin(a) + x * da;
                double dz = zz / r * dr + r * dd * Math.Cos(d);
                // The star moves in a straight line at constant velocity, and α and δ are read
                // back from the new vector, with atan2 keeping α's quadrant.
                x += years * dx; y += years * dy; zz += years * dz;
                a = Math.Atan2(y, x);
                d = Math.Atan2(zz, Math.Sqrt(x * x + y * y));
            }
            else
            {
                a += years * da;
                d += years * dd;
            }
            // Both methods take α and δ in degrees and precess from the J2000 equinox to JD.
            AA2DCoordinate equatorial = method == PrecessMethod.FK5
                ? PrecessEquatorial(a / rad, d / rad, Constants.J2000, JD)
                : PrecessEquatorialFK4(a / rad, d / rad, Constants.J2000, JD);
            // The /3600 treats the nutation in obliquity as arcseconds. Without bNutation the mean
            // obliquity and mean equinox are used.
            double epsilon = Nutation.MeanObliquityOfEcliptic(JD) + (bNutation ? Nutation.NutationInObliquity(JD) / 3600 : 0);
            double e = epsilon * rad, ra = equatorial.X * rad, dec = equatorial.Y * rad;
            // Equatorial to ecliptic with obliquity ε; atan2 keeps λ in the right quadrant before
            // it is mapped to 0–360°.
            double Lambda = Math.Atan2(Math.Sin(ra) * Math.Cos(e) + Math.Tan(dec) * Math.Sin(e), Math.Cos(ra)) / rad;
            double Beta = Math.Asin(Math.Sin(dec) * Math.Cos(e) - Math.Cos(dec) * Math.Sin(e) * Math.Sin(ra)) / rad;
            // Nutation in longitude is added after the conversion, turning the mean-equinox λ into
            // one for the true equinox; β is left unchanged.
            if (bNutation)
                Lambda += Nutation.NutationInLongitude(JD) / 3600;
            return new AA2DCoordinate { X = CoordinateTransformation.MapTo0To360Range(Lambda), Y = Beta };
        }
    }
}
