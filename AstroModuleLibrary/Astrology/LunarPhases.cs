/*
 * Finds Moon phase instants in UT by converting the input to Terrestrial Time, calling the phase
 * routines in MoonPhases, and converting the answer back. GetMoonPhasesOnADate chains these
 * searches: each phase is searched on or after the previous one, starting from the new moon before
 * the given date. This yields one ordered cycle of new, first quarter, full, last quarter and next
 * new moon.
 */
using System;

namespace AstroModuleLibrary.Astrology
{
	internal class LunarPhases
	{
		// Convert Terrestrial Time (TT) to UT.
		// Return Type: double
		public static double MoonPhaseOnOrAfter(double JDUniversalTime, MoonPhases.LunarPhaseFlags phaseIndex)
		{
			// The phase search runs in TT, so the input is converted first and the result is
			// converted back; mixing the two scales would offset the result by Delta T.
			double TT = DynamicalTime.UTC2TT(JDUniversalTime);
			double JDEphemerisToto = MoonPhases.TruePhaseOnOrAfter(TT, phaseIndex);
			return DynamicalTime.TT2UTC(JDEphemerisToto);
		}

		// Convert Terrestrial Time (TT) to UT.
		public static double MoonPhaseBefore(double JDUniversalTime, MoonPhases.LunarPhaseFlags phaseIndex)
		{
			double TT = DynamicalTime.UTC2TT(JDUniversalTime);
			double JDEphemerisToto = MoonPhases.TruePhaseBefore(TT, phaseIndex);
			return DynamicalTime.TT2UTC(JDEphemerisToto);
		}

		public struct MoonPhasesDetails
		{
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double NewMoon
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double FirstQuarter
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double FullMoon
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double LastQuarter
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double NextNewMoon
			{ get; private set; }

			internal MoonPhasesDetails(double NewMoon, double FirstQuarter, double FullMoon, double LastQuarter, double NextNewMoon)
			{
				this.NewMoon = NewMoon;
				this.FirstQuarter = FirstQuarter;
				this.FullMoon = FullMoon;
				this.LastQuarter = LastQuarter;
				this.NextNewMoon = NextNewMoon;
			}
		}

		/// <summary>
		/// Eight single-bit values fill the byte, so any combination can be stored; None is 0.
		/// </summary>
		[Flags]
		public enum MoonPhaseFlags : byte
		{
			None = 0,
			NEW_MOON = 1,
			WAXING_CRESCENT = 1 << 1,
			FIRST_QUARTER = 1 << 2,
			WAXING_GIBBOUS = 1 << 3,
			FULL_MOON = 1 << 4,
			WANING_GIBBOUS = 1 << 5,
			THIRD_QUARTER = 1 << 6,
			WANING_CRESCENT = 1 << 7
		}

		public static MoonPhasesDetails GetMoonPhasesOnADate(double JDUniversalTime)
		{
			// The cycle is anchored on the new moon strictly before the date, so the date falls
			// between NewMoon and NextNewMoon.
			double dateTimeOfNewMoon = MoonPhaseBefore(JDUniversalTime, MoonPhases.LunarPhaseFlags.NEW_MOON);

			// Each later search starts from the previous phase's instant, which keeps the five
			// instants in order within one lunation.
			double dateTimeOfFirstQuarter = MoonPhaseOnOrAfter(dateTimeOfNewMoon, MoonPhases.LunarPhaseFlags.FIRST_QUARTER);
			double dateTimeOfFullMoon = MoonPhaseOnOrAfter(dateTimeOfFirstQuarter, MoonPhases.LunarPhaseFlags.FULL_MOON);
			double dateTimeOfLastQuarter = MoonPhaseOnOrAfter(dateTimeOfFullMoon, MoonPhases.LunarPhaseFlags.LAST_QUARTER);
			double dateTimeOfNextNewMoon = MoonPhaseOnOrAfter(dateTimeOfLastQuarter, MoonPhases.LunarPhaseFlags.NEW_MOON);

			return new MoonPhasesDetails(dateTimeOfNewMoon, dateTimeOfFirstQuarter, dateTimeOfFullMoon, dateTimeOfLastQuarter, dateTimeOfNextNewMoon);
		}
	}

}
