/*
 * Computes the times, as Julian Ephemeris Days, of new moon, first quarter, full moon and last
 * quarter from a lunation number k whose fraction selects the phase: .0 new, .25 first quarter, .5
 * full, .75 last quarter. MeanPhase gives the mean time from a polynomial in k, and TruePhase adds
 * the periodic and planetary corrections for the phase picked by k's fraction. K and
 * LunationNumber map a fractional year to k. TruePhaseOnOrAfter and TruePhaseBefore snap that k to
 * the requested phase, compute its time and step one lunation when it lands on the wrong side of
 * the given date.
 */
using System;
/// <summary>
/// The main methods in the Meeus astronomy code
/// </summary>

namespace AstroModuleLibrary
{
	/// <summary>
	/// All methods are static and keep no state between calls.
	/// </summary>
	class MoonPhases
	{
		//4. JDE of New Moon, First Quarter, Full Moon, Last Quarter
		public static double MeanPhase(double k)
		{
			// T is k in lunation centuries (1236.85 per century) from k = 0; k = 0 returns the
			// constant term and each unit of k adds 29.530588861 days, so k = 1 gives about
			// 2451579.628.
			double T = k / 1236.85;
			return 2451550.09766 + 29.530588861 * k + 0.00015437 * Math.Pow(T, 2) - 0.000000150 * Math.Pow(T, 3) + 0.00000000073 * Math.Pow(T, 4);
		}

		public static double TruePhase(double k)
		{
			double meanPhase = MeanPhase(k), d, meanAnomalySun, meanAnomalyMoon, moonArgLatitude, omega;
			double T = k / 1236.85;
			// d multiplies every term built on the Sun's mean anomaly and is squared for its
			// double-angle terms; it is 1 at k = 0 and changes slowly with T.
			d = 1 - 0.002516 * T - 0.0000074 * Math.Pow(T, 2);
			// 4023
			meanAnomalySun = 2.5534 + 29.1053567 * k - 0.0000014 * Math.Pow(T, 2) - 0.00000011 * Math.Pow(T, 3); // mean anomaly sun
			// Each angle is reduced to 0–360 degrees and then converted to radians, since Math.Sin
			// and Math.Cos expect radians.
			meanAnomalySun = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(meanAnomalySun));
			// 4024
			meanAnomalyMoon = 201.5643 + 385.81693528 * k + 0.0107582 * Math.Pow(T, 2) + 0.00001238 * Math.Pow(T, 3) - 0.000000058 * Math.Pow(T, 4); // mean anomaly moon
			meanAnomalyMoon = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(meanAnomalyMoon));
			// 4025
			moonArgLatitude = 160.7108 + 390.67050284 * k - 0.0016118 * Math.Pow(T, 2) - 0.00000227 * Math.Pow(T, 3) + 0.000000011 * Math.Pow(T, 4); // moon's argument of latitude
			moonArgLatitude = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(moonArgLatitude));
			// 4026
			omega = 124.7746 - 1.56375588 * k + 0.0020672 * Math.Pow(T, 2) + 0.00000215 * Math.Pow(T, 3); // omega
			omega = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(omega));
			double A1_M1, A2_M1, A3, A4_M1, A5, A6, A7, A9, A10, A11, A12, A13_M1, A14_M1, A15;
			// 4027
			A1_M1 = 299.77 + 0.107408 * k - 0.009173 * Math.Pow(T, 2);
			// A1_M1 through A15 feed only the small additional corrections summed into P, which
			// apply to every phase.
			A1_M1 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A1_M1));
			// 4028
			A2_M1 = 251.88 + 0.016321 * k;
			A2_M1 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A2_M1));
			// 4029
			A3 = 251.83 + 26.651886 * k;
			A3 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A3));
			// 4030
			A4_M1 = 349.42 + 36.412478 * k;
			A4_M1 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A4_M1));
			// 4031
			A5 = 84.66 + 18.206239 * k;
			A5 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A5));
			// 4032
			A6 = 141.74 + 53.303771 * k;
			A6 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A6));
			// 4033
			A7 = 207.14 + 2.453732 * k;
			A7 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A7));
			// 4034
			A9 = 154.84 + 7.30686 * k;
			A9 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A9));
			// 4035
			A10 = 34.52 + 27.261239 * k;
			A10 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A10));
			// 4036
			A11 = 207.19 + 0.121824 * k;
			A11 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A11));
			// 4037
			A12 = 291.34 + 1.844379 * k;
			A12 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A12));
			// 4038
			A13_M1 = 161.72 + 24.198154 * k;
			A13_M1 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A13_M1));
			// 4039
			A14_M1 = 239.56 + 25.513099 * k;
			A14_M1 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A14_M1));
			// 4040
			A15 = 331.55 + 3.592518 * k;
			A15 = CoordinateTransformation.DegreesToRadians(CoordinateTransformation.MapTo0To360Range(A15));
			// The C# remainder keeps the sign of k, and the next step shifts a negative fraction
			// into 0..1: k = -2.75 gives -0.75, becoming 0.25 (first quarter), and k = -3.5 gives
			// -0.5, becoming 0.5 (full moon).
			double f = k % 1;
			/*0:	New Moon
			0.25:	First Quarter
			0.5:	Full Moon
			0.75:	Last Quarter */
			if (f < 0)
				f = 1 + f;
			double correction;
			// Exact equality works because quarter fractions are exactly representable in binary;
			// an unsnapped k such as 303.03 matches no branch and reaches the exception.
			if (f == 0)
			{
				// New Moon
				// 4041
				correction = -0.40720 * Math.Sin(meanAnomalyMoon) +
				+0.17241 * d * Math.Sin(meanAnomalySun) +
				+0.01608 * Math.Sin(2 * meanAnomalyMoon) +
				+0.01039 * Math.Sin(2 * moonArgLatitude) +
				+0.00739 * d * Math.Sin(meanAnomalyMoon - meanAnomalySun) +
				-0.00514 * d * Math.Sin(meanAnomalyMoon + meanAnomalySun) +
				+0.00208 * Math.Pow(d, 2) * Math.Sin(2 * meanAnomalySun) +
				-0.00111 * Math.Sin(meanAnomalyMoon - 2 * moonArgLatitude) +
				-0.00057 * Math.Sin(meanAnomalyMoon + 2 * moonArgLatitude) +
				+0.00056 * d * Math.Sin(2 * meanAnomalyMoon + meanAnomalySun) +
				-0.00042 * Math.Sin(3 * meanAnomalyMoon) +
				+0.00042 * d * Math.Sin(meanAnomalySun + 2 * moonArgLatitude) +
				+0.00038 * d * Math.Sin(meanAnomalySun - 2 * moonArgLatitude) +
				-0.00024 * d * Math.Sin(2 * meanAnomalyMoon - meanAnomalySun) +
				-0.00017 * Math.Sin(omega) +
				-0.00007 * Math.Sin(meanAnomalyMoon + 2 * meanAnomalySun) +
				+0.00004 * Math.Sin(2 * meanAnomalyMoon - 2 * moonArgLatitude) +
				+0.00004 * Math.Sin(3 * meanAnomalySun) +
				+0.00003 * Math.Sin(meanAnomalyMoon + meanAnomalySun - 2 * moonArgLatitude) +
				+0.00003 * Math.Sin(2 * meanAnomalyMoon + 2 * moonArgLatitude) +
				-0.00003 * Math.Sin(meanAnomalyMoon + meanAnomalySun + 2 * moonArgLatitude) +
				+0.00003 * Math.Sin(meanAnomalyMoon - meanAnomalySun + 2 * moonArgLatitude) +
				-0.00002 * Math.Sin(meanAnomalyMoon - meanAnomalySun - 2 * moonArgLatitude) +
				-0.00002 * Math.Sin(3 * meanAnomalyMoon + meanAnomalySun) +
				+0.00002 * Math.Sin(4 * meanAnomalyMoon);
				meanPhase += correction;
			}
			else if (f == 0.25 || f == 0.75)
			{
				// First And Last Quarter
				// 4042
				correction = -0.62801 * Math.Sin(meanAnomalyMoon) +
				+0.17172 * d * Math.Sin(meanAnomalySun) +
				-0.01183 * d * Math.Sin(meanAnomalyMoon + meanAnomalySun) +
				+0.00862 * Math.Sin(2 * meanAnomalyMoon) +
				+0.00804 * Math.Sin(2 * moonArgLatitude) +
				+0.00454 * d * Math.Sin(meanAnomalyMoon - meanAnomalySun) +
				+0.00204 * Math.Pow(d, 2) * Math.Sin(2 * meanAnomalySun) +
				-0.00180 * Math.Sin(meanAnomalyMoon - 2 * moonArgLatitude) +
				-0.00070 * Math.Sin(meanAnomalyMoon + 2 * moonArgLatitude) +
				-0.00040 * Math.Sin(3 * meanAnomalyMoon) +
				-0.00034 * d * Math.Sin(2 * meanAnomalyMoon - meanAnomalySun) +
				+0.00032 * d * Math.Sin(meanAnomalySun + 2 * moonArgLatitude) +
				+0.00032 * d * Math.Sin(meanAnomalySun - 2 * moonArgLatitude) +
				-0.00028 * Math.Pow(d, 2) * Math.Sin(meanAnomalyMoon + 2 * meanAnomalySun) +
				+0.00027 * d * Math.Sin(2 * meanAnomalyMoon + meanAnomalySun) +
				-0.00017 * Math.Sin(omega) +
				-0.00005 * Math.Sin(meanAnomalyMoon - meanAnomalySun - 2 * moonArgLatitude) +
				+0.00004 * Math.Sin(2 * meanAnomalyMoon + 2 * moonArgLatitude) +
				-0.00004 * Math.Sin(meanAnomalyMoon + meanAnomalySun + 2 * moonArgLatitude) +
				+0.00004 * Math.Sin(meanAnomalyMoon - 2 * meanAnomalySun) +
				+0.00003 * Math.Sin(meanAnomalyMoon + meanAnomalySun - 2 * moonArgLatitude) +
				+0.00003 * Math.Sin(3 * meanAnomalySun) +
				+0.00002 * Math.Sin(2 * meanAnomalyMoon - 2 * moonArgLatitude) +
				+0.00002 * Math.Sin(meanAnomalyMoon - meanAnomalySun + 2 * moonArgLatitude) +
				-0.00002 * Math.Sin(3 * meanAnomalyMoon + meanAnomalySun);
				meanPhase += correction;
				// W applies to quarters only and is added for first quarter and subtracted for
				// last quarter after the shared periodic terms.
				double W = 0.00306 -
						0.00038 * d * Math.Cos(meanAnomalySun) +
						0.00026 * Math.Cos(meanAnomalyMoon) -
						0.00002 * Math.Cos(meanAnomalyMoon - meanAnomalySun) +
						0.00002 * Math.Cos(meanAnomalyMoon + meanAnomalySun) +
						0.00002 * Math.Cos(2 * moonArgLatitude);

				if (f == 0.25)
				{
					// First Quarter
					meanPhase += W;
				}
				else
				{
					// Last Quarter
					meanPhase -= W;
				}
			}
			else if (f == 0.5)
			{
				// 4043
				correction = -0.40614 * Math.Sin(meanAnomalyMoon) +
					+0.17302 * d * Math.Sin(meanAnomalySun) +
					+0.01614 * Math.Sin(2 * meanAnomalyMoon) +
					+0.01043 * Math.Sin(2 * moonArgLatitude) +
					+0.00734 * d * Math.Sin(meanAnomalyMoon - meanAnomalySun) +
					-0.00514 * d * Math.Sin(meanAnomalyMoon + meanAnomalySun) +
					+0.00209 * Math.Pow(d, 2) * Math.Sin(2 * meanAnomalySun) +
					-0.00111 * Math.Sin(meanAnomalyMoon - 2 * moonArgLatitude) +
					-0.00057 * Math.Sin(meanAnomalyMoon + 2 * moonArgLatitude) +
					+0.00056 * d * Math.Sin(2 * meanAnomalyMoon + meanAnomalySun) +
					-0.00042 * Math.Sin(3 * meanAnomalyMoon) +
					+0.00042 * d * Math.Sin(meanAnomalySun + 2 * moonArgLatitude) +
					+0.00038 * d * Math.Sin(meanAnomalySun - 2 * moonArgLatitude) +
					-0.00024 * d * Math.Sin(2 * meanAnomalyMoon - meanAnomalySun) +
					-0.00017 * Math.Sin(omega) +
					-0.00007 * Math.Sin(meanAnomalyMoon + 2 * meanAnomalySun) +
					+0.00004 * Math.Sin(2 * meanAnomalyMoon - 2 * moonArgLatitude) +
					+0.00004 * Math.Sin(3 * meanAnomalySun) +
					+0.00003 * Math.Sin(meanAnomalyMoon + meanAnomalySun - 2 * moonArgLatitude) +
					+0.00003 * Math.Sin(2 * meanAnomalyMoon + 2 * moonArgLatitude) +
					-0.00003 * Math.Sin(meanAnomalyMoon + meanAnomalySun + 2 * moonArgLatitude) +
					+0.00003 * Math.Sin(meanAnomalyMoon - meanAnomalySun + 2 * moonArgLatitude) +
					-0.00002 * Math.Sin(meanAnomalyMoon - meanAnomalySun - 2 * moonArgLatitude) +
					-0.00002 * Math.Sin(3 * meanAnomalyMoon + meanAnomalySun) +
					+0.00002 * Math.Sin(4 * meanAnomalyMoon);
				meanPhase += correction;
			}
			else
			{
				// Error
				throw new IndexOutOfRangeException();
			}

			// 4044
			// Additional corrections for all phases
			double P = 0.000325 * Math.Sin(A1_M1) +
				+0.000165 * Math.Sin(A2_M1) +
				+0.000164 * Math.Sin(A3) +
				+0.000126 * Math.Sin(A4_M1) +
				+0.000110 * Math.Sin(A5) +
				+0.000062 * Math.Sin(A6) +
				+0.000060 * Math.Sin(A7) +
				+0.000056 * Math.Sin(A9) +
				+0.000047 * Math.Sin(A10) +
				+0.000042 * Math.Sin(A11) +
				+0.000040 * Math.Sin(A12) +
				+0.000037 * Math.Sin(A13_M1) +
				+0.000035 * Math.Sin(A14_M1) +
				+0.000023 * Math.Sin(A15);
			// P is added after the phase-specific correction, so all four phases share these
			// planetary terms.
			meanPhase += P;
			return meanPhase;
		}

		// Helper function which translates a fractional year into a given or nearest Lunation number such, that the true New Moon is at an integer number 
		// and True Full Moon is at an half-integer number.
		public static double LunationNumber(double fractionalYear, bool bNewMoon = false)
		{
			double k;
			// New moons round K to the nearest integer, but full moons truncate toward zero and
			// then step half a lunation away from zero: K = 303.9 gives full moon 303.5, not
			// 304.5, and K = -4.7 gives new moon -5 and full moon -4.5.
			if (bNewMoon)
			{
				k = Math.Round(K(fractionalYear));
			}
			else
			{
				double kValue = K(fractionalYear);
				k = kValue >= 0 ? Math.Truncate(kValue) + 0.5 : Math.Truncate(kValue) - 0.5;
			}
			return k;
		}

		/// <summary>
		/// Returns the JDE for a phase that is on or after input JD
		/// </summary>
		/// <param name="JD"></param>
		/// <param name="phaseIndex"></param>
		/// <returns>Returns the JDE for a phase that is on or after input JD</returns>
		public static double TruePhaseOnOrAfter(double JD, LunarPhaseFlags phaseIndex)
		{
			// The input is converted to a fractional year so K can estimate its lunation number.
			bool bCalGreg = AADate.AfterPapalReform(JD);
			AADate date = new AADate(JD, bCalGreg);

			double ftrYear = date.FractionalYear();

			// Get K
			double k = K(ftrYear);

			// Roundup to nearest 0.25 based on what you want (New, 1st Quarter, Full, 3rd Quarter)
			switch (phaseIndex)
			{
				// Each case keeps the integer part and adds the phase fraction, mirrored for
				// negative k so TruePhase reads the same phase: first quarter turns 303.9 into
				// 303.25 and -4.3 into -4.75, whose fraction maps back to 0.25. None or an
				// unlisted value leaves k unsnapped, which TruePhase rejects unless its fraction
				// is already a quarter.
				case LunarPhaseFlags.NEW_MOON:
					k = Math.Round(k);
					break;
				case LunarPhaseFlags.FIRST_QUARTER:
					k = k >= 0 ? Math.Truncate(k) + 0.25 : Math.Truncate(k) - 0.75;
					break;
				case LunarPhaseFlags.FULL_MOON:
					k = k >= 0 ? Math.Truncate(k) + 0.5 : Math.Truncate(k) - 0.5;
					break;
				case LunarPhaseFlags.LAST_QUARTER:
					k = k >= 0 ? Math.Truncate(k) + 0.75 : Math.Truncate(k) - 0.25;
					break;
			}

			// Get True Phase
			double truePhase = TruePhase(k);

			// Process
			if (truePhase < JD)
			{
				// Truncation can pick a phase earlier than JD, so one lunation is added; only one
				// step is taken and the new time is returned without a second check.
				k += 1; // Choose the next Phase

				// Get True Phase
				return TruePhase(k);
			}

			// Return as JDE
			return truePhase;
		}

		/// <summary>
		/// Returns the JDE for a phase that is on or before input JD
		/// </summary>
		/// <param name="JD"></param>
		/// <param name="phaseIndex"></param>
		/// <returns>Returns the JDE for a phase that is on or before input JD</returns>
		public static double TruePhaseBefore(double JD, LunarPhaseFlags phaseIndex)
		{
			bool bCalGreg = AADate.AfterPapalReform(JD);
			AADate date = new AADate(JD, bCalGreg);

			double ftrYear = date.FractionalYear();

			// Get K
			double k = K(ftrYear);

			// Roundup to nearest 0.25 based on what you want (New, 1st Quarter, Full, 3rd Quarter)
			switch (phaseIndex)
			{
				case LunarPhaseFlags.NEW_MOON:
					k = Math.Round(k);
					break;
				case LunarPhaseFlags.FIRST_QUARTER:
					k = k >= 0 ? Math.Truncate(k) + 0.25 : Math.Truncate(k) - 0.75;
					break;
				case LunarPhaseFlags.FULL_MOON:
					k = k >= 0 ? Math.Truncate(k) + 0.5 : Math.Truncate(k) - 0.5;
					break;
				case LunarPhaseFlags.LAST_QUARTER:
					k = k >= 0 ? Math.Truncate(k) + 0.75 : Math.Truncate(k) - 0.25;
					break;
			}

			// Get True Phase
			double truePhase = TruePhase(k);

			// Process
			if (truePhase >= JD)
			{
				// A snapped phase at or after JD is replaced by the one a lunation earlier, again
				// in a single step.
				k -= 1; // Choose the previous Phase

				// Get True Phase
				return TruePhase(k);
			}

			// Return as JDE
			return truePhase;
		}

		public static double K(double Year)
		{
			// 12.3685 is the number of lunations per year, so Year 2000.0 gives 0 and 2024.5 gives
			// about 303.03; callers do their own rounding or snapping.
			return 12.3685 * (Year - 2000);
		}

		/// <summary>
		/// The values serve only as distinct switch labels in the two phase search methods, not as
		/// combinable bits.
		/// </summary>
		[Flags]
		public enum LunarPhaseFlags
		{
			None = 0,
			NEW_MOON = 1,
			FIRST_QUARTER = 2,
			FULL_MOON = 3,
			LAST_QUARTER = 4
		}
	}
}
