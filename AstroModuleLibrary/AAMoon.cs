using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The Moon's position (Meeus, ch. 47), the search for a given lunar longitude and the
	/// Moon's rise, transit and set. JD is in TT unless said otherwise.
	/// </summary>
	public static class AAMoon
	{
		// Table 47.A: multiples of D, M, M', F; coefficients of sin (longitude, 1e-6 degree)
		// and cos (distance, 1e-3 km).
		private static readonly double[,] TermsLR =
		{
			{ 0, 0, 1, 0, 6288774, -20905355 }, { 2, 0, -1, 0, 1274027, -3699111 }, { 2, 0, 0, 0, 658314, -2955968 },
			{ 0, 0, 2, 0, 213618, -569925 }, { 0, 1, 0, 0, -185116, 48888 }, { 0, 0, 0, 2, -114332, -3149 },
			{ 2, 0, -2, 0, 58793, 246158 }, { 2, -1, -1, 0, 57066, -152138 }, { 2, 0, 1, 0, 53322, -170733 },
			{ 2, -1, 0, 0, 45758, -204586 }, { 0, 1, -1, 0, -40923, -129620 }, { 1, 0, 0, 0, -34720, 108743 },
			{ 0, 1, 1, 0, -30383, 104755 }, { 2, 0, 0, -2, 15327, 10321 }, { 0, 0, 1, 2, -12528, 0 },
			{ 0, 0, 1, -2, 10980, 79661 }, { 4, 0, -1, 0, 10675, -34782 }, { 0, 0, 3, 0, 10034, -23210 },
			{ 4, 0, -2, 0, 8548, -21636 }, { 2, 1, -1, 0, -7888, 24208 }, { 2, 1, 0, 0, -6766, 30824 },
			{ 1, 0, -1, 0, -5163, -8379 }, { 1, 1, 0, 0, 4987, -16675 }, { 2, -1, 1, 0, 4036, -12831 },
			{ 2, 0, 2, 0, 3994, -10445 }, { 4, 0, 0, 0, 3861, -11650 }, { 2, 0, -3, 0, 3665, 14403 },
			{ 0, 1, -2, 0, -2689, -7003 }, { 2, 0, -1, 2, -2602, 0 }, { 2, -1, -2, 0, 2390, 10056 },
			{ 1, 0, 1, 0, -2348, 6322 }, { 2, -2, 0, 0, 2236, -9884 }, { 0, 1, 2, 0, -2120, 5751 },
			{ 0, 2, 0, 0, -2069, 0 }, { 2, -2, -1, 0, 2048, -4950 }, { 2, 0, 1, -2, -1773, 4130 },
			{ 2, 0, 0, 2, -1595, 0 }, { 4, -1, -1, 0, 1215, -3958 }, { 0, 0, 2, 2, -1110, 0 },
			{ 3, 0, -1, 0, -892, 3258 }, { 2, 1, 1, 0, -810, 2616 }, { 4, -1, -2, 0, 759, -1897 },
			{ 0, 2, -1, 0, -713, -2117 }, { 2, 2, -1, 0, -700, 2354 }, { 2, 1, -2, 0, 691, 0 },
			{ 2, -1, 0, -2, 596, 0 }, { 4, 0, 1, 0, 549, -1423 }, { 0, 0, 4, 0, 537, -1117 },
			{ 4, -1, 0, 0, 520, -1571 }, { 1, 0, -2, 0, -487, -1739 }, { 2, 1, 0, -2, -399, 0 },
			{ 0, 0, 2, -2, -381, -4421 }, { 1, 1, 1, 0, 351, 0 }, { 3, 0, -2, 0, -340, 0 },
			{ 4, 0, -3, 0, 330, 0 }, { 2, -1, 2, 0, 327, 0 }, { 0, 2, 1, 0, -323, 1165 },
			{ 1, 1, -1, 0, 299, 0 }, { 2, 0, 3, 0, 294, 0 }, { 2, 0, -1, -2, 0, 8752 }
		};

		// Table 47.B: multiples of D, M, M', F; coefficient of sin (latitude, 1e-6 degree).
		private static readonly double[,] TermsB =
		{
			{ 0, 0, 0, 1, 5128122 }, { 0, 0, 1, 1, 280602 }, { 0, 0, 1, -1, 277693 }, { 2, 0, 0, -1, 173237 },
			{ 2, 0, -1, 1, 55413 }, { 2, 0, -1, -1, 46271 }, { 2, 0, 0, 1, 32573 }, { 0, 0, 2, 1, 17198 },
			{ 2, 0, 1, -1, 9266 }, { 0, 0, 2, -1, 8822 }, { 2, -1, 0, -1, 8216 }, { 2, 0, -2, -1, 4324 },
			{ 2, 0, 1, 1, 4200 }, { 2, 1, 0, -1, -3359 }, { 2, -1, -1, 1, 2463 }, { 2, -1, 0, 1, 2211 },
			{ 2, -1, -1, -1, 2065 }, { 0, 1, -1, -1, -1870 }, { 4, 0, -1, -1, 1828 }, { 0, 1, 0, 1, -1794 },
			{ 0, 0, 0, 3, -1749 }, { 0, 1, -1, 1, -1565 }, { 1, 0, 0, 1, -1491 }, { 0, 1, 1, 1, -1475 },
			{ 0, 1, 1, -1, -1410 }, { 0, 1, 0, -1, -1344 }, { 1, 0, 0, -1, -1335 }, { 0, 0, 3, 1, 1107 },
			{ 4, 0, 0, -1, 1021 }, { 4, 0, -1, 1, 833 }, { 0, 0, 1, -3, 777 }, { 4, 0, -2, 1, 671 },
			{ 2, 0, 0, -3, 607 }, { 2, 0, 2, -1, 596 }, { 2, -1, 1, -1, 491 }, { 2, 0, -2, 1, -451 },
			{ 0, 0, 3, -1, 439 }, { 2, 0, 2, 1, 422 }, { 2, 0, -3, -1, 421 }, { 2, 1, -1, 1, -366 },
			{ 2, 1, 0, 1, -351 }, { 4, 0, 0, 1, 331 }, { 2, -1, 1, 1, 315 }, { 2, -2, 0, -1, 302 },
			{ 0, 0, 1, 3, -283 }, { 2, 1, 1, -1, -229 }, { 1, 1, 0, -1, 223 }, { 1, 1, 0, 1, 223 },
			{ 0, 1, -2, -1, -220 }, { 2, 1, -1, -1, -220 }, { 1, 0, 1, 1, -185 }, { 2, -1, -2, -1, 181 },
			{ 0, 1, 2, 1, -177 }, { 4, 0, -2, -1, 176 }, { 4, -1, -1, -1, 166 }, { 1, 0, 1, -1, -164 },
			{ 4, 0, 1, -1, 132 }, { 1, 0, -1, -1, -119 }, { 4, -1, 0, -1, 115 }, { 2, -2, 0, 1, 107 }
		};

		// Mean motion of the Moon in longitude, degrees per day
		private const double MeanDailyMotion = 13.176396;

		/// <summary>
		/// Geocentric ecliptic longitude and latitude (degrees, mean equinox of date, without
		/// nutation) and the distance between the centres of the Earth and the Moon (km).
		/// </summary>
		internal static void EclipticPosition(double JD, out double Lambda, out double Beta, out double Delta)
		{
			double T = (JD - Constants.J2000) / Constants.JCEphemerisDays;
			double T2 = T * T, T3 = T2 * T, T4 = T3 * T;
			double Ldash = 218.3164477 + 481267.88123421 * T - 0.0015786 * T2 + T3 / 538841 - T4 / 65194000;
			double D = Radians(297.8501921 + 445267.1114034 * T - 0.0018819 * T2 + T3 / 545868 - T4 / 113065000);
			double M = Radians(357.5291092 + 35999.0502909 * T - 0.0001536 * T2 + T3 / 24490000);
			double Mdash = Radians(134.9633964 + 477198.8675055 * T + 0.0087414 * T2 + T3 / 69699 - T4 / 14712000);
			double F = Radians(93.2720950 + 483202.0175233 * T - 0.0036539 * T2 - T3 / 3526000 + T4 / 863310000);
			double A1 = Radians(119.75 + 131.849 * T);
			double A2 = Radians(53.09 + 479264.290 * T);
			double A3 = Radians(313.45 + 481266.484 * T);
			double E = 1 - 0.002516 * T - 0.0000074 * T2;
			double L = Radians(Ldash);

			double sumL = 0, sumR = 0, sumB = 0;
			for (int i = 0; i < TermsLR.GetLength(0); i++)
			{
				double arg = TermsLR[i, 0] * D + TermsLR[i, 1] * M + TermsLR[i, 2] * Mdash + TermsLR[i, 3] * F;
				// Terms with the Sun's mean anomaly M are scaled by E, or E² when M is doubled.
				double e = Math.Pow(E, Math.Abs(TermsLR[i, 1]));
				sumL += e * TermsLR[i, 4] * Math.Sin(arg);
				sumR += e * TermsLR[i, 5] * Math.Cos(arg);
			}
			for (int i = 0; i < TermsB.GetLength(0); i++)
			{
				double arg = TermsB[i, 0] * D + TermsB[i, 1] * M + TermsB[i, 2] * Mdash + TermsB[i, 3] * F;
				sumB += Math.Pow(E, Math.Abs(TermsB[i, 1])) * TermsB[i, 4] * Math.Sin(arg);
			}
			// Additive terms for Venus, Jupiter and the flattening of the Earth
			sumL += 3958 * Math.Sin(A1) + 1962 * Math.Sin(L - F) + 318 * Math.Sin(A2);
			sumB += -2235 * Math.Sin(L) + 382 * Math.Sin(A3) + 175 * Math.Sin(A1 - F) + 175 * Math.Sin(A1 + F)
				+ 127 * Math.Sin(L - Mdash) - 115 * Math.Sin(L + Mdash);

			Lambda = CoordinateTransformation.MapTo0To360Range(Ldash + sumL / 1000000);
			Beta = sumB / 1000000;
			Delta = 385000.56 + sumR / 1000;
		}

		/// <summary>
		/// Geocentric ecliptic longitude of the Moon in degrees (mean equinox of date).
		/// </summary>
		public static double EclipticLongitude(double JD)
		{
			EclipticPosition(JD, out double Lambda, out _, out _);
			return Lambda;
		}

		/// <summary>
		/// The first moment (TT) after JD when the Moon's ecliptic longitude is Lambda degrees.
		/// </summary>
		public static double MoonLongitudeAfter(double Lambda, double JD)
		{
			double t = JD + CoordinateTransformation.MapTo0To360Range(Lambda - EclipticLongitude(JD)) / MeanDailyMotion;
			for (int i = 0; i < 20; i++)
			{
				double correction = (CoordinateTransformation.MapTo0To360Range(Lambda - EclipticLongitude(t) + 180) - 180) / MeanDailyMotion;
				t += correction;
				if (Math.Abs(correction) < 1e-7)
					break;
			}
			return t;
		}

		/// <summary>
		/// Distance in km for an equatorial horizontal parallax in degrees.
		/// </summary>
		public static double HorizontalParallaxToRadiusVector(double Parallax)
		{
			return Constants.EarthEquatorialRadius / Math.Sin(Radians(Parallax));
		}

		/// <summary>
		/// Equatorial coordinates (degrees) from ecliptic ones; Epsilon is the obliquity.
		/// </summary>
		internal static void EclipticToEquatorial(double Lambda, double Beta, double Epsilon, out double Alpha, out double Delta)
		{
			double l = Radians(Lambda), b = Radians(Beta), e = Radians(Epsilon);
			Alpha = CoordinateTransformation.MapTo0To360Range(Math.Atan2(Math.Sin(l) * Math.Cos(e) - Math.Tan(b) * Math.Sin(e), Math.Cos(l)) * 180 / Math.PI);
			Delta = Math.Asin(Math.Sin(b) * Math.Cos(e) + Math.Cos(b) * Math.Sin(e) * Math.Sin(l)) * 180 / Math.PI;
		}

		/// <summary>
		/// Apparent right ascension and declination (degrees) and distance (km) of the Moon.
		/// </summary>
		internal static void ApparentEquatorialPosition(double JD, out double Alpha, out double Delta, out double Distance)
		{
			EclipticPosition(JD, out double Lambda, out double Beta, out Distance);
			double epsilon = Nutation.MeanObliquityOfEcliptic(JD) + Nutation.NutationInObliquity(JD) / 3600;
			EclipticToEquatorial(Lambda + Nutation.NutationInLongitude(JD) / 3600, Beta, epsilon, out Alpha, out Delta);
		}

		/// <summary>
		/// Rise, transit and set of the Moon for the day starting at JD (0h UT), in hours UT after
		/// JD (Meeus, ch. 15: positions at 0h TD of the day before, the day and the day after;
		/// h0 = 0.7275 π - 0.5667°). Longitude west-positive, degrees.
		/// </summary>
		public static RiseTransitSetDetails GetMoonRiseTransitSet(double JD, double Longitude, double Latitude)
		{
			double[] alpha = new double[3], delta = new double[3];
			double parallax = 0;
			for (int i = 0; i < 3; i++)
			{
				ApparentEquatorialPosition(JD + i - 1, out double a, out delta[i], out double distance);
				alpha[i] = a / 15;
				if (i == 1)
					parallax = Math.Asin(Constants.EarthEquatorialRadius / distance) * 180 / Math.PI;
			}
			return RiseTransitSetDetails.Calculate(JD, alpha[0], delta[0], alpha[1], delta[1], alpha[2], delta[2],
				Longitude, Latitude, 0.7275 * parallax - 0.5667);
		}

		private static double Radians(double Degrees)
		{
			return CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(Degrees));
		}
	}
}
