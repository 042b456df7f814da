/*
 * Builds, for each year in a range, the dates of Passover and of Easter by Julian, Catholic and
 * Orthodox reckoning, formatted as day-and-month strings. It adds flags for coincidences between
 * these dates and for Easter falling on set days. Each computation has its own lower year limit,
 * so early years carry null strings and false flags for the parts not computed.
 */
using Android.Content;
using System.Collections.Generic;
using AstroModuleLibrary;
using TheChronicle.Helpers;
using TheChronicle.Models;
using static AstroModuleLibrary.Easter;

namespace TheChronicle.Adapters
{
    class EasterListAdapter
    {
        public static List<EasterInfoView> GetListEasterDates(
            Context context,
            int currentYear,
            int rangeYears
        )
        {
            var resources = context.Resources;
            List<EasterInfoView> listOfEasterInfo = new();

            AADate aADate = new AADate();
            CalendarDate calendarDate = null;

            // A range of 1 becomes 0; the loop runs from currentYear to currentYear + rangeYears
            // inclusive.
            rangeYears = rangeYears == 1 ? 0 : rangeYears;

            for (int i = currentYear; i <= currentYear + rangeYears; i++)
            {
                // Years after 1582 are treated as Gregorian; the flag goes to every date
                // conversion and gates the Gregorian block.
                bool ok = i > 1582 ? true : false;

                string jewishPasch = null;
                string julianPasch = null;
                string catholicPasch = null;
                string orthodoxPasch = null;
                bool isCatholicEqualToJewish = false;
                bool isCatholicEqualToOrthodox = false;
                bool isOrthodoxKyriopascha = false;
                bool isCatholicKyriopascha = false;
                bool isJulianKyriopascha = false;

                // Passover is computed only from year -442 on. calendarDate keeps this result for
                // the Catholic comparison below, and since that block needs a year after 1582, it
                // always sees the value set in the same pass.
                if (i >= -442)
                {
                    calendarDate = JewishCalendar.DateOfPesach(i, ok);
                    aADate = new AADate(i, calendarDate.Month, calendarDate.Day, ok);
                    jewishPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);
                }

                // Easter by the Julian reckoning is only computed after 325; earlier years leave it null.
                if (i > 325)
                {
                    EasterDetails JulianEasterDetails = global::AstroModuleLibrary.Easter.Calculate(i, false);
                    // The Easter month and day are turned into a Julian day with the same calendar
                    // flag ok as the other dates of this year.
                    aADate = new AADate(i, JulianEasterDetails.Month, JulianEasterDetails.Day, ok);

                    julianPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);
                    // Marks Julian Easter falling on 25 March in years from 560 on.
                    if (JulianEasterDetails.Day == 25 && JulianEasterDetails.Month == 3 && i >= 560)
                    {
                        isJulianKyriopascha = true;
                    }
                }

                // Catholic and Orthodox dates, and all comparisons with them, exist only for years
                // after 1582; for 1500 the row keeps Passover and Julian Easter, but both other
                // strings stay null and their flags false.
                if (ok)
                {
                    EasterDetails CatholicEasterDetails = global::AstroModuleLibrary.Easter.Calculate(i, true);
                    aADate = new AADate(i, CatholicEasterDetails.Month, CatholicEasterDetails.Day, ok);
                    catholicPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);

                    // Passover on the day of Catholic Easter.
                    if (calendarDate.Day == CatholicEasterDetails.Day
                        && calendarDate.Month == CatholicEasterDetails.Month)
                    {
                        isCatholicEqualToJewish = true;
                    }

                    // Catholic Easter on 25 March sets its own flag, with no year limit beyond the
                    // one on this block.
                    if (CatholicEasterDetails.Day == 25 && CatholicEasterDetails.Month == 3)
                    {
                        isCatholicKyriopascha = true;
                    }

                    // This Julian day, Orthodox Easter on the civil calendar, is both shown and
                    // compared with Catholic Easter below.
                    double JD = global::AstroModuleLibrary.Easter.DateOfOrthodoxEasterForNewCalendar(i);
                    orthodoxPasch = MyDateTime.JD_To_StringDayAndMonth(JD, true);
                    // Converting the Julian day back gives the day and month used to compare with
                    // Catholic Easter and to test for 7 April.
                    aADate = new AADate(JD, ok);

                    if (CatholicEasterDetails.Day == aADate.Day() && CatholicEasterDetails.Month == aADate.Month())
                    {
                        isCatholicEqualToOrthodox = true;
                    }

                    if (aADate.Day() == 7 && aADate.Month() == 4)
                    {
                        isOrthodoxKyriopascha = true;
                    }
                }

                // The two equality flags come first, then the set-day flags in Julian, Catholic,
                // Orthodox order.
                listOfEasterInfo.Add(new EasterInfoView(i, jewishPasch, julianPasch, catholicPasch, orthodoxPasch,
                   isCatholicEqualToJewish, isCatholicEqualToOrthodox, isJulianKyriopascha, isCatholicKyriopascha, isOrthodoxKyriopascha)
                );
            }

            return listOfEasterInfo;
        }
    }
}
