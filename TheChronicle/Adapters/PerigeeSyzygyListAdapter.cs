/*
 * Builds the year-grouped list behind a perigee-syzygy view. It fetches every event matching the
 * given superMoonType and lunation flags between 1 January of currentYear and 1 January of
 * currentYear + rangeYears. For each event it formats both the phase instant and the nearby
 * perigee instant in universal and local standard time. A header item is added whenever the
 * phase's local year changes, followed by one content item per event. The item with the smallest
 * phase distance in each year is flagged as that year's closest, once at each year change and once
 * after the loop.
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

namespace TheChronicle.Adapters
{
    class PerigeeSyzygyListAdapter
    {
        public static List<IMenuItemsType> GetSupermoonsByFredEspenak(Context context, int currentYear, int rangeYears, PerigeeSyzygyFlags superMoonType, LuntionFlags lunation)
        {
     
            List<IMenuItemsType> perigeeSyzygyDetails = new List<TheChronicle.Models.PerigeeSyzygyInfoView.IMenuItemsType>();
            
            double jdeStart = 0, jdeEnd = 0;
            ExtMethods.GetStartAndEndDateInTDT(currentYear, 1,1, currentYear+rangeYears, 1,1, ref jdeStart, ref jdeEnd);

            List<MoonPerigeeSyzygyDetails> perigeesSyzgysData = MoonPerigeeSyzygy.GetAllPerigeeSyzygysInTheRangeOfDates(jdeStart, jdeEnd, superMoonType, lunation);

            var res = context.Resources;

            // beginYear starts null, so the first event always opens a header.
            int? beginYear;
            beginYear = null;
            int year;
            string itemDate, itemUT, itemTD, perigeeDate, perigeeUT, perigeeTD;
            string strGeocentricDistanceEarthMoon, strGeocentricDistanceEarthMoonAtPerigee,  newMoonTDTD;
            // Tracks the smallest rounded phase distance of the current year and the list index of
            // its item; index 0 means unset, since position 0 always holds the first header.
            double tmpMinDistance = 0;
            int tmpItemDistaceListPosition = 0;
            for (int i = 0; i < perigeesSyzgysData.Count; i++)
            {
                AADate fullDate = new AADate(perigeesSyzgysData[i].TruePhaseJDE, AADate.AfterPapalReform(perigeesSyzgysData[i].TruePhaseJDE));
                // The phase time is converted from dynamical time to UTC, then to local standard
                // time with the zone and daylight offsets GeoLocation gives for that instant, and
                // the local date sets the grouping year.
                double tmpUTime = DynamicalTime.TT2UTC(fullDate.Julian());
                GeoLocation tmpGeoCoordinates = new GeoLocation(tmpUTime);
                double tmpTimeZoneOffset = tmpGeoCoordinates.TimeZoneOffset + tmpGeoCoordinates.DaylightSavingTime;
                double standardTime = AADate.StandardFromUniversal(tmpUTime, tmpTimeZoneOffset);
                fullDate.Set(standardTime, AADate.AfterPapalReform(standardTime));
                year = (int)fullDate.Year();

                // On a new year the header is appended first and the previous year's nearest item
                // is flagged afterwards; its stored index still points at that earlier item, so
                // the new header does not shift it.
                if (year != beginYear)
                {
                    string dateText = null;
                    if (year > 0)
                    {
                        if (year <= 50)
                        {
                            string bc = context.GetString(Resource.String.PerigeeSyzygyListYearBC);
                            dateText = (year).ToString() + " " + bc;
                        }
                        else
                        {
                            dateText = (year).ToString(); 
                        }
                    } else
                    {
                        string ad = context.GetString(Resource.String.PerigeeSyzygyListYearAD);
                        dateText = (Math.Abs(year)+ 1).ToString() + " " + ad;
                    }
                    perigeeSyzygyDetails.Add(new TheChronicle.Models.PerigeeSyzygyInfoView.MenuHeaderItem(dateText));
                    beginYear = year;

                    // Zero means no event has been recorded since the last header, which is always
                    // the case on the first event.
                    if (tmpMinDistance != 0)
                    {
                        (perigeeSyzygyDetails[tmpItemDistaceListPosition] as TheChronicle.Models.PerigeeSyzygyInfoView.MenuContentItem).IsClosestPerigeeSyzygyOfTheYear = true;
                    }
             
            
                    tmpMinDistance = 0;
                    tmpItemDistaceListPosition = 0;
                }


                itemDate = MyDateTime.JD_To_StringDayAndMonth(standardTime, false);
                itemUT = MyDateTime.JD_To_24HoursStringTime(tmpUTime, false) + " UT";

                // Before 1900 both local-time strings are null; the perigee time below also uses
                // the phase's year for this test, not its own.
                if (year >= 1900)
                {
                    itemTD = MyDateTime.JD_To_24HoursStringTime(standardTime, false);
                } else
                {
                    itemTD = null;
                }


                AADate perigeeDateFull = new AADate(perigeesSyzgysData[i].PerigeeJDE, AADate.AfterPapalReform(perigeesSyzgysData[i].PerigeeJDE));
                // The perigee instant goes through the same conversion from dynamical time to UTC
                // to standard time, with the offsets looked up for the perigee moment rather than
                // the phase moment.
                double tmpUTimeP = DynamicalTime.TT2UTC(perigeeDateFull.Julian());
                GeoLocation tmpGeoCoordinatesP = new GeoLocation(tmpUTimeP);
                double tmpTimeZoneOffsetP = tmpGeoCoordinatesP.TimeZoneOffset + tmpGeoCoordinatesP.DaylightSavingTime;
                double standardTimeP = AADate.StandardFromUniversal(tmpUTimeP, tmpTimeZoneOffsetP);
                perigeeDate = MyDateTime.JD_To_StringDayAndMonth(standardTimeP, false);

                perigeeUT = MyDateTime.JD_To_24HoursStringTime(tmpUTimeP, false) + " UT";

                if (year >= 1900)
                {
                    perigeeTD = MyDateTime.JD_To_24HoursStringTime(standardTimeP, false);
                }
                else
                {
                    perigeeTD = null;
                }

                double tmpDistanceEarthMoon = Math.Round(perigeesSyzgysData[i].DistanceEarthMoon);
                double tmpDistanceEarthMoonAtPerigee = Math.Round(perigeesSyzgysData[i].DistanceEarthMoonAtPerigee);
                // Relative distance is kept to three decimals, and the semidiameter is doubled and
                // divided by 60 to give a diameter in arc-minutes, kept to two decimals.
                double tmpRelativeDistance = Math.Round(perigeesSyzgysData[i].RelativeDistance, 3);
                double tmpMoonDiameter = Math.Round(perigeesSyzgysData[i].GeocentricMoonSemidiameter*2/60, 2);
                // Both instants are in dynamical time, so their absolute difference is the
                // phase-to-perigee gap in days whatever the time zone; a gap of 0.5 means twelve
                // hours and is formatted by GetDayAndTimeDuration.
                double tmpPhasePerigeeInterval = Math.Abs(perigeesSyzgysData[i].PerigeeJDE - perigeesSyzgysData[i].TruePhaseJDE);

                newMoonTDTD = MyDateTime.GetDayAndTimeDuration(res, tmpPhasePerigeeInterval, false);

                // Distances are rounded before they are compared, and the strict less-than keeps
                // the earlier of two equal events; Count is read before the Add, so it is the
                // index the new item will take.
                if (tmpDistanceEarthMoon < tmpMinDistance || tmpItemDistaceListPosition == 0)
                {
                    tmpMinDistance = tmpDistanceEarthMoon;
                    tmpItemDistaceListPosition = perigeeSyzygyDetails.Count;
                }

                string strMoonDiameter = tmpMoonDiameter.ToString() + " arc-min";
                // Thousands are grouped with a literal space in the invariant format, so 357000
                // becomes "357 000 " ahead of the distance unit text.
                strGeocentricDistanceEarthMoon = String.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(tmpDistanceEarthMoon)) + context.GetString(Resource.String.PerigeeSyzygyListDistanceMoonEarth);
                strGeocentricDistanceEarthMoonAtPerigee = String.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(tmpDistanceEarthMoonAtPerigee)) + context.GetString(Resource.String.PerigeeSyzygyListDistanceMoonEarth);
                
                perigeeSyzygyDetails.Add(new TheChronicle.Models.PerigeeSyzygyInfoView.MenuContentItem(
                                                        perigeesSyzgysData[i].IsPerigeeInNewMoon, 
                                                        itemDate, perigeeDate, itemUT, perigeeUT, itemTD, perigeeTD, strGeocentricDistanceEarthMoon, strGeocentricDistanceEarthMoonAtPerigee, strMoonDiameter, tmpRelativeDistance.ToString(),
                                                        newMoonTDTD, false, perigeesSyzgysData[i].IsClosestPerigeeSyzygy, perigeesSyzgysData[i].IsUltimatePerigeeSyzygy));
            }

            // Flags the nearest event of the final year, which no later header would close.
            if (tmpMinDistance != 0)
            {
                (perigeeSyzygyDetails[tmpItemDistaceListPosition] as TheChronicle.Models.PerigeeSyzygyInfoView.MenuContentItem).IsClosestPerigeeSyzygyOfTheYear = true;
            }

            return perigeeSyzygyDetails;
        }
    }


}
