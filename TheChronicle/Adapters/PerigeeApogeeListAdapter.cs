/*
 * Builds the year-grouped list behind a lunar perigee/apogee view. It fetches the events of the
 * requested type between 1 January of currentYear and 1 January of currentYear + rangeYears. It
 * converts each event time from dynamical time to universal and local standard time, and it adds a
 * header item whenever the local year changes, followed by one content item per event. While
 * walking the events it records, per year, the list positions of the nearest and farthest perigee
 * and apogee. SetMaxMinPerigeeApogeeOfTheYear flags those items each time a year closes and once
 * more after the loop.
 */
using Android.Content;
using System;
using System.Collections.Generic;
using AstroModuleLibrary;
using static AstroModuleLibrary.MoonPerigeeSyzygy;
using static TheChronicle.Models.PerigeeSyzygyInfoView;
using TheChronicle.Helpers;
using Android.Text.Method;
using AstroModuleLibrary.Astrology;
using System.Globalization;
using static AstroModuleLibrary.MoonGraphicalMethods;
using static Android.Media.Midi.MidiDeviceServer;
using static Android.Telephony.CarrierConfigManager;
using static AstroModuleLibrary.MoonPerigeeApogee;
using static TheChronicle.Models.ApogeSyzygyInfoView;

namespace TheChronicle.Adapters
{
    /// <summary>
    /// Holds only static list-building code and derives from no Android adapter type.
    /// </summary>
    class PerigeeApogeeListAdapter
    {
        public static List<TheChronicle.Models.PerigeeApogeeInfoView.IMenuItemsType> GetLunarPerigeeApogee(Context context, int currentYear, int rangeYears, AstroModuleLibrary.MoonPerigeeApogee.EventType eventType)
        {
            List<TheChronicle.Models.PerigeeApogeeInfoView.IMenuItemsType> perigeeApogeeDetails = new List<TheChronicle.Models.PerigeeApogeeInfoView.IMenuItemsType>();

            double jdeStart = 0, jdeEnd = 0;
            // Both bounds are filled by reference as Julian ephemeris days in dynamical time; with
            // rangeYears 2 the span covers two whole calendar years starting at currentYear.
            ExtMethods.GetStartAndEndDateInTDT(currentYear, 1, 1, currentYear + rangeYears, 1, 1, ref jdeStart, ref jdeEnd);

            List<MoonPerigeeApogeeDetails> perigeesApogesData = MoonPerigeeApogee.GetAllPerigeeApogeeInTheRangeOfDates(jdeStart, jdeEnd, eventType);

            // beginYear starts null, so the first event always opens a header, even when its year
            // is 0.
            int? beginYear;
            beginYear = null;
            int year;
            string itemDate, itemUT, itemTD;
            // Eight accumulators cover the current year: the nearest and farthest distance for
            // perigees and for apogees, plus the list index of the item holding each one. An index
            // of 0 means nothing has been recorded yet, which works because index 0 always holds
            // the first header.
            double tmpMaxDistanceAtPerigee = 0, tmpMinDistanceAtPerigee = 0;
            int tmpItemMaxDistaceListPositionAtPerigee = 0, tmpItemMinDistaceListPositionAtPerigee = 0;
            double tmpMaxDistanceAtApogee = 0, tmpMinDistanceAtApogee = 0;
            int tmpItemMaxDistaceListPositionAtApogee = 0, tmpItemMinDistaceListPositionAtApogee = 0;
            for (int i = 0; i < perigeesApogesData.Count; i++)
            {
                // AfterPapalReform tells AADate which calendar rules to use for that instant.
                AADate fullDate = new AADate(perigeesApogesData[i].TimeOfTruePerigeeApogeeJDE, AADate.AfterPapalReform(perigeesApogesData[i].TimeOfTruePerigeeApogeeJDE));
                // The event time is converted from dynamical time to UTC, then to local standard
                // time using the zone and daylight offsets GeoLocation gives for that instant.
                // fullDate is then reset to the local time, so grouping uses the local calendar
                // year.
                double tmpUTime = DynamicalTime.TT2UTC(fullDate.Julian());
                GeoLocation tmpGeoCoordinates = new GeoLocation(tmpUTime);
                double tmpTimeZoneOffset = tmpGeoCoordinates.TimeZoneOffset + tmpGeoCoordinates.DaylightSavingTime;
                double standardTime = AADate.StandardFromUniversal(tmpUTime, tmpTimeZoneOffset);
                fullDate.Set(standardTime, AADate.AfterPapalReform(standardTime));
                year = (int)fullDate.Year();

                // A change of local year first appends a header, then closes the previous year by
                // flagging its extremes and resetting the accumulators; on the first event nothing
                // is flagged because nothing has been recorded.
                if (year != beginYear)
                {
                    string dateText = null;
                    // Years from 1 to 50 get the PerigeeSyzygyListYearBC suffix and later positive
                    // years stand alone. A year of 0 or below is shown as its absolute value plus
                    // one with the PerigeeSyzygyListYearAD suffix, so 0 shows as 1 and -1 shows as
                    // 2.
                    if (year > 0)
                    {
                        if (year <= 50)
                        {
                            string bc = context.GetString(TheChronicle.Resource.String.PerigeeSyzygyListYearBC);
                            dateText = (year).ToString() + " " + bc;
                        }
                        else
                        {
                            dateText = (year).ToString();
                        }
                    }
                    else
                    {
                        string ad = context.GetString(TheChronicle.Resource.String.PerigeeSyzygyListYearAD);
                        dateText = (Math.Abs(year) + 1).ToString() + " " + ad;
                    }

                    perigeeApogeeDetails.Add(new TheChronicle.Models.PerigeeApogeeInfoView.MenuHeaderItem(dateText));
                    beginYear = year;
                    SetMaxMinPerigeeApogeeOfTheYear(
                                ref perigeeApogeeDetails,
                                ref tmpMaxDistanceAtPerigee, ref tmpMinDistanceAtPerigee, ref tmpMaxDistanceAtApogee, ref tmpMinDistanceAtApogee,
                                ref tmpItemMaxDistaceListPositionAtPerigee, ref tmpItemMinDistaceListPositionAtPerigee, ref tmpItemMaxDistaceListPositionAtApogee, ref tmpItemMinDistaceListPositionAtApogee);
                }

                itemDate = MyDateTime.JD_To_StringDayAndMonth(standardTime, false);
                itemUT = MyDateTime.JD_To_24HoursStringTime(tmpUTime, false) + " UT";

                // Before 1900 the local-time string is left null, so the item carries only the UT
                // time.
                if (year >= 1900)
                {
                    itemTD = MyDateTime.JD_To_24HoursStringTime(standardTime, false);
                }
                else
                {
                    itemTD = null;
                }

                // Distances are rounded to whole units before they are compared, so two events
                // that round to the same value tie, and the strict comparisons below keep the
                // earlier one.
                double tmpDistanceEarthMoon = Math.Round(perigeesApogesData[i].GeocentricDistanceEarthMoon);
                if (perigeesApogesData[i].IsPerigee == true)
                {
                    // Count is read before the Add below, so it is the index the new content item
                    // will take. Example: with the header at 0, a perigee at 363000 sets both
                    // perigee trackers to index 1; a second perigee at 357000 then moves only the
                    // minimum to index 2.
                    if (tmpDistanceEarthMoon > tmpMaxDistanceAtPerigee || tmpItemMaxDistaceListPositionAtPerigee == 0)
                    {
                        tmpMaxDistanceAtPerigee = tmpDistanceEarthMoon;
                        tmpItemMaxDistaceListPositionAtPerigee = perigeeApogeeDetails.Count;
                    }

                    if (tmpDistanceEarthMoon < tmpMinDistanceAtPerigee || tmpItemMinDistaceListPositionAtPerigee == 0)
                    {
                        tmpMinDistanceAtPerigee = tmpDistanceEarthMoon;
                        tmpItemMinDistaceListPositionAtPerigee = perigeeApogeeDetails.Count;
                    }
                }
                else
                {
                    // Apogees use their own pair of trackers, so the year's nearest and farthest
                    // apogee are flagged separately from the perigees.
                    if (tmpDistanceEarthMoon > tmpMaxDistanceAtApogee || tmpItemMaxDistaceListPositionAtApogee == 0)
                    {
                        tmpMaxDistanceAtApogee = tmpDistanceEarthMoon;
                        tmpItemMaxDistaceListPositionAtApogee = perigeeApogeeDetails.Count;
                    }

                    if (tmpDistanceEarthMoon < tmpMinDistanceAtApogee || tmpItemMinDistaceListPositionAtApogee == 0)
                    {
                        tmpMinDistanceAtApogee = tmpDistanceEarthMoon;
                        tmpItemMinDistaceListPositionAtApogee = perigeeApogeeDetails.Count;
                    }
                }

                // Parallax is multiplied by 3600 and shown with a double-prime mark. Semidiameter
                // is divided by 60 and doubled to give a diameter shown with a single-prime mark.
                // Both are kept to one decimal.
                double tmpMoonHorizontalParallax = Math.Round(perigeesApogesData[i].EquatorialHorizontalParallax * 3600, 1);
                double tmpMoonSemidiameter = Math.Round(perigeesApogesData[i].GeocentricMoonSemidiameter / 60 * 2, 1);
                // The custom format with InvariantCulture groups thousands with a literal space,
                // so 356500 becomes "356 500 " before the distance unit string is appended.
                string strGeocentricDistanceEarthMoon = String.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(tmpDistanceEarthMoon)) + context.GetString(TheChronicle.Resource.String.PerigeeSyzygyListDistanceMoonEarth);
                string strEquatorialHorizontalParallax = tmpMoonHorizontalParallax.ToString() + "\"";
                string strGeocentricMoonSemidiameter = tmpMoonSemidiameter.ToString() + "'";

                perigeeApogeeDetails.Add(new TheChronicle.Models.PerigeeApogeeInfoView.MenuContentItem(
                                                        perigeesApogesData[i].IsPerigee,
                                                        itemDate, itemUT, itemTD, strGeocentricDistanceEarthMoon, strEquatorialHorizontalParallax, false, false, strGeocentricMoonSemidiameter,
                                                        perigeesApogesData[i].IsExtremePerigeeApogee));
            }

            // Closes the last year, whose extremes the loop never flags because no later header
            // follows it.
            SetMaxMinPerigeeApogeeOfTheYear(
                                ref perigeeApogeeDetails,
                                ref tmpMaxDistanceAtPerigee, ref tmpMinDistanceAtPerigee, ref tmpMaxDistanceAtApogee, ref tmpMinDistanceAtApogee,
                                ref tmpItemMaxDistaceListPositionAtPerigee, ref tmpItemMinDistaceListPositionAtPerigee, ref tmpItemMaxDistaceListPositionAtApogee, ref tmpItemMinDistaceListPositionAtApogee);


            return perigeeApogeeDetails;
        }


        /// <summary>
        /// Marks the recorded items as the farthest and closest of the year. It then zeroes all
        /// eight accumulators through their ref parameters, so the caller starts the next year from
        /// scratch.
        /// </summary>
        private static void SetMaxMinPerigeeApogeeOfTheYear(ref List<TheChronicle.Models.PerigeeApogeeInfoView.IMenuItemsType> perigeeApogeeDetails,
                                    ref double tmpMaxDistanceAtPerigee, ref double tmpMinDistanceAtPerigee, ref double tmpMaxDistanceAtApogee, ref double tmpMinDistanceAtApogee,
                                    ref int tmpItemMaxDistaceListPositionAtPerigee, ref int tmpItemMinDistaceListPositionAtPerigee, ref int tmpItemMaxDistaceListPositionAtApogee, ref int tmpItemMinDistaceListPositionAtApogee)
        {

            // A zero distance means no event of that kind was recorded this year, so no item is
            // flagged. Perigee and apogee extremes set the same two flags, and each item's own
            // IsPerigee value tells them apart.
            if (tmpMaxDistanceAtPerigee != 0)
            {
                (perigeeApogeeDetails[tmpItemMaxDistaceListPositionAtPerigee] as TheChronicle.Models.PerigeeApogeeInfoView.MenuContentItem).IsFurtherPerigeeApogeeOfTheYear = true;
            }

            if (tmpMinDistanceAtPerigee != 0)
            {
                (perigeeApogeeDetails[tmpItemMinDistaceListPositionAtPerigee] as TheChronicle.Models.PerigeeApogeeInfoView.MenuContentItem).IsClosestPerigeeApogeeOfTheYear = true;
            }

            if (tmpMaxDistanceAtApogee != 0)
            {
                (perigeeApogeeDetails[tmpItemMaxDistaceListPositionAtApogee] as TheChronicle.Models.PerigeeApogeeInfoView.MenuContentItem).IsFurtherPerigeeApogeeOfTheYear = true;
            }

            if (tmpMinDistanceAtApogee != 0)
            {
                (perigeeApogeeDetails[tmpItemMinDistaceListPositionAtApogee] as TheChronicle.Models.PerigeeApogeeInfoView.MenuContentItem).IsClosestPerigeeApogeeOfTheYear = true;
            }

            tmpMaxDistanceAtPerigee = 0;
            tmpMinDistanceAtPerigee = 0;
            tmpItemMaxDistaceListPositionAtPerigee = 0;
            tmpItemMinDistaceListPositionAtPerigee = 0;
            tmpMaxDistanceAtApogee = 0;
            tmpMinDistanceAtApogee = 0;
            tmpItemMaxDistaceListPositionAtApogee = 0;
            tmpItemMinDistaceListPositionAtApogee = 0;
        }
    }
}
