/*
 * Decides whether the new or full moon of lunation k brings an eclipse, and of what kind. Both
 * public methods call Calculate, which first rejects the lunation by the Moon's argument of
 * latitude and otherwise returns the time of maximum, γ and u. The solar method sorts γ and u into
 * central, non-central or partial, and total, annular or hybrid. The lunar method turns them into
 * umbral and penumbral magnitudes.
 */
using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// Solar and lunar eclipses (Meeus, ch. 54). k is the lunation number: an integer for a new
	/// moon, an integer + 0.5 for a full moon. Without an eclipse the details have no flag set.
	/// </summary>
	public static class Eclipses
	{
		public static SolarEclipseDetails CalculateSolar(double k)
		{
			SolarEclipseDetails details = new SolarEclipseDetails();
			if (!Calculate(k, out double jde, out double gamma, out double u))
				return details;
			details.TimeOfMaximumEclipse = jde;
			double g = Math.Abs(gamma);
			// Below 0.9972 the shadow axis meets the Earth. Negative u means the umbral cone
			// reaches it (total), and u above the limit means annular. Anything in between is
			// annular-total, as for γ = 0 with u = 0.003, where the limit is 0.00464.
			if (g < 0.9972)
			{
				details.type = SolarEclipseDetails.Flags.CENTRAL_ECLIPSE;
				if (u < 0)
					details.type |= SolarEclipseDetails.Flags.TOTAL_ECLIPSE;
				else if (u > 0.0047 || u >= 0.00464 * Math.Sqrt(1 - gamma * gamma))
					details.type |= SolarEclipseDetails.Flags.ANNULAR_ECLIPSE;
				else
					details.type |= SolarEclipseDetails.Flags.ANNULAR_TOTAL_ECLIPSE;
			}
			else if (g < 0.9972 + Math.Abs(u))
				details.type = SolarEclipseDetails.Flags.NON_CENTRAL_ECLIPSE
					| (u < 0 ? SolarEclipseDetails.Flags.TOTAL_ECLIPSE : SolarEclipseDetails.Flags.ANNULAR_ECLIPSE);
			else if (g < 1.5433 + u)
				details.type = SolarEclipseDetails.Flags.PARTIAL_ECLIPSE;
			return details;
		}

		public static LunarEclipseDetails CalculateLunar(double k)
		{
			LunarEclipseDetails details = new LunarEclipseDetails();
			if (!Calculate(k, out double jde, out double gamma, out double u))
				return details;
			details.TimeOfMaximumEclipse = jde;
			// The magnitudes fall as |γ| grows. For γ = 0.3 and u = 0.01, (1.0128 − 0.01 − 0.3) /
			// 0.545 ≈ 1.29 gives a total eclipse.
			double umbralMagnitude = (1.0128 - u - Math.Abs(gamma)) / 0.5450;
			double penumbralMagnitude = (1.5573 + u - Math.Abs(gamma)) / 0.5450;
			if (umbralMagnitude >= 1)
				details.type = LunarEclipseDetails.Flags.TOTAL_ECLIPSE;
			else if (umbralMagnitude > 0)
				details.type = LunarEclipseDetails.Flags.PARTIAL_ECLIPSE;
			else if (penumbralMagnitude > 0)
				details.type = LunarEclipseDetails.Flags.PENUMBRAL_ECLIPSE;
			return details;
		}

		/// <summary>
		/// The time of maximum eclipse (JDE), γ (least distance of the shadow axis from the
		/// Earth's centre, in Earth radii) and u (radius of the umbral cone in the fundamental
		/// plane); false when the Moon is too far from a node for any eclipse.
		/// </summary>
		private static bool Calculate(double k, out double jde, out double gamma, out double u)
		{
			double T = k / 1236.85;
			double T2 = T * T, T3 = T2 * T, T4 = T3 * T;
			double F = CoordinateTransformation.DegreesToRadians(160.7108 + 390.67050284 * k - 0.0016118 * T2 - 0.00000227 * T3 + 0.000000011 * T4);
			jde = gamma = u = 0;
			// F near 0° or 180° puts the Moon near a node. |sin F| above 0.36, as for F = 30° with
			// sin F = 0.5, rules out any eclipse before the long series are evaluated.
			if (Math.Abs(Math.Sin(F)) > 0.36)
				return false;

			// An integer k is a new moon; any fractional part, including the -0.5 that % gives for
			// a negative k, selects the full-moon coefficients.
			bool newMoon = k % 1 == 0;
			double E = 1 - 0.002516 * T - 0.0000074 * T2;
			double M = CoordinateTransformation.DegreesToRadians(2.5534 + 29.10535670 * k - 0.0000014 * T2 - 0.00000011 * T3);
			double Mdash = CoordinateTransformation.DegreesToRadians(201.5643 + 385.81693528 * k + 0.0107582 * T2 + 0.00001238 * T3 - 0.000000058 * T4);
			double Omega = CoordinateTransformation.DegreesToRadians(124.7746 - 1.56375588 * k + 0.0020672 * T2 + 0.00000215 * T3);
			double F1 = F - CoordinateTransformation.DegreesToRadians(0.02665 * Math.Sin(Omega));
			double A1 = CoordinateTransformation.DegreesToRadians(299.77 + 0.107408 * k - 0.009173 * T2);

			jde = 2451550.09766 + 29.530588861 * k + 0.00015437 * T2 - 0.000000150 * T3 + 0.00000000073 * T4
				+ (newMoon ? -0.4075 : -0.4065) * Math.Sin(Mdash) + (newMoon ? 0.1721 : 0.1727) * E * Math.Sin(M)
				+ 0.0161 * Math.Sin(2 * Mdash) - 0.0097 * Math.Sin(2 * F1) + 0.0073 * E * Math.Sin(Mdash - M)
				- 0.0050 * E * Math.Sin(Mdash + M) - 0.0023 * Math.Sin(Mdash - 2 * F1) + 0.0021 * E * Math.Sin(2 * M)
				+ 0.0012 * Math.Sin(Mdash + 2 * F1) + 0.0006 * E * Math.Sin(2 * Mdash + M) - 0.0004 * Math.Sin(3 * Mdash)
				- 0.0003 * E * Math.Sin(M + 2 * F1) + 0.0003 * Math.Sin(A1) - 0.0002 * E * Math.Sin(M - 2 * F1)
				- 0.0002 * E * Math.Sin(2 * Mdash - M) - 0.0002 * Math.Sin(Omega);

			double P = 0.2070 * E * Math.Sin(M) + 0.0024 * E * Math.Sin(2 * M) - 0.0392 * Math.Sin(Mdash)
				+ 0.0116 * Math.Sin(2 * Mdash) - 0.0073 * E * Math.Sin(Mdash + M) + 0.0067 * E * Math.Sin(Mdash - M)
				+ 0.0118 * Math.Sin(2 * F1);
			double Q = 5.2207 - 0.0048 * E * Math.Cos(M) + 0.0020 * E * Math.Cos(2 * M) - 0.3299 * Math.Cos(Mdash)
				- 0.0060 * E * Math.Cos(Mdash + M) + 0.0041 * E * Math.Cos(Mdash - M);
			double W = Math.Abs(Math.Cos(F1));
			gamma = (P * Math.Cos(F1) + Q * Math.Sin(F1)) * (1 - 0.0048 * W);
			u = 0.0059 + 0.0046 * E * Math.Cos(M) - 0.0182 * Math.Cos(Mdash) + 0.0004 * Math.Cos(2 * Mdash)
				- 0.0005 * Math.Cos(M + Mdash);
			return true;
		}
	}
}
