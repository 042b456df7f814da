using System;
using AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces;
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace AstroModuleLibrary.Astrology.ChineseCalendar
{
	/// <summary>
	/// Kept for callers not yet moved to ChineseCalendarCalculation; SolarMonthsOfYearCalculate
	/// still builds its instance from this class.
	/// </summary>
	[Obsolete("Use ChineseCalendarCalculation")]
	public class ChineseCalendarMainOLD
	{
		/// <summary>
		/// Задается, если использовать пользовательский часовой пояс.
		/// </summary>
		private static double customTimeZoneOffsetForChineseCalendar { get; set; }

		/// <summary>
		/// Устанавливает часовой пояс при пользовательском режиме
		/// </summary>
		public static void SetCustomTimeZoneOffsetForChineseCalendar(double timeZoneOffeset)
		{
			// Static, so one value is shared by every instance that uses CustomLocation; it is
			// read when an offset is needed, not when the instance is created.
			customTimeZoneOffsetForChineseCalendar = timeZoneOffeset;
		}

		/// <summary>
		/// Values are not distinct bits: CustomLocation (3) equals ChineseLocation |
		/// CurrentLocation, so test with equality, not HasFlag.
		/// </summary>
		[Flags]
		public enum GeoLocationFlags : byte
        {
			/// <summary>
			/// Не определено
			/// </summary>
			None = 0,
			/// <summary>
			/// Рассчитано по китайсокму времени
			/// </summary>
			ChineseLocation = 1,
			/// <summary>
			/// Рассчитано по автоопределению
			/// </summary>
			CurrentLocation = 2,
			/// <summary>
			/// Рассчитано по пользовательской настройке
			/// </summary>
			CustomLocation = 3
        }

		/// <summary>
		/// Жалоначало - 0 января 1 года н.э. (0000-01-00T00:00:00Z) 
		/// </summary>
		internal static double JD_Epoch_RataDie => -1721424.5; 


		/// <summary>
		/// Начало эпохи китайского Календаря [целое число]
		/// </summary>
		internal static double ChineseEpochJD => 758325.5;

		/// <summary>
		/// Victory Palace plus seven [целое число]
		/// </summary>
		internal static Int32 ChineseMonthNameEpoch => 57;

		/// <summary>
		/// Jiazi daymak plus one [целое число]
		/// </summary>
		static int ChineseDayNameEpoch => 45;


		/// <summary>
		/// Adding -1721424.5 moves a Julian Day onto the fixed-day count; for example JD 1721425.5
		/// becomes moment 1.0.
		/// </summary>
		internal static double MomentFromJD(double JD) => JD + JD_Epoch_RataDie;

		/// <summary>
		/// Возвращает дату в формате JD
		/// </summary>
		internal static double JD_FromMoment(Int32 RD_date) => RD_date - JD_Epoch_RataDie;
		/// <summary>
		/// Floor, not truncation, keeps fixed days correct for moments before the epoch, where the
		/// value is negative.
		/// </summary>
		internal static Int32 FixedFromJD(double JD) => (Int32)Math.Floor(MomentFromJD(JD));
		/// <summary>
		/// Возвращает дату в формате JD
		/// </summary>
		internal static double JD_FromFixed(Int32 RD_date) => JD_FromMoment(RD_date);


		/// <summary>
		/// Тип геолокации.
		/// </summary>
		protected GeoLocationFlags LocationType = GeoLocationFlags.ChineseLocation;

		/// <summary>
		/// Устанавливает тип геолокации.
		/// </summary>
		public void SetLocationType(GeoLocationFlags locationType)
        {
			LocationType = locationType;
        }

		/// <summary>
		/// Получает геолокацию
		/// </summary>
		public IGeoLocation GetGeoLocationDetails(double JDStandard)
        {
            // Each call builds a new location from the given JD, so the offset can depend on the
            // date, as ChineseLocation's does around 1929.
            switch(LocationType)
            {
				case GeoLocationFlags.ChineseLocation:
					return new ChineseLocation(JDStandard);
				case GeoLocationFlags.CurrentLocation:
					return new GeoLocation(JDStandard);
				case GeoLocationFlags.CustomLocation:
					// Position is zero here; only the custom offset matters for the time
					// conversions.
					return new ManualSettingsOfGeoLocation(0, 0, 0, customTimeZoneOffsetForChineseCalendar);
			}
			// None and any unlisted value fall back to the Chinese location.
			return new ChineseLocation(JDStandard);
        }

		/// <summary>
		/// The private parameterless constructor keeps every instance from being created without a
		/// location type.
		/// </summary>
		public ChineseCalendarMainOLD(GeoLocationFlags locationType) => SetLocationType(locationType);

		private ChineseCalendarMainOLD() { }



		/// <summary>
		/// Основной солнечный период.
		/// </summary>
		/// <param name="JDUniversalTime">Дата в формате JD по гринвичу</param>
		static double CurrentMajorSolarTerm(double JDUniversalTime)
		{
			double solarLongitute = AASun.SolarLongitude(JDUniversalTime);
			// Amod keeps the result in 1..12, never 0; for example longitude 330° gives floor 11,
			// plus 2 is 13, so term 1.
			return CoordinateTransformation.Amod(2.0 + (Math.Floor(solarLongitute / 30.0)), 12);
		}


		/// <summary>
		/// Минорный солнечный период
		/// </summary>
		/// <param name="JDUniversalTime">Дата в формате JD по гринвичу</param>
		internal static double CurrentMinorSolarTerm(double JDUniversalTime)
		{
			double solarLongitute = AASun.SolarLongitude(JDUniversalTime);
			// Minor terms sit 15° off the major ones; for example longitude 315° gives floor 10,
			// plus 3 is 13, so term 1.
			return CoordinateTransformation.Amod(3 + (Math.Floor((solarLongitute - 15) / 30.0)), 12);
		}


		/// <summary>
		/// Основной солнечный период в заданную дату или после неё
		/// </summary>
		/// <param name="JDUniversalTime">Дата в формате JD по гринвичу</param>
		internal static double MajorSolarTermOnOrAfter(double JDUniversalTime)
		{
			double solarLongitute = AASun.SolarLongitude(JDUniversalTime);
			// Rounds up to the next multiple of 30°; a longitude exactly on a boundary returns
			// that same boundary, hence "on or after".
			solarLongitute = CoordinateTransformation.Mod(30 * Math.Ceiling(solarLongitute / 30), 360);
			return SolarLongitudeOnOrAfter(solarLongitute, JDUniversalTime);
		}

		/// <summary>
		/// Минорный солнечный период в заданную дату или после неё
		/// </summary>
		/// <param name="JDUniversalTime">Дата в формате JD по гринвичу</param>
		internal static double MinorSolarTermOnOrAfter(double JDUniversalTime)
		{
			double solarLongitute = AASun.SolarLongitude(JDUniversalTime);
			// Rounds up to the next odd multiple of 15°, Mod keeps it in 0..360.
			solarLongitute = CoordinateTransformation.Mod((30 * Math.Ceiling((solarLongitute - 15) / 30)) + 15, 360);
			return SolarLongitudeOnOrAfter(solarLongitute, JDUniversalTime);
		}


		/// <summary>
		/// Долгота солнца
		/// </summary>
		/// <param name="JDUniversalTime">Дата в формате JD по гринвичу</param>
		static double SolarLongitudeOnOrAfter(double lambda, double JDUniversalTime)
		{
			// The solar search runs in dynamical time, so input is converted to TT and the result
			// back to UT.
			double tt = DynamicalTime.UTC2TT(JDUniversalTime);
			double ut = DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(lambda, tt));
			return ut;
		}


		/// <summary>
		/// Время перед зимним солнцестоянием
		/// </summary>
		static double WinterSolsticeOnOrBefore(int Year)
		{
			// Uses the December solstice of the given year.
			return DynamicalTime.TT2UTC(EquinoxesAndSolstices.SouthernSolstice(Year, true));
		}


		internal static double NewMoonOnOrAfter(double JDUniversalTime) =>
			DynamicalTime.TT2UTC(MoonPhases.TruePhaseOnOrAfter(DynamicalTime.UTC2TT(JDUniversalTime), MoonPhases.LunarPhaseFlags.NEW_MOON));



		internal static double NewMoonBefore(double JDUniversalTime) =>
			DynamicalTime.TT2UTC(MoonPhases.TruePhaseBefore(DynamicalTime.UTC2TT(JDUniversalTime), MoonPhases.LunarPhaseFlags.NEW_MOON));


		/// <summary>
		/// Нет основных солнечных периодов
		/// </summary>
		/// <param name="JD_UniversalTime">Стандартное жалоначало, начинается в полноч 1 января 1 года н.э. по эпохе Реформации. 
		/// и реформации Папы Григория XIII, назначенный Христианской церковью для всех будущих дат.
		/// </param>
		bool IsNoChineseMajorSolarTerm(double JD_UniversalTime)
		{
			double ut = JD_UniversalTime;
			int lunisolarDate = (int)CurrentMajorSolarTerm(ut);
			double nm = NewMoonOnOrAfter(ut + 1);
			// The new moon is snapped to civil midnight in the chosen zone, so the month is judged
			// by the day it starts on locally.
			double cm = AADate.CivilMidnight(StandardTimeFromUniversalTime(nm));
            nm = UniversalTimeFromStandardTime(cm);
			int solarTerm = (int)CurrentMajorSolarTerm(nm);
			// A month has no major term when the term number at its start equals the one at the
			// start of the next month.
			if (lunisolarDate != solarTerm)
			{
				return false;
			}
			return true;

		}


		/// <summary>
		/// Китайский предыдущий високосный месяц.
		/// </summary>
		bool IsChinesePriorLeapMonth(double JDUniversalTimeOfPrimeMoment, double JDUniversalTime)
		{
			// Recursion walks back one new moon per call and stops once it passes the prime
			// moment, so the depth is at most the months in between.
			if(JDUniversalTime >= JDUniversalTimeOfPrimeMoment)
            {
				if (IsNoChineseMajorSolarTerm(JDUniversalTime) 
						|| IsChinesePriorLeapMonth(JDUniversalTimeOfPrimeMoment,
							UniversalTimeFromStandardTime(AADate.CivilMidnight(StandardTimeFromUniversalTime(NewMoonBefore(Math.Floor(JDUniversalTime)))))))
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Начало следующего года
		/// </summary>
		internal double ChineseNewYearInSui(int year)
		{
			// The sui runs between the solstices of year-1 and year, each snapped to local civil
			// midnight.
			double s1 = WinterSolsticeOnOrBefore(year - 1);
			double possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(s1));

			s1 = UniversalTimeFromStandardTime(possibleDate); // переведём обратно в JD_UniversalTime

			double s2 = WinterSolsticeOnOrBefore(year);
			possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(s2));

			s2 = UniversalTimeFromStandardTime(possibleDate); // переведём обратно в JD_UniversalTime

			double m12 = NewMoonOnOrAfter(s1 + 1);
			possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(m12));
			double d12 = UniversalTimeFromStandardTime(possibleDate);

			double m13 = NewMoonOnOrAfter(m12 + 1);
			possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(m13));

			double d13 = UniversalTimeFromStandardTime(possibleDate);


			// Twelve whole mean synodic months between month 11 and the next one means thirteen
			// new moons in the sui, so a leap month is possible.
			bool hasLeapMonth = Math.Round((NewMoonBefore(s2 + 1) - m12) / Constants.MeanSynodicMonth) == 12;
			if(hasLeapMonth)
            {
				// If month 12 or 13 lacks a major term it is the leap month and the new year moves
				// one lunation later.
				if(IsNoChineseMajorSolarTerm(d12) || IsNoChineseMajorSolarTerm(d13))
                {
					double m14 = NewMoonOnOrAfter(m13 + 1);
					return StandardTimeFromUniversalTime(m14);
				}
            }

			double nextWinterSolstice = NewMoonOnOrAfter(m13);
			double nextWinterSolstice2 = NewMoonBefore(s1 + 1);

			// With three or more lunations since the solstice the earlier new moon m13 is used as
			// the new year.
			if (Math.Round((nextWinterSolstice - nextWinterSolstice2) / Constants.MeanSynodicMonth) >= 3)
			{
				nextWinterSolstice = m13;
			}
			return StandardTimeFromUniversalTime(nextWinterSolstice);
		}



		/// <summary>
		/// Переводит в JD в формат времени выбранной геолокации по jd по гринвичу
		/// </summary>
		/// <param name="jd_st">Стандартная дата</param>
		internal double UniversalTimeFromStandardTime(double jd_st)
        {
			// The offset is chosen from jd_st itself, so near a zone change the round trip through
			// StandardTimeFromUniversalTime may not give back the same value.
			return AADate.UniversalFromStandard(jd_st, GetGeoLocationDetails(jd_st).TimeZoneOffset);
		}

		/// <summary>
		/// Переводит в JD в стандартный формат времени по jd по гринвичу
		/// </summary>
		/// <param name="jd_ut">JD по гринвичу</param>
		internal double StandardTimeFromUniversalTime(double jd_ut)
		{
			return AADate.StandardFromUniversal(jd_ut, GetGeoLocationDetails(jd_ut).TimeZoneOffset);
		}


		double ChineseNewYearOnOrBefore(double JD_ut)
		{
			// Convert UT+timezone to Standart.
			double jd_st = StandardTimeFromUniversalTime(JD_ut);

			// The Gregorian or Julian calendar is picked per date so the year number matches the
			// civil date.
			bool afterPapalReform = AADate.AfterPapalReform(jd_st);
			var astronomicalDate = new AADate(jd_st, afterPapalReform);

			// JD of new years in a current sui (astronomical date).
			double newYearInSui = ChineseNewYearInSui((int)astronomicalDate.Year());

			// If after new year in a current sui, return it.
			if (jd_st >= newYearInSui)
			{
				return newYearInSui;
			}
			// Otherwise calculate the new years date of a previous sui.
			else
			{
				return ChineseNewYearInSui((int)astronomicalDate.Year() - 1);
			}
		}


		/// <summary>
		/// Converts a Gregorian date into a date in the Chinese calendar.
		/// </summary>
		internal ChineseDate ChineseFromFixed(double UniversalTime)
		{
			double ms = ChineseNewYearOnOrBefore(UniversalTime);
			bool afterPapalReform = AADate.AfterPapalReform(ms);
			var astronomicalDate = new AADate(ms, afterPapalReform);

			int year = (int)astronomicalDate.Year();
			double s1 = WinterSolsticeOnOrBefore(year - 1);
			double possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(s1));
			s1 = UniversalTimeFromStandardTime(possibleDate);

			double s2 = WinterSolsticeOnOrBefore(year);
			possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(s2));
			s2 = UniversalTimeFromStandardTime(possibleDate);

			double m12 = NewMoonOnOrAfter(s1 + 1);
			double m12Midnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(m12));
			double d12 = UniversalTimeFromStandardTime(m12Midnight);

			double nextSolstice = NewMoonBefore(s2 + 1);
			double nextSolsticeMidnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(nextSolstice));
			double nextSolstice2 = UniversalTimeFromStandardTime(nextSolsticeMidnight);

			double m14 = NewMoonOnOrAfter(NewMoonOnOrAfter(nextSolstice + 1) + 1);
			possibleDate = AADate.CivilMidnight(StandardTimeFromUniversalTime(m14));
			double d14 = UniversalTimeFromStandardTime(possibleDate);
			
			// The new moon before UniversalTime+1 starts the month that holds the given day.
			double m16 = NewMoonBefore(UniversalTime + 1);
			double m16Midnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(m16));
			double d16 = UniversalTimeFromStandardTime(m16Midnight);

			// Same leap-sui test as in ChineseNewYearInSui, but on midnight-snapped dates.
			bool hasLeapMonth = Math.Round((nextSolsticeMidnight - m12Midnight) / Constants.MeanSynodicMonth) == 12;
			bool leap = (hasLeapMonth && !IsNoChineseMajorSolarTerm(UniversalTimeFromStandardTime(AADate.CivilMidnight(ChineseNewYearInSui(year))))) ||
				(!hasLeapMonth && IsChinesePriorLeapMonth(nextSolstice2, d14));
			double lastDate = Math.Round((m16 - m12) / Constants.MeanSynodicMonth);

			if(!leap && hasLeapMonth && IsChinesePriorLeapMonth(d12, d16))
			{
				double newMoonDate = NewMoonOnOrAfter(m12 + 1);
				lastDate = Math.Round((m16 - newMoonDate) / Constants.MeanSynodicMonth);
			}
			int isMinusMonth = leap && ((hasLeapMonth && IsChinesePriorLeapMonth(d12, d16)) || !hasLeapMonth && d16 >= nextSolstice2 && IsChinesePriorLeapMonth(nextSolstice2, d16)) ?
				1 : 0;

			// Month number is the count of lunations since month 11, less one if a leap month came
			// earlier; Amod keeps it in 1..12.
			int month = (int)CoordinateTransformation.Amod(lastDate - isMinusMonth, 12);


			// g. Is the current month an ordinary replacing leap month?
			bool leapMonth = leap && IsNoChineseMajorSolarTerm(d16) &&
				((hasLeapMonth && !IsChinesePriorLeapMonth(d12, NewMoonBefore(d16))) ||
				(!hasLeapMonth && d16 >= nextSolstice2 && !IsChinesePriorLeapMonth(nextSolstice2, NewMoonBefore(d16))));


			// Find the ChineseDate with epoch.
			int elapsedYears = (int)Math.Floor(1.5 - ((double)month / 12) +
				((AADate.CivilMidnight(StandardTimeFromUniversalTime(UniversalTime)) - ChineseEpochJD) / Constants.MeanTropicalYear));

			// Cycle is 1-based: elapsed years 1..60 fall in cycle 1, 61 in cycle 2.
			int cycle = (int)Math.Floor((1.0 / 60.0) * (elapsedYears - 1)) + 1;
			int yearInCycle = (int)CoordinateTransformation.Amod(elapsedYears, 60);
			// Day is 1 on the day of the month's new moon.
			int day = (int)(StandardTimeFromUniversalTime(UniversalTime) - AADate.CivilMidnight(m16Midnight) + 1);

			return new ChineseDate(cycle, yearInCycle, month, leapMonth, day, elapsedYears, leap, hasLeapMonth);
		}



		/// <summary>
		/// Converts a date in the Chinese calendar to the date in gregorian calendar(returns JD time).
		/// </summary>
		internal double FixedFromChinese(ChineseDate date)
		{
			#region get approx. start of the year
			// More accurate start of the Chinese new year can be found out
			// by iterating over the values provided by tropical year calculation.
			// But as a demonstration this approx. approach will suffice.

			double approxNewYear = Math.Floor(ChineseEpochJD +
				(((date.Cycle - 1) * 60) + (date.Year - 1) + 0.5) * Constants.MeanTropicalYear);
			// The mean-year estimate lands mid-year, so the new year on or before it is the wanted
			// one.
			double startOfYearInSui = ChineseNewYearOnOrBefore(approxNewYear);
            startOfYearInSui = UniversalTimeFromStandardTime(startOfYearInSui);

			#endregion get approx. start of the year

			// Steps 29 days per month to land just before the target new moon.
			double newMoonOfDesiredMonth = NewMoonOnOrAfter(startOfYearInSui + (date.Month - 1) * 29);
			double newMoonX = AADate.CivilMidnight(StandardTimeFromUniversalTime(newMoonOfDesiredMonth));
			newMoonOfDesiredMonth = UniversalTimeFromStandardTime(newMoonX);

			var cd = ChineseFromFixed(newMoonOfDesiredMonth);
			double newMoonOfDesiredMonthPalacePlus7;
			// If that new moon is a different month, for example the leap month before the wanted
			// one, the next lunation is taken.
			if (date.Month == cd.Month && date.LeapMonth == cd.LeapMonth)
			{
				newMoonOfDesiredMonthPalacePlus7 = newMoonOfDesiredMonth;
			}
			else
			{
				newMoonOfDesiredMonthPalacePlus7 = UniversalTimeFromStandardTime(AADate.CivilMidnight(StandardTimeFromUniversalTime(NewMoonOnOrAfter(newMoonOfDesiredMonth + 1))));
			}
			return newMoonOfDesiredMonthPalacePlus7 + date.Day - 1;
		}

			internal static CSName ChineseSexagesimalName(int nYear)
		{
			// Stem cycles 1..10 and branch 1..12; for example year 1 gives stem 1, branch 1.
			return ChineseName((int)CoordinateTransformation.Amod(nYear, 10), (int)CoordinateTransformation.Amod(nYear, 12));
		}

		internal static CSName ChineseName(int chineseStem, int chineseBranch)
			=> CoordinateTransformation.Mod(chineseStem, 2) == CoordinateTransformation.Mod(chineseBranch, 2) ?
						new CSName(chineseStem, chineseBranch) :
						new CSName(0, 0);


		/// <summary>
		/// Разница между двумя ChineseNameOfDay
		/// </summary>
		static int ChineseNameDifference(CSName cName1, CSName cName2)
		{
			int stemDifference = cName2.Stem - cName1.Stem;
			int branchDifference = cName2.Branch - cName1.Branch;
			// 25 is inverse-like for the 10/12 cycles; for example stem 3, branch 3 differs from
			// stem 1, branch 1 by 2.
			return (int)CoordinateTransformation.Amod(stemDifference + 25 * (branchDifference - stemDifference), 60);
		}

		internal static int SexygesimalNamePositionIntoCycle(CSName cName)
		{
			return (int)CoordinateTransformation.Amod((int)(cName.Stem + 25 * (cName.Branch - cName.Stem)), 60);
		}

		internal static CSName ChineseNameOfYear(ChineseDate chineseDate)
		{
			return ChineseSexagesimalName(chineseDate.Year);
		}


		//Положение имени года в цикле [1 ... 60].
		internal static int ChineseNameToYear(CSName nameOfYear)
		{
			// Same mapping as SexygesimalNamePositionIntoCycle, result in 1..60; stem 1, branch 1
			// gives 1.
			return (int)CoordinateTransformation.Mod(nameOfYear.Stem - 1 + 25 * (nameOfYear.Branch - nameOfYear.Stem), 60) + 1;
		}


		internal static CSName ChineseNameOfMonth(ChineseDate chineseDate)
		{
			// Months count on from year 1, shifted by the month-name epoch 57.
			return ChineseSexagesimalName(12 * (chineseDate.Year - 1) + (chineseDate.Month - 1) - ChineseMonthNameEpoch);
		}

		internal static CSName ChineseNameOfDay(double JDUniversal)
		{
			// Snaps to civil midnight then adds half a day so the floor lands inside the civil
			// day.
			JDUniversal = AADate.CivilMidnight(JDUniversal) + 0.5;
			return ChineseSexagesimalName(FixedFromJD(JDUniversal) - ChineseDayNameEpoch);
		}

		internal double ChineseDayNameOnOrBefore(CSName cName1, double JD_ut)
		{
			int fixed1 = FixedFromJD(JD_ut);
			int date = fixed1 + ChineseNameDifference(cName1, ChineseNameOfDay(1721424.5));
			// Steps back fewer than 60 days to the day carrying cName1.
			return JD_FromFixed((int)(fixed1 - CoordinateTransformation.Mod(date, 60)));
		}


		internal MarriageAuguryFlags ChineseYearMarriageAugury(ChineseDate chineseDate)
		{
			// The first days of this Chinese year and of the next.
			double thisNewYear = FixedFromChinese(new ChineseDate(chineseDate.Cycle, chineseDate.Year, 1, false, 1, 0, false));
			int cycleOfNextNewYear;
			int yearOfNextNewYear;
			// Year 60 rolls over to year 1 of the next cycle.
			if (chineseDate.Year == 60)
			{
				cycleOfNextNewYear = chineseDate.Cycle + 1;
				yearOfNextNewYear = 1;
			}
			else
			{
				cycleOfNextNewYear = chineseDate.Cycle;
				yearOfNextNewYear = chineseDate.Year + 1;
			}
			double nextNewYear = FixedFromChinese(
				new ChineseDate(cycleOfNextNewYear, yearOfNextNewYear, 1, false, 1, 0, false));

			// A year whose first day falls in minor term 1 starts after that term.
			double ordinalN1 = CurrentMinorSolarTerm(thisNewYear);
			double ordinalN2 = CurrentMinorSolarTerm(nextNewYear);

			// handle each of four possibilities.

			//The first day of Spring Begonia corresponds to Minor Solar Terim 1,
			//the first day of Next Year Spring Begonia corresponds to Minor Solar Terim 12
			//			-> double blind year
			if (ordinalN1 == 1 && ordinalN2 == 12)
				return MarriageAuguryFlags.DOUBLE_BLIND_YEAR;

			//The first day of Spring Begonia corresponds to Minor Solar Terim 1,
			//the first day of Next Year Spring Begonia does not correspond to Minor Solar Terim 12
			//			-> blind year
			if (ordinalN1 == 1 && ordinalN2 != 12)
				return MarriageAuguryFlags.BLIND_YEAR;

			//The first day of Spring Begonia does not correspond to Minor Solar Term 1,
			//the first day of Next Year Spring Begonia corresponds to Minor Solar Terim 12
			//			-> bright year
			if (ordinalN1 != 1 && ordinalN2 == 12)
				return MarriageAuguryFlags.BRIGHT_YEAR;

			//The first day of Spring Begonia does not correspond to Minor Solar Term 1,
			//the first day of Next Year Spring Begonia does not correspond to Minor Solar Terim 12
			//			-> double bright year
			return MarriageAuguryFlags.DOUBLE_BRIGHT_YEAR;
		}
	}
}
