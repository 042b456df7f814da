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
        /// <summary>
        /// Builds, per year, the Passover date and the Catholic and Orthodox Easter dates, with
        /// flags for coinciding or special dates.
        /// </summary>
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

            // As in the Chinese list, a range of 1 means only the current year.
            rangeYears = rangeYears == 1 ? 0 : rangeYears;

            for (int i = currentYear; i <= currentYear + rangeYears; i++)
            {
                // Years after 1582 are treated as Gregorian; the flag goes to every date
                // conversion and gates the Orthodox block.
                bool ok = i > 1582 ? true : false;

                string jewishPasch = null;
                string catholicPasch = null;
                string orthodoxPasch = null;
                string takenFromJewishCalendar = null;
                bool isCatholicEqualToJewish = false;
                bool isCatholicEqualToOrthodox = false;
                bool isRiddle = false;
                bool isRiddleOrthodox = false;
                bool isRiddleCatholicLastYear = false;

                // Passover is only computed from year -442 on; earlier years leave it null.
                if (i >= -442)
                {
                    calendarDate = JewishCalendar.DateOfPesach(i, ok);
                    aADate = new AADate(i, calendarDate.Month, calendarDate.Day, ok);
                    jewishPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);
                }

                // Catholic Easter is only computed after 325; earlier years leave it null.
                if (i > 325)
                {
                    EasterDetails CatholicEasterDetails = global::AstroModuleLibrary.Easter.Calculate(i, false);
                    aADate = new AADate(i, CatholicEasterDetails.Month, CatholicEasterDetails.Day, ok);

                    catholicPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);
                    // Marks Catholic Easter falling on 25 March in years from 560 on.
                    if (CatholicEasterDetails.Day == 25 && CatholicEasterDetails.Month == 3 && i >= 560)
                    {
                        isRiddleCatholicLastYear = true;
                    }
                }

                // Only runs after 1582, which also makes calendarDate set above, since the
                // Passover block always runs first.
                if (ok)
                {
                    EasterDetails OrthodoxEasterDetails = global::AstroModuleLibrary.Easter.Calculate(i, true);
                    aADate = new AADate(i, OrthodoxEasterDetails.Month, OrthodoxEasterDetails.Day, ok);
                    orthodoxPasch = MyDateTime.JD_To_StringDayAndMonth(aADate.Julian(), true);

                    // Despite the flag name, this compares Passover with Orthodox Easter.
                    if (calendarDate.Day == OrthodoxEasterDetails.Day
                        && calendarDate.Month == OrthodoxEasterDetails.Month)
                    {
                        isCatholicEqualToJewish = true;
                    }

                    if (OrthodoxEasterDetails.Day == 25 && OrthodoxEasterDetails.Month == 3)
                    {
                        isRiddleOrthodox = true;
                    }

                    // This Julian day is both shown as the "taken from Jewish calendar" date and
                    // compared with Orthodox Easter below.
                    double JD = global::AstroModuleLibrary.Easter.DateOfOrthodoxEasterForNewCalendar(i);
                    takenFromJewishCalendar = MyDateTime.JD_To_StringDayAndMonth(JD, true);
                    aADate = new AADate(JD, ok);

                    if (OrthodoxEasterDetails.Day == aADate.Day() && OrthodoxEasterDetails.Month == aADate.Month())
                    {
                        isCatholicEqualToOrthodox = true;
                    }

                    // Marks that date falling on 7 April.
                    if (aADate.Day() == 7 && aADate.Month() == 4)
                    {
                        isRiddle = true;
                    }
                }

                listOfEasterInfo.Add(new EasterInfoView(i, jewishPasch, catholicPasch, orthodoxPasch, takenFromJewishCalendar,
                   isCatholicEqualToJewish, isCatholicEqualToOrthodox, isRiddleCatholicLastYear, isRiddleOrthodox, isRiddle)
                );
            }

            return listOfEasterInfo;
        }
    }
}
