using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The illuminated fraction of the Moon's disk and the quantities behind it (Meeus, ch. 48).
	/// </summary>
	public static class MoonIlluminatedFraction
	{
		private const double AstronomicalUnit = 149597870.7;

		/// <summary>
		/// For the instant JDE (TT): R, the Sun's distance (AU); Δ, the Moon's distance (km); ψ,
		/// the geocentric elongation; i, the phase angle (degrees); k, the illuminated fraction; χ,
		/// the position angle of the bright limb (degrees, 0..360).
		/// </summary>
		internal static IlluminatedFractionOfTheMoonDetails IlluminatedFractionOfTheMoon(double JDE)
		{
			double epsilon = Nutation.MeanObliquityOfEcliptic(JDE) + Nutation.NutationInObliquity(JDE) / 3600;
			AAMoon.ApparentEquatorialPosition(JDE, out double alpha, out double delta, out double Delta);
			AAMoon.EclipticToEquatorial(AASun.ApparentEclipticLongitude(JDE, false), 0, epsilon, out double alpha0, out double delta0);

			// The Sun's distance from the equation of the centre (Meeus, ch. 25)
			double T = (JDE - Constants.J2000) / Constants.JCEphemerisDays;
			double M = CoordinateTransformation.DegreesToRadians(357.52911 + 35999.05029 * T - 0.0001537 * T * T);
			double e = 0.016708634 - 0.000042037 * T - 0.0000001267 * T * T;
			double C = (1.914602 - 0.004817 * T - 0.000014 * T * T) * Math.Sin(M) + (0.019993 - 0.000101 * T) * Math.Sin(2 * M) + 0.000289 * Math.Sin(3 * M);
			double R = 1.000001018 * (1 - e * e) / (1 + e * Math.Cos(M + CoordinateTransformation.DegreesToRadians(C)));

			double a = CoordinateTransformation.DegreesToRadians(alpha), d = CoordinateTransformation.DegreesToRadians(delta);
			double a0 = CoordinateTransformation.DegreesToRadians(alpha0), d0 = CoordinateTransformation.DegreesToRadians(delta0);
			double psi = Math.Acos(Math.Sin(d0) * Math.Sin(d) + Math.Cos(d0) * Math.Cos(d) * Math.Cos(a0 - a));
			double Rkm = R * AstronomicalUnit;
			double i = Math.Atan2(Rkm * Math.Sin(psi), Delta - Rkm * Math.Cos(psi));
			double k = (1 + Math.Cos(i)) / 2;
			double chi = Math.Atan2(Math.Cos(d0) * Math.Sin(a0 - a), Math.Sin(d0) * Math.Cos(d) - Math.Cos(d0) * Math.Sin(d) * Math.Cos(a0 - a));

			return new IlluminatedFractionOfTheMoonDetails(R, Delta, psi * 180 / Math.PI, i * 180 / Math.PI, k,
				CoordinateTransformation.MapTo0To360Range(chi * 180 / Math.PI));
		}
	}
}
