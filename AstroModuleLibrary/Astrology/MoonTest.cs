/*
 * Exercises the lunar-day routines. It computes the lunar day containing a fixed instant, then the
 * truncated moon age and previous new moon for the current local time, then the new moon before a
 * fixed date. Next it times how long LunarDaysOfYear takes to build the lunar days of one month,
 * walking each day's begin and end. Results stay in locals; only the elapsed-time string is
 * formatted at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static AstroModuleLibrary.AADate;
using static AstroModuleLibrary.Astrology.LunarDays;

namespace AstroModuleLibrary.Astrology
{
    public class MoonTest
    {
        public static void LunarDaysTest()
        {
            DateTime timeFrom = DateTime.Now;

            // case 1

            AADate date = new AADate(2016, 9, 1, 5, 49, 0, true);
            double JD = date.Julian();

            double lon = GlobalLocation.Longitude;
            double lat = GlobalLocation.Latitude;

            // GetLunarDay takes a Julian day and the observer's longitude and latitude read from
            // GlobalLocation. Its begin and end come back as Julian days, which the next two lines
            // turn into dates.
            LunarDays.LunarDay LD = LunarDays.GetLunarDay(JD, lon, lat);
            AADate begin = new AADate(LD.DateOfBegin, true);
            AADate end = new AADate(LD.DateOfEnd, true);

            AADate date2 = new AADate(timeFrom.Year, timeFrom.Month, timeFrom.Day, timeFrom.Hour, timeFrom.Minute, timeFrom.Second, true);
            double JD2 = date2.Julian();
            // Truncate drops the fractional part, so a moon age of 12.7 becomes 12.
            double moonAge = Math.Truncate(LunarDays.MoonAgeForTheGivenDate(date2.Julian()));

            double newMoonPrev = LunarPhases.MoonPhaseBefore(JD2, MoonPhases.LunarPhaseFlags.NEW_MOON);

            AADate newMoonPrevDate = new AADate(newMoonPrev, true);

            AADate date3 = new AADate(2016, 5, 5, true);
            double JD3 = date3.Julian();
            double newMoonJD = LunarPhases.MoonPhaseBefore(JD3, MoonPhases.LunarPhaseFlags.NEW_MOON);

            // Start timing
            Stopwatch stopWatch = new Stopwatch();
            // Only the LunarDaysOfYear call and the walk over its results fall inside the timed
            // span; the calculations above run before the stopwatch starts.
            stopWatch.Start();

            // lunar days

            int yearFrom = 2016;
            int yearTo = 2016;

            int monthFrom = 5;
            int monthTo = 5;

            List<LunarDays.LunarMonthInfo> LDList = LunarDaysOfYear(yearFrom, yearTo, monthFrom, monthTo, lon, lat);
            for (int i = 0; i < LDList.Count; i++)
            {
                bool b1 = LDList[i].twoNewMoonPerMonth;
                bool b2 = LDList[i].twoFullMoonPerMonth;

                for (int j = 0; j < LDList[i].LunarDaysInfo.Count; j++)
                {


                    AADate d = new AADate(LDList[i].LunarDaysInfo[j].DateOfBegin, true);
                    AADate d1 = new AADate(LDList[i].LunarDaysInfo[j].DateOfEnd, true);


                }
            }

            // Stop timing
            stopWatch.Stop();

            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;
            // Milliseconds/10 gives hundredths of a second, so 437 ms prints as 43 in the
            // hh:mm:ss.ff string.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds/10);
        }
    }
}
