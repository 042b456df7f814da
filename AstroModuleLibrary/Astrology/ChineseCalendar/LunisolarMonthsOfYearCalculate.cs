/*
 * Builds a lunisolar year record from a Gregorian year: the Chinese new-year date becomes a
 * Chinese date, and from it come the year's sexagenary name, its cycle position, its marriage
 * augury and its list of months. One instance is served through Instance, and all work runs on a
 * static calendar object that Init creates and Dispose clears. Init must therefore run before
 * CalculateLuninsolarYear, and its time zone choice applies to every caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace AstroModuleLibrary.Astrology.ChineseCalendar
{
    public class LunisolarMonthsOfYearCalculate : IChineseLunisolarCalculateMethods
    {
        private static readonly Lazy<LunisolarMonthsOfYearCalculate> Lazy =
           new Lazy<LunisolarMonthsOfYearCalculate>(
               () => new LunisolarMonthsOfYearCalculate());

        private static ChineseCalendarMainOLD _instanceOfChineseCalendar;

        public static IChineseLunisolarCalculateMethods Instance => Lazy.Value;

        private LunisolarMonthsOfYearCalculate()
        {

        }


        public static void Init(ChineseCalendarMainOLD.GeoLocationFlags timeZoneOffsetType)
        {
            // Nulling the field first makes EnsureInitialized build a new calendar, so a later
            // Init replaces the earlier time zone choice.
            if (_instanceOfChineseCalendar != null)
            {
                _instanceOfChineseCalendar = null;
            }

            LazyInitializer.EnsureInitialized(ref _instanceOfChineseCalendar, () =>
            {
                return new ChineseCalendarMainOLD(timeZoneOffsetType);
            });
        }


        public LunisolarYear CalculateLuninsolarYear(int gregorianYear)
        {
            double ny = _instanceOfChineseCalendar.ChineseNewYearInSui(gregorianYear);
            ChineseDate jd = _instanceOfChineseCalendar.ChineseFromFixed(ny);
            CSName nameOfYear = ChineseCalendarMainOLD.ChineseNameOfYear(jd);
            int positionOfYear = ChineseCalendarMainOLD.SexygesimalNamePositionIntoCycle(nameOfYear);
            MarriageAuguryFlags marriageAuguryFlags = _instanceOfChineseCalendar.ChineseYearMarriageAugury(jd);

            List<LunisolarMonth> nianLunisolarYearMonths = GetMonthsOfTheNianLunisolarYear(gregorianYear);

            LunisolarYear result = new LunisolarYear(
                gregorianYear,
                jd,
                nameOfYear,
                positionOfYear,
                marriageAuguryFlags,
                nianLunisolarYearMonths);
            return result;
        }


        /// <summary>
        /// Steps from new moon to new moon, starting at the new-year date: 13 passes when the
        /// Chinese year is leap, otherwise 12.
        /// </summary>
        private static List<LunisolarMonth> GetMonthsOfTheNianLunisolarYear(int gregorianYear)
        {
            double ny = _instanceOfChineseCalendar.ChineseNewYearInSui(gregorianYear);
            ChineseDate DS = _instanceOfChineseCalendar.ChineseFromFixed(ny);
            bool isLeapYear = DS.IsNianALeapYear;
            int lunarMonth = 1;
            List<LunisolarMonth> months = new List<LunisolarMonth>();
            double newMoon = ny;
            while (lunarMonth <= (isLeapYear ? 13 : 12))
            {
                try
                {
                    // Later months search from two days after the previous new moon (one day added
                    // at the loop end and one here), then convert the result to standard time.
                    if (lunarMonth > 1)
                    {
                        newMoon = ChineseCalendarMainOLD.NewMoonOnOrAfter(newMoon + 1);
                        newMoon = _instanceOfChineseCalendar.StandardTimeFromUniversalTime(newMoon);
                    }

                    double nextNewMoon = ChineseCalendarMainOLD.NewMoonOnOrAfter(newMoon + 1);
                    // Month length is the gap between the civil midnights of this new moon and the
                    // next one, truncated by the int cast.
                    int daysInMonth = (int)(AADate.CivilMidnight(_instanceOfChineseCalendar.StandardTimeFromUniversalTime(nextNewMoon))
                                          - AADate.CivilMidnight(newMoon));

                    ChineseDate CD = _instanceOfChineseCalendar.ChineseFromFixed(_instanceOfChineseCalendar.UniversalTimeFromStandardTime(newMoon));

                    CSName nameOfMonth = ChineseCalendarMainOLD.ChineseNameOfMonth(CD);
                    int positionOfMonth = ChineseCalendarMainOLD.SexygesimalNamePositionIntoCycle(nameOfMonth);
                    months.Add(new LunisolarMonth(CD.Month, CD, nameOfMonth, positionOfMonth, daysInMonth, newMoon));
                }
                catch (Exception)
                {
                }
                // A month whose calculation throws is skipped, so the list can hold fewer entries
                // than passes; the counter still advances.
                lunarMonth++;
                newMoon = newMoon + 1;
            }

            return months;
        }

        public void Dispose()
        {
            // Nulling the shared static calendar affects every user of Instance until Init runs
            // again.
            _instanceOfChineseCalendar = null;
        }
    }
}
