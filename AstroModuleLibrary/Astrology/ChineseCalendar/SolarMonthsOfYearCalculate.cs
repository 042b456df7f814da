/*
 * Builds one Gregorian year as twelve solar-term months, each running from a minor solar term to
 * the next major one, as standard-time JDs with a sexagesimal month name. A lazily created
 * singleton serves this through IChineseSolarCalculateMethods. The calendar used for year data and
 * offsets sits in a static field that Init sets and Dispose clears, so Init must run first.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using System;
using System.Collections.Generic;
using System.Threading;

namespace AstroModuleLibrary.Astrology.ChineseCalendar
{
    public class SolarMonthsOfYearCalculate : IChineseSolarCalculateMethods
    {
		/// <summary>
		/// Its location type decides the offset for every standard-time conversion below.
		/// </summary>
		private static ChineseCalendarMainOLD _instanceOfChineseCalendar;

        /// <summary>
        /// Объект для расчета.
        /// </summary>
        private static readonly Lazy<SolarMonthsOfYearCalculate> Lazy = new Lazy<SolarMonthsOfYearCalculate>(() => new SolarMonthsOfYearCalculate());

        /// <summary>
        /// Объект для расчета.
        /// </summary>
        public static IChineseSolarCalculateMethods Instance => Lazy.Value;

        /// <summary>
        /// Закрытый конструктор.
        /// </summary>
        private SolarMonthsOfYearCalculate()
        {

        }

        /// <summary>
        /// Инициализирует расчет.
        /// </summary>
        public static void Init(ChineseCalendarMainOLD.GeoLocationFlags timeZoneOffsetType)
        {
            // Nulling first matters because EnsureInitialized only creates a value while the
            // reference is null; without it, a later Init would keep the first location type.
            if(_instanceOfChineseCalendar != null)
            {
                _instanceOfChineseCalendar = null;
            }
			LazyInitializer.EnsureInitialized(ref _instanceOfChineseCalendar, () => new ChineseCalendarMainOLD(timeZoneOffsetType));
		}


		public SolarTermYear CalculateSolarYearOf24SolarTerms(int gregorianYear)
		{
			// 28 February falls after the Chinese new year of the same Gregorian year, so
			// ChineseFromFixed returns that Chinese year's cycle, year and elapsed years.
			var markTheOldNewYearStratingTime = new AADate(gregorianYear, 2, 28, true);
			var chineseDate = _instanceOfChineseCalendar.ChineseFromFixed(markTheOldNewYearStratingTime.Julian());
			CSName nameOfYear = ChineseCalendarMainOLD.ChineseNameOfYear(chineseDate);
			int indexSexygesageName = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(nameOfYear);
			List<SolarTermMonth> months = CalculateSolarMonthsOf24SolarTermsYear(gregorianYear);

			return new SolarTermYear(gregorianYear, chineseDate.Cycle, chineseDate.Year, chineseDate.ElapsedYears, nameOfYear, indexSexygesageName, months);
		}


		/// <summary>
		/// Вычисляет 24 этапа солнца.
		/// </summary>
		/// <param name="gregorianYear">Григорианский год.</param>
		/// <returns>24 этапа солнца.</returns>
		private static List<SolarTermMonth> CalculateSolarMonthsOf24SolarTermsYear(int gregorianYear)
		{
			AADate dateOfNewYearInSui =
				new AADate(gregorianYear, 2L, 1, AADate.AfterPapalReform(gregorianYear, 2, 1));
			double jD_UniversalTimeStrateTheNewYear = dateOfNewYearInSui.Julian();

			// Sexygesimal Cycle of this year.
#pragma warning disable CS0618 // Тип или член устарел
            int cycleOfYear = (int)CoordinateTransformation.Amod((int)Math.Floor(1.5 +
#pragma warning restore CS0618 // Тип или член устарел
                (AADate.CivilMidnight(jD_UniversalTimeStrateTheNewYear + 25) - ChineseCalendarCalculation.ChineseEpochJD) / Constants.MeanTropicalYear), 60);

            // fromFirstMonth is 12 × (place − 1) for the year's place in the 60-year cycle; for
            // example, place 3 gives 24. It grows by one per month, and ChineseMonthNameEpoch is
            // subtracted for the name.
            int fromFirstMonth = 12 * (cycleOfYear - 1);

			List<SolarTermMonth> estimations = new List<SolarTermMonth>();

			for (byte month = 1; month < 13; month++)
			{
				double minorSolarTerm = ChineseCalendarCalculation.MinorSolarTermOnOrAfter(jD_UniversalTimeStrateTheNewYear);
				// The major search starts a day later because, from the second pass on, the start
				// is the previous major term itself, which an on-or-after search would return
				// again.
				double majorSolarTerm = ChineseCalendarCalculation.MajorSolarTermOnOrAfter(jD_UniversalTimeStrateTheNewYear + 1);
				
				// The next pass starts at this major term in universal time, so the months follow
				// one another.
				jD_UniversalTimeStrateTheNewYear = majorSolarTerm;
				CSName nameOfMonth = ChineseCalendarCalculation.ChineseSexagesimalName(fromFirstMonth - ChineseCalendarCalculation.ChineseMonthNameEpoch);
                int sexygesimalNamePositionIntoCycle = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(nameOfMonth);

                // Each term gets the offset looked up at its own JD.
                minorSolarTerm = AADate.StandardFromUniversal(minorSolarTerm, _instanceOfChineseCalendar.GetGeoLocationDetails(minorSolarTerm).TimeZoneOffset);
				majorSolarTerm = AADate.StandardFromUniversal(majorSolarTerm, _instanceOfChineseCalendar.GetGeoLocationDetails(majorSolarTerm).TimeZoneOffset);

				estimations.Add(new SolarTermMonth(month, minorSolarTerm, majorSolarTerm, nameOfMonth, sexygesimalNamePositionIntoCycle));

				fromFirstMonth++;
			}

			return estimations;
		}

		/// <summary>
		/// Only the shared calendar is cleared; the singleton remains and needs Init again.
		/// </summary>
		public void Dispose()
        {
			_instanceOfChineseCalendar = null;
        }
	}
}
