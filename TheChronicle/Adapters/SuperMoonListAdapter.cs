/*
 * Builds the flat header-and-entry list that SuperMoonAdapter displays. It asks the astronomy
 * library for supermoons from 1 January of the start year to 1 January rangeYears later. Each
 * event's times are converted from dynamical time to universal time and then to local standard
 * time, and a year header is added whenever the local year changes. While walking the events, it
 * tracks the entry with the smallest rounded Earth–Moon distance in each year and marks it as that
 * year's closest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Android.Content;
using Android.Content.Res;
using Android.Widget;

using TheChronicle.Models;
using TheChronicle.Helpers;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using static AstroModuleLibrary.MoonPerigeeSyzygy;
using AndroidX.Core.Content.Resources;

using static AstroModuleLibrary.Astrology.SuperMoonsRNolle;
using static TheChronicle.Models.SuperMoonsInfoView;
using static AstroModuleLibrary.AADate;

namespace TheChronicle.Adapters
{
    class SuperMoonListAdapter
    {
        public static List<IMenuItemsType> GetSupermoonsByRichardNolle(Context context, int currentYear, int rangeYears, SuperMoonsFlags superMoonType, LuntionFlags lunation)
        {
            /* content container */
            List<IMenuItemsType> supermoons = new List<IMenuItemsType>();

            // AfterPapalReform supplies the calendar flag for each date, so dates on either side
            // of the reform are read in the matching calendar.
            AADate aaStart = new AADate(currentYear, 1, 1, 0, 0, 0, AfterPapalReform(currentYear, 1,1));
            AADate aaEnd = new AADate(currentYear + rangeYears, 1, 1, 0, 0, 0, AfterPapalReform(currentYear + rangeYears, 1,1));

            double startJD = aaStart.Julian();
            double endJD = aaEnd.Julian();

            List<SuperMoonDetails> superMoons = GetAllSuperMoonsInTheRangeOfDates(startJD, endJD, superMoonType, lunation);
            Resources res = context.Resources;
            // Starts as null, so the comparison with the first event's year is always unequal and
            // a header is always added first.
            int? lastYear = null;
            int newYear = 0;
            double closestDistanceOfTheYear = 0;
            // 0 means no entry recorded yet this year. This is safe as a marker because index 0
            // always holds the first header, never an entry.
            int indexOfTheYear = 0;
            for (int i = 0; i < superMoons.Count; i++)
            {
                // The phase instant goes from TT to UT and is then shifted by the time-zone plus
                // daylight-saving offset for that instant. jdLocalTime is reset to the result, so
                // the year used for grouping is the local one.
                AADate jdLocalTime = new AADate(superMoons[i].TruePhaseJDE, AfterPapalReform(superMoons[i].TruePhaseJDE));
                double trueJDE = DynamicalTime.TT2UTC(jdLocalTime.Julian()); /* JDE(TT) to JDE(UT) */
                GeoLocation geoLocation = new GeoLocation(trueJDE);
                double univerzalTimePlusOffset = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                double standardTime = AADate.StandardFromUniversal(trueJDE, univerzalTimePlusOffset);
                jdLocalTime.Set(standardTime, AfterPapalReform(standardTime));
                newYear = (int)jdLocalTime.Year();
                if (newYear != lastYear)
                {
                    string strBC = null;
                    // Astronomical year numbers become labels. For example, 30 becomes "30" plus
                    // the AD term, 1990 stays "1990", 0 becomes "1" plus the BC term, and -1
                    // becomes "2" plus the BC term.
                    if (newYear > 0)
                    {
                        if (newYear <= 50)
                        {
                            string strAD = context.GetString(Resource.String.my_supermoon_term_ad);
                            strBC = newYear.ToString() + " " + strAD;
                        }
                        else
                        {
                            strBC = newYear.ToString();
                        }
                    }
                    else
                    {
                        string strBC2 = context.GetString(Resource.String.my_supermoon_term_bc);
                        strBC = (Math.Abs(newYear) + 1).ToString() + " " + strBC2;
                    }
                    supermoons.Add(new MenuHeaderItem(strBC));
                    lastYear = newYear;
                    // Marks the previous year's closest entry before resetting. The new header was
                    // appended at the end, so the stored index still points at that entry.
                    if (closestDistanceOfTheYear != 0)
                    {
                        ((MenuContentItem)(supermoons[indexOfTheYear])).IsClosestPerigeeSyzygyOfTheYear = true;
                    }
                    closestDistanceOfTheYear = 0;
                    indexOfTheYear = 0;
                }
                string jdDateOfPerigeeSyzygy = MyDateTime.JD_To_StringDayAndMonth(standardTime);
                string jdUTCTimeOfPerigeeSyzygy = MyDateTime.JD_To_24HoursStringTime(trueJDE) + " UT";
                string jdStandardTimeOfPerigeeSyzygy;

                // Before 1900 the standard time stays null, which tells SuperMoonAdapter to show
                // only the universal time.
                if (newYear >= 1900)
                {
                    jdStandardTimeOfPerigeeSyzygy = MyDateTime.JD_To_24HoursStringTime(standardTime);
                }
                else
                {
                    jdStandardTimeOfPerigeeSyzygy = null;
                }
                // The same TT-to-local conversion is repeated for the perigee instant itself.
                AADate jdPerigeeLocalTime = new AADate(superMoons[i].PerigeeJDE, AfterPapalReform(superMoons[i].PerigeeJDE));
                double tru = DynamicalTime.TT2UTC(jdPerigeeLocalTime.Julian()); /* JDE(TT) to JDE(UT) */
                GeoLocation geoPerigeeLocation = new GeoLocation(tru);
                double traditionalPerigeeTime = geoPerigeeLocation.TimeZoneOffset + geoPerigeeLocation.DaylightSavingTime;
                double standardPerigeeTime = StandardFromUniversal(tru, traditionalPerigeeTime);

                string jdDateOfPerigeeSyzygy2 = MyDateTime.JD_To_StringDayAndMonth(standardPerigeeTime);
                string jdUTCTimeOfPerigeeSyzygy2 = MyDateTime.JD_To_24HoursStringTime(tru) + " UT";
                string jdStandardTimeOfPerigeeSyzygy2;

                if (newYear >= 1900)
                {
                    jdStandardTimeOfPerigeeSyzygy2 = MyDateTime.JD_To_24HoursStringTime(standardPerigeeTime);
                }
                else
                {
                    jdStandardTimeOfPerigeeSyzygy2 = null;
                }
                double distanceEarthMoon = Math.Round(superMoons[i].DistanceEarthMoon);
                double distanceEarthMoonAtPerigee = Math.Round(superMoons[i].DistanceEarthMoonAtPerigee);
                // Doubles the semidiameter and divides by 60, rounded to two places and labelled
                // arc-min. For example, 1000 gives 33.33.
                double sMMagnitude = Math.Round(superMoons[i].GeocentricMoonSemidiameter * 2/60, 2);
                double relativeDistance = Math.Round(superMoons[i].RelativeDistance, 3);

                // Distances are compared after rounding, and strict < keeps the earlier of two
                // equal ones. The index is taken before the Add below, so it is the slot the new
                // entry receives. For example, with the header at 0, the year's first entry lands
                // at 1.
                if (distanceEarthMoon < closestDistanceOfTheYear || indexOfTheYear == 0)
                {
                    closestDistanceOfTheYear = distanceEarthMoon;
                    indexOfTheYear = supermoons.Count;
                }
                string superMoonMagnitude = sMMagnitude.ToString() + " arc-min";
                // The custom pattern groups digits with a literal space, so 356500 becomes "356
                // 500 " before the unit text.
                string geocentricDistanceEarthMoon = String.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(distanceEarthMoon)) + context.GetString(Resource.String.my_supermoon_units_geocentric_distance);
                string distanceAtPerigeeEarthMoon = String.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(distanceEarthMoonAtPerigee)) + context.GetString(Resource.String.my_supermoon_units_geocentric_distance);
                // The closest-of-year argument is false here and is set later by index.
                supermoons.Add(new MenuContentItem(superMoons[i].IsPerigeeInNewMoon, jdDateOfPerigeeSyzygy, jdDateOfPerigeeSyzygy2, jdUTCTimeOfPerigeeSyzygy, jdUTCTimeOfPerigeeSyzygy2, jdStandardTimeOfPerigeeSyzygy, jdStandardTimeOfPerigeeSyzygy2, geocentricDistanceEarthMoon, distanceAtPerigeeEarthMoon, superMoonMagnitude, relativeDistance.ToString(), false, superMoons[i].IsExtremeSuperMoon));
            }
            // Marks the last year, which has no following header to trigger the marking. With no
            // supermoons, the distance stays 0 and an empty list is returned.
            if (closestDistanceOfTheYear != 0)
            {
                ((MenuContentItem)(supermoons[indexOfTheYear])).IsClosestPerigeeSyzygyOfTheYear = true;
            }
            return supermoons;
        }
    }
}
