using System;
using System.Collections.Generic;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The Moon's perigees and apogees (Meeus, ch. 50). k is an integer for a perigee and an
	/// integer + 0.5 for an apogee; k = 0 is the perigee of 1999 December 22.
	/// </summary>
	public static class MoonPerigeeApogee
	{
		public enum EventType
		{
			PerigeesAndApogees,
			Perigees,
			Apogees,
			ExtremePerigeesAndApogees,
			ExtremePerigees,
			ExtremeApogees
		}

		// An extreme perigee comes closer, an extreme apogee goes farther than these (km); over
		// 1900-2100 that is one perigee and one apogee in every two or three years.
		private const double ExtremePerigeeDistance = 356800;
		private const double ExtremeApogeeDistance = 406600;

		// Tables 50.A and 50.B: multiples of D, M, F; coefficient and its change per century T.
		// Times in days (sine terms), parallaxes in arcseconds (cosine terms).
		private static readonly double[,] PerigeeTerms =
		{
			{ 2, 0, 0, -1.6769, 0 }, { 4, 0, 0, 0.4589, 0 }, { 6, 0, 0, -0.1856, 0 }, { 8, 0, 0, 0.0883, 0 },
			{ 2, -1, 0, -0.0773, 0.00019 }, { 0, 1, 0, 0.0502, -0.00013 }, { 10, 0, 0, -0.0460, 0 }, { 4, -1, 0, 0.0422, -0.00011 },
			{ 6, -1, 0, -0.0256, 0 }, { 12, 0, 0, 0.0253, 0 }, { 1, 0, 0, 0.0237, 0 }, { 8, -1, 0, 0.0162, 0 },
			{ 14, 0, 0, -0.0145, 0 }, { 0, 0, 2, 0.0129, 0 }, { 3, 0, 0, -0.0112, 0 }, { 10, -1, 0, -0.0104, 0 },
			{ 16, 0, 0, 0.0086, 0 }, { 12, -1, 0, 0.0069, 0 }, { 5, 0, 0, 0.0066, 0 }, { 2, 0, 2, -0.0053, 0 },
			{ 18, 0, 0, -0.0052, 0 }, { 14, -1, 0, -0.0046, 0 }, { 7, 0, 0, -0.0041, 0 }, { 2, 1, 0, 0.0040, 0 },
			{ 20, 0, 0, 0.0032, 0 }, { 1, 1, 0, -0.0032, 0 }, { 16, -1, 0, 0.0031, 0 }, { 4, 1, 0, -0.0029, 0 },
			{ 9, 0, 0, 0.0027, 0 }, { 4, 0, 2, 0.0027, 0 }, { 2, -2, 0, -0.0027, 0 }, { 4, -2, 0, 0.0024, 0 },
			{ 6, -2, 0, -0.0021, 0 }, { 22, 0, 0, -0.0021, 0 }, { 18, -1, 0, -0.0021, 0 }, { 6, 1, 0, 0.0019, 0 },
			{ 11, 0, 0, -0.0018, 0 }, { 8, 1, 0, -0.0014, 0 }, { 4, 0, -2, -0.0014, 0 }, { 6, 0, 2, -0.0014, 0 },
			{ 3, 1, 0, 0.0014, 0 }, { 5, 1, 0, -0.0014, 0 }, { 13, 0, 0, 0.0013, 0 }, { 20, -1, 0, 0.0013, 0 },
			{ 3, 2, 0, 0.0011, 0 }, { 4, -2, 2, -0.0011, 0 }, { 1, 2, 0, -0.0011, 0 }, { 22, -1, 0, -0.0009, 0 },
			{ 0, 0, 4, -0.0008, 0 }, { 6, 0, -2, 0.0008, 0 }, { 2, 1, -2, 0.0008, 0 }, { 0, 2, 0, 0.0007, 0 },
			{ 0, -1, 2, 0.0007, 0 }, { 2, 0, 4, 0.0007, 0 }, { 0, -2, 2, -0.0006, 0 }, { 2, 2, -2, -0.0006, 0 },
			{ 24, 0, 0, 0.0006, 0 }, { 4, 0, -4, 0.0005, 0 }, { 2, 2, 0, 0.0005, 0 }, { 1, -1, 0, -0.0004, 0 }
		};

		private static readonly double[,] ApogeeTerms =
		{
			{ 2, 0, 0, 0.4392, 0 }, { 4, 0, 0, 0.0684, 0 }, { 0, 1, 0, 0.0456, -0.00011 }, { 2, -1, 0, 0.0426, -0.00011 },
			{ 0, 0, 2, 0.0212, 0 }, { 1, 0, 0, -0.0189, 0 }, { 6, 0, 0, 0.0144, 0 }, { 4, -1, 0, 0.0113, 0 },
			{ 2, 0, 2, 0.0047, 0 }, { 1, 1, 0, 0.0036, 0 }, { 8, 0, 0, 0.0035, 0 }, { 6, -1, 0, 0.0034, 0 },
			{ 2, 0, -2, -0.0034, 0 }, { 2, -2, 0, 0.0022, 0 }, { 3, 0, 0, -0.0017, 0 }, { 4, 0, 2, 0.0013, 0 },
			{ 8, -1, 0, 0.0011, 0 }, { 4, -2, 0, 0.0010, 0 }, { 10, 0, 0, 0.0009, 0 }, { 3, 1, 0, 0.0007, 0 },
			{ 0, 2, 0, 0.0006, 0 }, { 2, 1, 0, 0.0005, 0 }, { 2, 2, 0, 0.0005, 0 }, { 6, 0, 2, 0.0004, 0 },
			{ 6, -2, 0, 0.0004, 0 }, { 10, -1, 0, 0.0004, 0 }, { 5, 0, 0, -0.0004, 0 }, { 4, 0, -2, -0.0004, 0 },
			{ 0, 1, 2, 0.0003, 0 }, { 12, 0, 0, 0.0003, 0 }, { 2, -1, 2, 0.0003, 0 }, { 1, -1, 0, -0.0003, 0 }
		};

		private static readonly double[,] PerigeeParallaxTerms =
		{
			{ 2, 0, 0, 63.224, 0 }, { 4, 0, 0, -6.990, 0 }, { 2, -1, 0, 2.834, -0.0071 }, { 6, 0, 0, 1.927, 0 },
			{ 1, 0, 0, -1.263, 0 }, { 8, 0, 0, -0.702, 0 }, { 0, 1, 0, 0.696, -0.0017 }, { 0, 0, 2, -0.690, 0 },
			{ 4, -1, 0, -0.629, 0.0016 }, { 2, 0, -2, -0.392, 0 }, { 10, 0, 0, 0.297, 0 }, { 6, -1, 0, 0.260, 0 },
			{ 3, 0, 0, 0.201, 0 }, { 2, 1, 0, -0.161, 0 }, { 1, 1, 0, 0.157, 0 }, { 12, 0, 0, -0.138, 0 },
			{ 8, -1, 0, -0.127, 0 }, { 2, 0, 2, 0.104, 0 }, { 2, -2, 0, 0.104, 0 }, { 5, 0, 0, -0.079, 0 },
			{ 14, 0, 0, 0.068, 0 }, { 10, -1, 0, 0.067, 0 }, { 4, 1, 0, 0.054, 0 }, { 12, -1, 0, -0.038, 0 },
			{ 4, -2, 0, -0.038, 0 }, { 7, 0, 0, 0.037, 0 }, { 4, 0, 2, -0.037, 0 }, { 16, 0, 0, -0.035, 0 },
			{ 3, 1, 0, -0.030, 0 }, { 1, -1, 0, 0.029, 0 }, { 6, 1, 0, -0.025, 0 }, { 0, 2, 0, 0.023, 0 },
			{ 14, -1, 0, 0.023, 0 }, { 2, 2, 0, -0.023, 0 }, { 6, -2, 0, 0.022, 0 }, { 2, -1, -2, -0.021, 0 },
			{ 9, 0, 0, -0.020, 0 }, { 18, 0, 0, 0.019, 0 }, { 6, 0, 2, 0.017, 0 }, { 0, -1, 2, 0.014, 0 },
			{ 16, -1, 0, -0.014, 0 }, { 4, 0, -2, 0.013, 0 }, { 8, 1, 0, 0.012, 0 }, { 11, 0, 0, 0.011, 0 },
			{ 5, 1, 0, 0.010, 0 }, { 20, 0, 0, -0.010, 0 }
		};

		private static readonly double[,] ApogeeParallaxTerms =
		{
			{ 2, 0, 0, -9.147, 0 }, { 1, 0, 0, -0.841, 0 }, { 0, 0, 2, 0.697, 0 }, { 0, 1, 0, -0.656, 0.0016 },
			{ 4, 0, 0, 0.355, 0 }, { 2, -1, 0, 0.159, 0 }, { 1, 1, 0, 0.127, 0 }, { 4, -1, 0, 0.065, 0 },
			{ 6, 0, 0, 0.052, 0 }, { 2, 1, 0, 0.043, 0 }, { 2, 0, 2, 0.031, 0 }, { 2, 0, -2, -0.023, 0 },
			{ 2, -2, 0, 0.022, 0 }, { 2, 2, 0, 0.019, 0 }, { 0, 2, 0, -0.016, 0 }, { 6, -1, 0, 0.014, 0 },
			{ 8, 0, 0, 0.010, 0 }
		};

		private static double MeanPerigee(double k)
		{
			double T = k / 1325.55;
			return 2451534.6698 + 27.55454989 * k - 0.0006691 * T * T - 0.000001098 * T * T * T + 0.0000000052 * T * T * T * T;
		}

		/// <summary>
		/// Sum of a table's periodic terms for lunation k; cosine terms when bCosine.
		/// </summary>
		private static double Sum(double k, double[,] terms, bool bCosine)
		{
			double T = k / 1325.55;
			double T2 = T * T, T3 = T2 * T, T4 = T3 * T;
			double D = CoordinateTransformation.DegreesToRadians(171.9179 + 335.9106046 * k - 0.0100383 * T2 - 0.00001156 * T3 + 0.000000055 * T4);
			double M = CoordinateTransformation.DegreesToRadians(347.3477 + 27.1577721 * k - 0.0008130 * T2 - 0.0000010 * T3);
			double F = CoordinateTransformation.DegreesToRadians(316.6109 + 364.5287911 * k - 0.0125053 * T2 - 0.0000148 * T3);
			double sum = 0;
			for (int i = 0; i < terms.GetLength(0); i++)
			{
				double arg = terms[i, 0] * D + terms[i, 1] * M + terms[i, 2] * F;
				sum += (terms[i, 3] + terms[i, 4] * T) * (bCosine ? Math.Cos(arg) : Math.Sin(arg));
			}
			return sum;
		}

		/// <summary>JDE of the perigee k.</summary>
		public static double TruePerigee(double k)
		{
			return MeanPerigee(k) + Sum(k, PerigeeTerms, false);
		}

		/// <summary>JDE of the apogee k.</summary>
		public static double TrueApogee(double k)
		{
			return MeanPerigee(k) + Sum(k, ApogeeTerms, false);
		}

		/// <summary>Equatorial horizontal parallax at the perigee k, degrees.</summary>
		public static double PerigeeParallax(double k)
		{
			return (3629.215 + Sum(k, PerigeeParallaxTerms, true)) / 3600;
		}

		/// <summary>Equatorial horizontal parallax at the apogee k, degrees.</summary>
		public static double ApogeeParallax(double k)
		{
			return (3245.251 + Sum(k, ApogeeParallaxTerms, true)) / 3600;
		}

		/// <summary>
		/// k of the perigee (an integer) nearest the fractional year, or of an apogee (integer +
		/// 0.5, the half-step of the truncated value away from zero, as MoonPhases.LunationNumber).
		/// </summary>
		public static double LunationNumber(double fractionalYear, bool bPerigee)
		{
			double k = (fractionalYear - 1999.97) * 13.2555;
			if (bPerigee)
				return Math.Round(k);
			return k >= 0 ? Math.Truncate(k) + 0.5 : Math.Truncate(k) - 0.5;
		}

		/// <summary>
		/// Perigees and/or apogees whose JDE lies in [jdeStart, jdeEnd], in time order; the
		/// Extreme… types keep only the extreme ones (see ExtremePerigeeDistance).
		/// </summary>
		public static List<MoonPerigeeApogeeDetails> GetAllPerigeeApogeeInTheRangeOfDates(double jdeStart, double jdeEnd, EventType eventType)
		{
			bool perigees = eventType != EventType.Apogees && eventType != EventType.ExtremeApogees;
			bool apogees = eventType != EventType.Perigees && eventType != EventType.ExtremePerigees;
			bool extremeOnly = eventType == EventType.ExtremePerigeesAndApogees || eventType == EventType.ExtremePerigees || eventType == EventType.ExtremeApogees;
			List<MoonPerigeeApogeeDetails> result = new List<MoonPerigeeApogeeDetails>();

			// True times differ from the mean ones by less than 3 days, well under a half-month.
			for (double k = Math.Floor((jdeStart - 2451534.6698) / 27.55454989) - 1; MeanPerigee(k) < jdeEnd + 27.55454989; k += 0.5)
			{
				bool isPerigee = k % 1 == 0;
				if (isPerigee ? !perigees : !apogees)
					continue;
				double jde = isPerigee ? TruePerigee(k) : TrueApogee(k);
				if (jde < jdeStart || jde > jdeEnd)
					continue;
				double parallax = isPerigee ? PerigeeParallax(k) : ApogeeParallax(k);
				double distance = AAMoon.HorizontalParallaxToRadiusVector(parallax);
				bool isExtreme = isPerigee ? distance < ExtremePerigeeDistance : distance > ExtremeApogeeDistance;
				if (extremeOnly && !isExtreme)
					continue;
				result.Add(new MoonPerigeeApogeeDetails
				{
					IsPerigee = isPerigee,
					TimeOfTruePerigeeApogeeJDE = jde,
					GeocentricDistanceEarthMoon = distance,
					EquatorialHorizontalParallax = parallax,
					GeocentricMoonSemidiameter = Diameters.GeocentricMoonSemidiameter(distance),
					IsExtremePerigeeApogee = isExtreme
				});
			}
			return result;
		}
	}
}
