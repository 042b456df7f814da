/*
 * Finds new and full moons within a Julian Day range whose Earth–Moon distance lies close enough
 * to perigee to count as a perigee syzygy. GetIncrementAndLunationNumberForMoonPhases turns the
 * range into lunation numbers k and a step. The main loop turns each k into a true phase time,
 * drops phases outside the range, and gets the Moon's distance at that time. It also gets the
 * distances of the nearby perigee and apogee from GetDistancesPerigeeApogeeOnADate.
 * GetRelativeDistance places the phase distance on a scale from apogee to perigee, and phases at
 * 0.9 or above are filtered by the requested threshold and returned as MoonPerigeeSyzygyDetails.
 */
using System;
using System.Collections.Generic;

namespace AstroModuleLibrary
{
	class MoonPerigeeSyzygy
	{
		/// <summary>
		/// Results come back in ascending k order, which is also time order; an empty list means no
		/// phase in the range reached the thresholds.
		/// </summary>
		public static List<MoonPerigeeSyzygyDetails> GetAllPerigeeSyzygysInTheRangeOfDates(double dateJD_From, double dateJD_To, PerigeeSyzygyFlags superMoonType, LuntionFlags lunation)
		{
			List<MoonPerigeeSyzygyDetails> allResults = new List<MoonPerigeeSyzygyDetails>();
			IlluminatedFractionOfTheMoonDetails illuminatedFractionAtMoonPhase;
			bool isClosestPerigeeSyzygy;
			bool isUltimatePerigeeSyzygy;
			// It is considered a SuperMoon when perigee is  around 90% of the path between apogee and perigee
			double superMoonLowerRange = 0.9;

			// k_increment starts at 1 and is changed to 0.5 only when both phases are requested,
			// so single-phase scans step one lunation at a time.
			double k_start = 0, k_end = 0, k_increment = 1;
			GetIncrementAndLunationNumberForMoonPhases(dateJD_From, dateJD_To, lunation, ref k_start, ref k_end, ref k_increment);

			// Performs calculations from start date to end date at frequencies determined by flags
			for (double k = k_start; k <= k_end; k += k_increment)
			{
				// Integer k marks a new moon and half-integer k a full moon; with step 0.5 the
				// loop alternates, e.g. 303, 303.5, 304.
				bool isNewMoon = ((k % 1) == 0);
				double TrueTimeTT_MoonPhase = MoonPhases.TruePhase(k);
				AADate dateOfMoonPhase = new AADate(TrueTimeTT_MoonPhase, AADate.AfterPapalReform(TrueTimeTT_MoonPhase));
				double TrueTimeJD_MoonPhase = dateOfMoonPhase.Julian();
				// The lunation numbers from fractional years can fall before dateJD_From, so early
				// phases are skipped; k grows with time, so the first phase past dateJD_To ends
				// the loop.
				if (TrueTimeJD_MoonPhase < dateJD_From)
					continue;
				if (TrueTimeJD_MoonPhase > dateJD_To)
					break;

				// The illuminated-fraction details supply the Earth–Moon distance at the exact
				// phase time, which drives every later test.
				illuminatedFractionAtMoonPhase = MoonIlluminatedFraction.IlluminatedFractionOfTheMoon(TrueTimeTT_MoonPhase);

				double TrueTimeTT_PerigeeMoon, TrueTimeTT_ApogeeMoon, DistanceEarthMoonAtPerigee, DistanceEarthMoonAtApogee;
				// Perigee and apogee are looked up around the phase time, so the relative distance
				// is measured against that orbit's own extremes rather than fixed values.
				GetDistancesPerigeeApogeeOnADate(TrueTimeTT_MoonPhase, out TrueTimeTT_PerigeeMoon, out TrueTimeTT_ApogeeMoon, out DistanceEarthMoonAtPerigee, out DistanceEarthMoonAtApogee);

				double GeocentricMoonSemidiameter = Diameters.GeocentricMoonSemidiameter(illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta);
				// Example: apogee 406000, perigee 357000 and phase distance 360000 give (406000 −
				// 360000) / (406000 − 357000) ≈ 0.94, which passes the 0.9 cut.
				double RelativeDistance = GetRelativeDistance(illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta, DistanceEarthMoonAtPerigee, DistanceEarthMoonAtApogee);

				bool IsPerigeeInNewMoon = isNewMoon;

				if (RelativeDistance >= superMoonLowerRange)
				{
					// Thresholds are in the same units as the phase distance; anything at or under
					// 356500 is also at or under 356800, so an ultimate syzygy is always a closest
					// one too.
					isClosestPerigeeSyzygy = (illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta <= 356800);
					isUltimatePerigeeSyzygy = (illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta <= 356500);

					// Add the moon phase to the results when it matches the requested kind of perigee syzygy
					switch (superMoonType)
					{
						case PerigeeSyzygyFlags.ClosestNewMoonOrFullMoonPerigees:
							if (isClosestPerigeeSyzygy)
								allResults.Add(new MoonPerigeeSyzygyDetails(IsPerigeeInNewMoon, TrueTimeTT_MoonPhase, TrueTimeTT_PerigeeMoon, illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta, DistanceEarthMoonAtPerigee, GeocentricMoonSemidiameter, RelativeDistance, isClosestPerigeeSyzygy, isUltimatePerigeeSyzygy));
							break;
						case PerigeeSyzygyFlags.UltimateNewMoonOrFullMoonPerigees:
							if (isUltimatePerigeeSyzygy)
								allResults.Add(new MoonPerigeeSyzygyDetails(IsPerigeeInNewMoon, TrueTimeTT_MoonPhase, TrueTimeTT_PerigeeMoon, illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta, DistanceEarthMoonAtPerigee, GeocentricMoonSemidiameter, RelativeDistance, isClosestPerigeeSyzygy, isUltimatePerigeeSyzygy));
							break;
						// Any other superMoonType, including AllNewMoonOrFullMoonAtPerigee and
						// None, adds every phase that passed the 0.9 cut.
						default:
							if (superMoonType == PerigeeSyzygyFlags.AllNewMoonOrFullMoonAtPerigee)
								allResults.Add(new MoonPerigeeSyzygyDetails(IsPerigeeInNewMoon, TrueTimeTT_MoonPhase, TrueTimeTT_PerigeeMoon, illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta, DistanceEarthMoonAtPerigee, GeocentricMoonSemidiameter, RelativeDistance, isClosestPerigeeSyzygy, isUltimatePerigeeSyzygy));
							else
								allResults.Add(new MoonPerigeeSyzygyDetails(IsPerigeeInNewMoon, TrueTimeTT_MoonPhase, TrueTimeTT_PerigeeMoon, illuminatedFractionAtMoonPhase.DistanceEarthMoonDelta, DistanceEarthMoonAtPerigee, GeocentricMoonSemidiameter, RelativeDistance, isClosestPerigeeSyzygy, isUltimatePerigeeSyzygy));
							break;
					}
				}
			}
			return allResults;
		}

		// This decides the range of moon phases to review and the frequency of review
		public static void GetIncrementAndLunationNumberForMoonPhases(double dateJD_From, double dateJD_To,
			LuntionFlags lunation, ref double k_start, ref double k_end, ref double k_increment)
		{
			// Both ends of the range become fractional years because lunation numbers are derived
			// from years, not Julian Days.
			AADate dateUt_From = new AADate(dateJD_From, AADate.AfterPapalReform(dateJD_From));
			AADate dateUt_To = new AADate(dateJD_To, AADate.AfterPapalReform(dateJD_To));

			double ftrYearFrom = dateUt_From.FractionalYear();
			double ftrYearTo = dateUt_To.FractionalYear();

			switch (lunation)
			{
				// Both New and Full Moon
				case LuntionFlags.NEW_MOON_AND_FULL_MOON:
					// Calculate k numbers for New Moon
					double kNM_start = MoonPhases.LunationNumber(ftrYearFrom, true);
					double kNM_end = MoonPhases.LunationNumber(ftrYearTo, true);

					// Calculate k numbers for Full Moon
					double kFM_start = MoonPhases.LunationNumber(ftrYearFrom, false);
					double kFM_end = MoonPhases.LunationNumber(ftrYearTo, false);

					// Determine the broad range by start and end k numbers for New and Full Moon together
					k_start = kNM_start < kFM_start ? kNM_start : kFM_start;
					k_end = kNM_end > kFM_end ? kNM_end : kFM_end;
					k_increment = 0.5;
					break;

				// New Moon
				case LuntionFlags.NEW_MOON:
					// Rounded numbers are integers, and with the default step of 1 the loop visits
					// only new moons.
					k_start = MoonPhases.LunationNumber(ftrYearFrom, true);
					k_end = MoonPhases.LunationNumber(ftrYearTo, true);
					break;

				// Full Moon
				case LuntionFlags.FULL_MOON:
				default:
					// Full moon numbers are half-integers; this branch also catches None and any
					// unlisted value.
					k_start = MoonPhases.LunationNumber(ftrYearFrom, false);
					k_end = MoonPhases.LunationNumber(ftrYearTo, false);
					break;
			}
		}

		// Returns the statistics of the Perigee and Apogee closest to the full lunar orbit containing the Full Moon on the day of the passed argument
		public static void GetDistancesPerigeeApogeeOnADate(double dateJD,
			out double TrueTimeJDEOfPerigee, out double TrueTimeJDEOfApogee, out double DistanceEarthMoonAtPerigee, out double DistanceEarthMoonAtApogee)
		{
			AADate dateUt_OfFullMoonLunationOrbit = new AADate(dateJD, AADate.AfterPapalReform(dateJD));

			double lunationNumberPerigee = MoonPerigeeApogee.LunationNumber(dateUt_OfFullMoonLunationOrbit.FractionalYear(), true);
			// The apogee number sits half a lunation from the perigee number: 329 becomes 329.5
			// and -12 becomes -12.5, so for negative numbers the apogee precedes the perigee;
			// exactly 0 takes the negative branch and gives -0.5.
			double lunationNumberApogee = lunationNumberPerigee > 0 ? Math.Truncate(lunationNumberPerigee) + 0.5 : Math.Truncate(lunationNumberPerigee) - 0.5;

			double PerigeeParallax = MoonPerigeeApogee.PerigeeParallax(lunationNumberPerigee);
			double ApogeeParallax = MoonPerigeeApogee.ApogeeParallax(lunationNumberApogee);

			TrueTimeJDEOfPerigee = MoonPerigeeApogee.TruePerigee(lunationNumberPerigee);
			TrueTimeJDEOfApogee = MoonPerigeeApogee.TrueApogee(lunationNumberApogee);

			// Horizontal parallax at each extreme is turned into a distance, giving the values
			// GetRelativeDistance treats as its 1 and 0 ends.
			DistanceEarthMoonAtPerigee = AAMoon.HorizontalParallaxToRadiusVector(PerigeeParallax);
			DistanceEarthMoonAtApogee = AAMoon.HorizontalParallaxToRadiusVector(ApogeeParallax);
		}

		// Returns a value between 0 and 1 based on the distance of the moon relative to the minimum and maximum distances of the moon to Earth (Perigee and Apogee)
		// 0 is Apogee (Furthest Distance to Earth) and 1 is Perigee (Closest Distance to Earth)
		public static double GetRelativeDistance(double distanceFullMoon, double distanceMoonAtPerigee, double distanceMoonAtApogee)
		{
			// A distance beyond either extreme gives a value above 1 or below 0, and equal perigee
			// and apogee distances divide by zero.
			double relativeDistance = (distanceMoonAtApogee - distanceFullMoon) / (distanceMoonAtApogee - distanceMoonAtPerigee);

			return relativeDistance;
		}

		public struct MoonPerigeeSyzygyDetails
		{
			internal bool IsPerigeeInNewMoon { get; private set; }
			internal double TruePhaseJDE { get; private set; }
			internal double PerigeeJDE { get; private set; }
			internal double DistanceEarthMoon { get; private set; }
			internal double DistanceEarthMoonAtPerigee { get; private set; }
			internal double GeocentricMoonSemidiameter { get; private set; }
			internal double RelativeDistance { get; private set; }
			internal bool IsClosestPerigeeSyzygy { get; private set; }
			internal bool IsUltimatePerigeeSyzygy { get; private set; }

			public MoonPerigeeSyzygyDetails(bool IsPerigeeInNewMoon, double TruePhaseJDE, double PerigeeJDE, double DistanceEarthMoon, double DistanceEarthMoonAtPerigee,
				double GeocentricMoonSemidiameter, double RelativeDistance, bool IsClosestPerigeeSyzygy, bool IsUltimatePerigeeSyzygy)
			{
				this.IsPerigeeInNewMoon = IsPerigeeInNewMoon;
				this.TruePhaseJDE = TruePhaseJDE;
				this.PerigeeJDE = PerigeeJDE;
				this.DistanceEarthMoon = DistanceEarthMoon;
				this.DistanceEarthMoonAtPerigee = DistanceEarthMoonAtPerigee;
				this.GeocentricMoonSemidiameter = GeocentricMoonSemidiameter;
				this.RelativeDistance = RelativeDistance;
				this.IsClosestPerigeeSyzygy = IsClosestPerigeeSyzygy;
				this.IsUltimatePerigeeSyzygy = IsUltimatePerigeeSyzygy;
			}
		}

		[Flags]
		public enum LuntionFlags
		{
			/// <summary>
			/// The scan matches these by equality in a switch, so each is a single choice rather
			/// than a combinable bit.
			/// </summary>
			None = 0,
			NEW_MOON_AND_FULL_MOON = 1,
			NEW_MOON = 2,
			FULL_MOON = 3
		}

		[Flags]
		public enum PerigeeSyzygyFlags
		{
			None = 0,
			/// <summary>
			/// The search compares these by equality in its switch; the Closest and Ultimate values
			/// are the same numbers as its distance thresholds.
			/// </summary>
			AllNewMoonOrFullMoonAtPerigee = 367607,
			ClosestNewMoonOrFullMoonPerigees = 356800,
			UltimateNewMoonOrFullMoonPerigees = 356500
		}
	}
}
