/*
 * Produces one Chinese new-year summary per Gregorian year in a range. It combines results from
 * the calendar engine with year names loaded from the data layer and thumbnail ids from constants.
 * Each entry carries the formatted start date and weekday, the year's cycle position, its stem and
 * branch values, and its marriage augury.
 */
using Android.Content;
using System.Collections.Generic;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using TheChronicle.DataAccessNative;
using TheChronicle.Helpers;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    class ChineseCalendarListAdapter
    {
        public static List<ChineseNewYearInSui> GetListOfChineseNewYearsInSui(
            Context context,
            int currentYear,
            int rangeYears,
            ChineseCalendarMainOLD.GeoLocationFlags timeZoneOffsetType
        )
        {
            var resources = context.Resources;
            List<ChineseNewYearInSui> listOfChineseNewYearsInSui = new();

            List<string> chineseYearNamesTables = DataAccess.Instance.GetChineseYearsNames();

            // A range of 1 is treated as 0, so the inclusive loop yields a single year;
            // currentYear 2024 with rangeYears 3 yields 2024 through 2027.
            rangeYears = rangeYears == 1 ? 0 : rangeYears;

            for (int gregorianYear = currentYear; gregorianYear <= currentYear + rangeYears; gregorianYear++)
            {
                // A fresh calendar is built for every year with the given time zone choice.
                ChineseCalendarMainOLD _instanceOfChineseCalendar = new ChineseCalendarMainOLD(timeZoneOffsetType);

                double ny = _instanceOfChineseCalendar.ChineseNewYearInSui(gregorianYear);
                AADate AADateNY = new AADate(ny, AADate.AfterPapalReform(ny));
                double jdNewYear = AADateNY.Julian();
                ChineseDate jd = _instanceOfChineseCalendar.ChineseFromFixed(_instanceOfChineseCalendar.UniversalTimeFromStandardTime(jdNewYear));
                CSName nameOfYear = ChineseCalendarMainOLD.ChineseNameOfYear(jd);

                MarriageAuguryFlags marriageAuguryFlags = _instanceOfChineseCalendar.ChineseYearMarriageAugury(jd);

                string dateConvert = MyDateTime.JD_To_StringDayAndMonth(jdNewYear, true);
                string dayOfWeek = MyDateTime.JD_To_StringDayOfWeek(jdNewYear, true);

                // The cycle position is used as a 1-based index into both the thumbnail array and
                // the loaded name table, so both must hold an entry for every position the
                // calendar can return.
                int ZodiacAnimalIndex = ChineseCalendarMainOLD.SexygesimalNamePositionIntoCycle(nameOfYear);

                listOfChineseNewYearsInSui.Add(new ChineseNewYearInSui(
                    gregorianYear,
                    jd.ElapsedYears,
                    dateConvert,
                    dayOfWeek,
                    Constants.ChineseZodiacAnimalsThumbIds[ZodiacAnimalIndex - 1],
                    chineseYearNamesTables[ZodiacAnimalIndex - 1],
                    jd.IsNianALeapYear,
                    jd.Cycle,
                    ZodiacAnimalIndex,
                    (CelestialStemFlags)((byte)nameOfYear.Stem),
                    (TerrestrialBranchesFlags)((byte)nameOfYear.Branch),
                    marriageAuguryFlags)
                );
            }
            return listOfChineseNewYearsInSui;
        }


  
    }
}
