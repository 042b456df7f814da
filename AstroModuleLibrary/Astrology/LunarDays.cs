/*
 * Splits time into lunar days: the first runs from a new moon to the next moonrise, each later one
 * runs from one moonrise to the next, and the last ends at the following new moon.
 * LunarRiseForGivenPeriod gathers moonrise instants for a location into a list.
 * FillListOfLunarDaysOfLunarMonth or FindLunarDay then walks that list between successive new
 * moons from LunarPhases. Each lunar day is tagged with the Moon's tropical zodiac sign at its
 * start and end. Month results also record whether two new moons or two full moons fall in the
 * same calendar month.
 */
using System;
using System.Collections.Generic;
using AstroModuleLibrary.Astrology.Enums;

namespace AstroModuleLibrary.Astrology
{
	internal class LunarDays
	{
		/// <summary>
		/// Struct / Union : LunarDay
		/// </summary>
		public struct LunarDay
		{
			/// <summary>
			/// Ordinal of the lunar day within its lunation, starting at 1 for the stretch that
			/// begins at the new moon.
			/// </summary>
			public int Day
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double DateOfBegin
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double DateOfEnd
			{ get; private set; }
			/// <summary>
			/// Return Type: double
			/// </summary>
			public double Duration
			{ get; private set; }

			/// <summary>
			/// Moon's tropical zodiac sign at DateOfBegin; the next property holds the sign at
			/// DateOfEnd.
			/// </summary>
			public ZodiacalSignInfo StartDayZodiacSignInformation
			{ get; private set; }

			public ZodiacalSignInfo EndDayZodiacSignInformation
			{ get; private set; }

			/// <summary>
			/// Duration is passed in by the caller, and every caller gives it in hours.
			/// </summary>
			internal LunarDay(int Day, double DateOfBegin, double DateOfEnd, double Duration, ZodiacalSignInfo StartDayZodiacSignInformation,
				ZodiacalSignInfo EndDayZodiacSignInformation)
			{
				this.Day = Day;
				this.DateOfBegin = DateOfBegin;
				this.DateOfEnd = DateOfEnd;
				this.Duration = Duration;
				this.StartDayZodiacSignInformation = StartDayZodiacSignInformation;
				this.EndDayZodiacSignInformation = EndDayZodiacSignInformation;
			}
		}

		public class LunarMonthInfo
		{
			public int Year
			{ get; private set; }

			public int Month
			{ get; private set; }

			/// <summary>
			/// Return Type: bool
			/// </summary>
			public bool twoNewMoonPerMonth
			{ get; private set; }

			/// <summary>
			/// Return Type: bool
			/// </summary>
			public bool twoFullMoonPerMonth
			{ get; private set; }

			/// <summary>
			/// Only the lunar days whose end falls inside the calendar month, in the order they
			/// were found.
			/// </summary>
			public List<LunarDay> LunarDaysInfo
			{ get; private set; }

			public LunarMonthInfo(int Year, int Month, bool twoNewMoonPerMonth, bool twoFullMoonPerMonth, List<LunarDay> LunarDaysInfo)
			{
				this.Year = Year;
				this.Month = Month;
				this.twoNewMoonPerMonth = twoNewMoonPerMonth;
				this.twoFullMoonPerMonth = twoFullMoonPerMonth;
				this.LunarDaysInfo = LunarDaysInfo;
			}
		}

		/// <summary>
		/// Bit values 1, 2, 4 and 8, one per quarter phase, with None as 0.
		/// </summary>
		public enum MoonPhaseFlags : byte
		{
			None = 0,
			NEW_MOON = 1,
			FIRST_QUARTER = 1 << 1,

			FULL_MOON = 1 << 2,

			LAST_QUARTER = 1 << 3

		}

		private static void LunarRiseForGivenPeriod(double JDUniversalTimeFrom, double JDUniversalTimeTo,
			double longitude, double latitude, ref List<double> dateTimeMR)
		{
			// The scan is padded by one day before and three days after the range, so rises near
			// either edge are still found. Only rises at or after the start are kept.
			var iStartDate = JDUniversalTimeFrom - 1;
			var iEndDate = JDUniversalTimeTo + 3;
			for (var JD = AADate.CivilMidnight(iStartDate); JD <= AADate.CivilMidnight(iEndDate); JD++)
			{
				// JD is the Julian Day passed to the rise calculation, and Rise is an hour offset
				// from it, hence the division by 24.
				RiseTransitSetDetails Rst = AAMoon.GetMoonRiseTransitSet(JD, longitude, latitude);
				if (Rst.bRiseValid)
				{
					double dateTimeOfRise = JD + Rst.Rise / 24d;
					// After a valid rise the loop variable jumps to the rise instant, so the next
					// probe starts one day after that rise rather than at the next midnight.
					JD = dateTimeOfRise;
					if (dateTimeOfRise >= JDUniversalTimeFrom)
					{
						dateTimeMR.Add(dateTimeOfRise);
					}
				}
			}
		}

		private static void FillListOfLunarDaysOfLunarMonth(double startDateOfMonth, double endDateOfMonth, double dateTimeOfNewMoon,
			double dateTimeOfNextNewMoon, List<double> dateTimeRise, ref List<LunarDay> lunarDaysOfTheMonth)
		{
			double duration = 0;
			double dateTimeOfEndOfCurrentlunarDay = LunarPhases.MoonPhaseOnOrAfter(dateTimeOfNewMoon + 1, MoonPhases.LunarPhaseFlags.NEW_MOON);
			// Counts lunations between the two bracketing new moons. A 29.5-day gap rounds to 1,
			// and a 59-day gap rounds to 2.
			int noa = (int)Math.Round((dateTimeOfNextNewMoon - dateTimeOfNewMoon) / Constants.MeanSynodicMonth);
			int timeIndex = 0;
			for (int i = 1; i <= noa; i++)
			{
				double dateTimeOfBeginOfCurrentlunarDay = dateTimeOfNewMoon;
				int lunarDayNumber = 1;
				// Resumes at the last rise examined in the previous lunation. That rise lies
				// before the new start new moon, so the check below skips it.
				for (int j = timeIndex; j < dateTimeRise.Count && dateTimeRise[j] < dateTimeOfEndOfCurrentlunarDay; j++)
				{
					// Rises that come before the current new moon belong to the previous lunation
					// and are ignored.
					if (dateTimeRise[j] >= dateTimeOfNewMoon)
					{
						if (lunarDayNumber == 1)
						{
							// Both branches give hours since the current day's begin; for day 1
							// that begin is the new moon itself. For example, a begin of .25 and a
							// rise at .75 give 12 hours.
							duration = (dateTimeRise[j] - dateTimeOfNewMoon) * 24;
						}
						else
						{
							duration = (dateTimeRise[j] - dateTimeOfBeginOfCurrentlunarDay) * 24;
						}

						// A day is kept only if its ending rise lies within the calendar month, so
						// days that straddle the month start are still included when they end
						// inside it.
						if (dateTimeRise[j] >= startDateOfMonth && dateTimeRise[j] <= endDateOfMonth)
						{
							ZodiacalSignInfo startZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(
								dateTimeOfBeginOfCurrentlunarDay,
								AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
							ZodiacalSignInfo endZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeRise[j],
								AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
							lunarDaysOfTheMonth.Add(new LunarDay(lunarDayNumber, dateTimeOfBeginOfCurrentlunarDay,
								dateTimeRise[j], duration, startZSInfo, endZSInfo));

						}

						dateTimeOfBeginOfCurrentlunarDay = dateTimeRise[j];
						lunarDayNumber = lunarDayNumber + 1;
					}
					timeIndex = j;
				}

				// The last lunar day of the lunation ends at the next new moon rather than at a
				// moonrise.
				if (dateTimeOfEndOfCurrentlunarDay >= startDateOfMonth && dateTimeOfEndOfCurrentlunarDay <= endDateOfMonth)
				{
					duration = (dateTimeOfEndOfCurrentlunarDay - dateTimeOfBeginOfCurrentlunarDay) * 24;
					ZodiacalSignInfo startZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeOfBeginOfCurrentlunarDay,
						AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
					ZodiacalSignInfo endZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeOfEndOfCurrentlunarDay,
						AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
					lunarDaysOfTheMonth.Add(new LunarDay(lunarDayNumber, dateTimeOfBeginOfCurrentlunarDay, dateTimeOfEndOfCurrentlunarDay,
						duration, startZSInfo, endZSInfo));
				}

				// Moves on to the next lunation. The +1 day keeps the search from returning the
				// same new moon.
				dateTimeOfNewMoon = dateTimeOfEndOfCurrentlunarDay;
				dateTimeOfEndOfCurrentlunarDay = LunarPhases.MoonPhaseOnOrAfter(dateTimeOfEndOfCurrentlunarDay + 1, MoonPhases.LunarPhaseFlags.NEW_MOON);
			}
		}



		/// <summary>
		/// Walks one lunation and returns the first lunar day whose ending rise is at or after the
		/// given start. If no rise qualifies, it returns the final day, which ends at the next new
		/// moon.
		/// </summary>
		private static LunarDay FindLunarDay(double startDateOfMonth, double dateTimeOfNewMoon, List<double> dateTimeRise)
		{
			double duration = 0;
			double dateTimeOfEndOfCurrentlunarDay = LunarPhases.MoonPhaseOnOrAfter(dateTimeOfNewMoon + 1, MoonPhases.LunarPhaseFlags.NEW_MOON);
			int timeIndex = 0;
			double dateTimeOfBeginOfCurrentlunarDay = dateTimeOfNewMoon;
			int lunarDayNumber = 1;

			for (int j = timeIndex; j < dateTimeRise.Count && dateTimeRise[j] < dateTimeOfEndOfCurrentlunarDay; j++)
			{
				if (dateTimeRise[j] >= dateTimeOfNewMoon)
				{
					if (lunarDayNumber == 1)
					{
						duration = (dateTimeRise[j] - dateTimeOfNewMoon) * 24;
					}
					else
					{
						duration = (dateTimeRise[j] - dateTimeOfBeginOfCurrentlunarDay) * 24;
					}

					// Picks the first rise at or after the day start, provided the start is also
					// before the following rise.
					if (dateTimeRise[j] >= startDateOfMonth && startDateOfMonth < dateTimeRise[j + 1])
					{
						ZodiacalSignInfo startZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeOfBeginOfCurrentlunarDay,
							AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
						ZodiacalSignInfo endZSInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeRise[j],
							AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
						return new LunarDay(lunarDayNumber, dateTimeOfBeginOfCurrentlunarDay, dateTimeRise[j], duration, startZSInfo, endZSInfo);
					}

					dateTimeOfBeginOfCurrentlunarDay = dateTimeRise[j];
					lunarDayNumber = lunarDayNumber + 1;
				}
			}
			duration = (dateTimeOfEndOfCurrentlunarDay - dateTimeOfBeginOfCurrentlunarDay) * 24;
			ZodiacalSignInfo startZSInfo1 = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeOfBeginOfCurrentlunarDay,
				AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
			ZodiacalSignInfo endZSInfo1 = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(dateTimeOfEndOfCurrentlunarDay,
				AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
			return new LunarDay(lunarDayNumber, dateTimeOfBeginOfCurrentlunarDay, dateTimeOfEndOfCurrentlunarDay,
				duration, startZSInfo1, endZSInfo1);
		}



		/// <summary>
		/// Despite the name, this returns true when the first new moon on or after the date and the
		/// one after it share a calendar month number. For example, new moons on the 1st and 30th
		/// of January give true.
		/// </summary>
		private static bool TwoNewMoonPerMonth(double JDUniversalTime)
		{
			AADate tempAADate = new AADate(JDUniversalTime, AADate.AfterPapalReform(JDUniversalTime));

			double dateTimeOfBeginOfCurrentlunarDay =
				LunarPhases.MoonPhaseOnOrAfter(tempAADate.Julian(), MoonPhases.LunarPhaseFlags.NEW_MOON);
			double dateTimeOfEndOfCurrentlunarDay =
				LunarPhases.MoonPhaseOnOrAfter(dateTimeOfBeginOfCurrentlunarDay + 1, MoonPhases.LunarPhaseFlags.NEW_MOON);
			tempAADate.Set(dateTimeOfBeginOfCurrentlunarDay, AADate.AfterPapalReform(dateTimeOfBeginOfCurrentlunarDay));
			int monthBegin = (int)tempAADate.Month();
			tempAADate.Set(dateTimeOfEndOfCurrentlunarDay, AADate.AfterPapalReform(dateTimeOfEndOfCurrentlunarDay));
			int monthEnd = (int)tempAADate.Month();

			if (monthBegin == monthEnd)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same test as the new moon check, applied to full moons.
		/// </summary>
		private static bool TwoFullMoonPerMonth(double JDUniversalTime)
		{
			AADate tempAADate = new AADate(JDUniversalTime, AADate.AfterPapalReform(JDUniversalTime));
			double dateTimeOfBeginOfCurrentlunarDay =
				LunarPhases.MoonPhaseOnOrAfter(tempAADate.Julian(), MoonPhases.LunarPhaseFlags.FULL_MOON);
			double dateTimeOfEndOfCurrentlunarDay =
				LunarPhases.MoonPhaseOnOrAfter(dateTimeOfBeginOfCurrentlunarDay + 1, MoonPhases.LunarPhaseFlags.FULL_MOON);
			tempAADate.Set(dateTimeOfBeginOfCurrentlunarDay, AADate.AfterPapalReform(dateTimeOfBeginOfCurrentlunarDay));
			int monthBegin = (int)tempAADate.Month();
			tempAADate.Set(dateTimeOfEndOfCurrentlunarDay, AADate.AfterPapalReform(dateTimeOfEndOfCurrentlunarDay));
			int monthEnd = (int)tempAADate.Month();
			if (monthBegin == monthEnd)
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Return Type: LunarMonthInfo
		/// </summary>
		public static LunarMonthInfo LunarDaysOfMonth(int year, int month, double longitude, double latitude)
		{
			// The Gregorian-or-Julian choice is made for day 1 of the requested month.
			var isAfterPapalReform = AADate.AfterPapalReform(year, month, 1);
			AADate tempDate = new AADate(year, month, 1, isAfterPapalReform);
			int DaysInMonth = (int)tempDate.DaysInMonth();

			double startDateOfMonth = tempDate.Julian();
			// Adding the day count gives the first instant of the next month. For a 31-day month
			// this is start + 31.
			double endDateOfMonth = tempDate.Julian() + DaysInMonth;

			var dateTimeRise = new List<double>();
			var lunarDaysOfTheMonth = new List<LunarDay>();

			double dateTimeOfBeginOfMonth = LunarPhases.MoonPhaseBefore(startDateOfMonth, MoonPhases.LunarPhaseFlags.NEW_MOON);
			// The rise scan is bracketed by the new moon before the month and the first new moon
			// on or after its end, so every lunation touching the month is covered.
			double dateTimeOfEndOfMonth = LunarPhases.MoonPhaseOnOrAfter(endDateOfMonth, MoonPhases.LunarPhaseFlags.NEW_MOON);

			LunarRiseForGivenPeriod(dateTimeOfBeginOfMonth, dateTimeOfEndOfMonth, longitude, latitude, ref dateTimeRise);

			FillListOfLunarDaysOfLunarMonth(startDateOfMonth, endDateOfMonth, dateTimeOfBeginOfMonth, dateTimeOfEndOfMonth,
				dateTimeRise, ref lunarDaysOfTheMonth);

			bool twoNewMoonPerMonth = TwoNewMoonPerMonth(startDateOfMonth);
			bool twoFullMoonPerMonth = TwoFullMoonPerMonth(startDateOfMonth);

			return new LunarMonthInfo(year, month, twoNewMoonPerMonth, twoFullMoonPerMonth, lunarDaysOfTheMonth);
		}

		/// <summary>
		/// The date is normalised through AADate, and rises are collected from the preceding new
		/// moon up to that instant (plus the scan's three-day padding). The lunar day covering that
		/// instant is then picked from them.
		/// </summary>
		public static LunarDay GetLunarDay(double JDUniversalTime, double longitude, double latitude)
		{
			AADate tempDate = new AADate(JDUniversalTime, AADate.AfterPapalReform(JDUniversalTime));
			double startDateOfDay = tempDate.Julian();

			var dateTimeRise = new List<double>();
			double dateTimeOfBeginDay = LunarPhases.MoonPhaseBefore(startDateOfDay, MoonPhases.LunarPhaseFlags.NEW_MOON);


			LunarRiseForGivenPeriod(dateTimeOfBeginDay, startDateOfDay, longitude, latitude, ref dateTimeRise);

			return FindLunarDay(startDateOfDay, dateTimeOfBeginDay, dateTimeRise);
		}

		/// <summary>
		/// Days since the preceding new moon. A new moon at 2460000.2 and a date of 2460007.7 give
		/// 7.5.
		/// </summary>
		internal static double MoonAgeForTheGivenDate(double JDUniversalTime)
		{
			double dateTimeOfBeginDay = LunarPhases.MoonPhaseBefore(JDUniversalTime, MoonPhases.LunarPhaseFlags.NEW_MOON);
			var tempDate = new AADate(dateTimeOfBeginDay, AADate.AfterPapalReform(dateTimeOfBeginDay));

			return JDUniversalTime - tempDate.Julian();
		}
		/// <summary>
		/// Return Type: List of LunarMonthInfo
		/// </summary>
		public static List<LunarMonthInfo> LunarDaysOfYear(int yearFrom, int yearTo, int monthFrom, int monthTo,
			double longitude, double latitude)
		{
			List<LunarMonthInfo> tempList = new List<LunarMonthInfo>();
			// Month bounds are checked on their own, but monthFrom greater than monthTo is not
			// rejected; it simply yields no months.
			if (monthFrom <= 0 || monthFrom > 12 || monthTo > 12 || monthTo < 1 || yearFrom > yearTo)
			{
				throw new ArgumentException("Недопустимые значения!");
			}
			// The same month range is repeated in every year. Years 2020 to 2021 with months 3 to
			// 5 give six entries, March to May of each year, not a continuous span.
			for (int i = yearFrom; i <= yearTo; i++)
			{
				for (int j = monthFrom; j <= monthTo; j++)
				{
					tempList.Add(LunarDaysOfMonth(i, j, longitude, latitude));
				}
			}
			return tempList;
		}

		/// <summary>
		/// Uses a fixed period of 29.53059 days instead of phase searches, and returns a 1-based
		/// age.
		/// </summary>
		internal static double MoonAge1(double JD)
		{
			double day = (JD + 4.867) / 29.53059;
			day -= Math.Floor(day);
			double MoonAge;

			// The fraction of the period is shifted by half a cycle. A fraction of 0.25 gives
			// 7.3826 + 14.7653 + 1 = 23.1479, and 0.75 gives 22.1479 - 14.7653 + 1 = 8.3826.
			if (day < 0.5)
			{
				MoonAge = (day * 29.53059) + 14.765295;
			}
			else
			{
				MoonAge = (day * 29.53059) - 14.765295;
			}

			MoonAge = MoonAge + 1;
			return MoonAge;
		}
	}
}
