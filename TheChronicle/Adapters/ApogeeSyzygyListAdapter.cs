/*
 * Builds the flat list a menu shows for apogee syzygies between 1 January of currentYear and 1
 * January rangeYears later. The list has one header item per local calendar year, followed by one
 * content item per event, with dates, times, distances and apparent size already formatted as
 * text. Each event time comes from the library in TT and is converted to UT, then to local
 * standard time using the location's zone and daylight offset. While walking the events, the
 * method tracks the largest rounded Earth–Moon distance of the current year and its list index,
 * and flags that item when the year closes or the list ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using AstroModuleLibrary;
using TheChronicle.Helpers;
using TheChronicle.Models;
using static TheChronicle.Models.ApogeSyzygyInfoView;
using static AstroModuleLibrary.MoonApogeeSyzygy;
using static AstroModuleLibrary.AADate;
using static AstroModuleLibrary.DynamicalTime;
using static AstroModuleLibrary.Astrology.GlobalLocation;
using GeoLocation = AstroModuleLibrary.Astrology.GeoLocation;

namespace TheChronicle.Adapters
{
    class ApogeeSyzygyListAdapter
    {
        /// <summary>
        /// lunation is passed straight to the library search; when that search finds nothing, the
        /// loop never runs and an empty list is returned.
        /// </summary>
        public static List<IMenuItemsType> GetMicroMoons(Context context, int currentYear, int rangeYears, MoonPerigeeSyzygy.LuntionFlags lunation)
        {
            var apogeeSyzygyView = new List<IMenuItemsType>();
            double startJD = 0, endJD = 0;

            // Both bounds are converted to TT so they compare with the library's event times; for
            // example, 2024 with rangeYears 2 gives 1 January 2024 to 1 January 2026.
            ExtMethods.GetStartAndEndDateInTDT(currentYear, 1, 1, currentYear + rangeYears, 1, 1, ref startJD, ref endJD);

            var list = GetAllApogeeSyzygysInTheRangeOfDates(startJD, endJD, lunation);
            var res = context.Resources;

            // lastYear starts as null, so the first event always adds a header at index 0. A
            // content item therefore never sits at index 0, which lets distanceMoonEarthIndx == 0
            // mean "no candidate yet this year".
            int? lastYear = null;
            double distanceMoonEarth = 0;
            var distanceMoonEarthIndx = 0;

            for (var i = 0; i < list.Count; i++)
            {
                // Phase local time
                var apogeePhaseDate = new AADate(list[i].TruePhaseJDE, AfterPapalReform(list[i].TruePhaseJDE));
                // The library times are in TT, but the zone lookup and the displayed UT need UT.
                var tempJD = TT2UTC(apogeePhaseDate.Julian());

                // The offset is looked up for this instant, so the daylight-saving part matches
                // the event's own date.
                var geoLocation = new GeoLocation(tempJD);
                var locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;

                var geocentricPhaseDate = StandardFromUniversal(tempJD, locTzOff);

                // The date object is reused with the local standard JD so that Year() gives the
                // local calendar year; east of Greenwich, an event late on 31 December UT is
                // grouped under the next year.
                apogeePhaseDate.Set(geocentricPhaseDate, AfterPapalReform(geocentricPhaseDate));

                var year = (int)apogeePhaseDate.Year();

                if (year != lastYear)
                {
                    string yearS = null;

                    // Years of 0 or below use astronomical numbering: year 0 shows as "1" and year
                    // -43 as "44", both with the bc suffix. Years 1 to 50 get the histS suffix,
                    // and later years are shown plain.
                    if (year > 0)
                    {
                        if (year <= 50)
                        {
                            var suffix = context.GetString(Resource.String.histS);
                            yearS = $"{year} {suffix}";
                        }
                        else
                        {
                            yearS = $"{year}";
                        }
                    }
                    else
                    {
                        var suffix = context.GetString(Resource.String.bcS);
                        yearS = $"{Math.Abs(year) + 1} {suffix}";
                    }

                    apogeeSyzygyView.Add(new MenuHeaderItem(yearS));

                    lastYear = year;

                    // This closes the previous year by flagging its farthest event before the
                    // tracker resets. The stored index still points at that year's item, because
                    // the new header was appended after it.
                    if (distanceMoonEarth != 0)
                        ((MenuContentItem)apogeeSyzygyView[distanceMoonEarthIndx]).IsFurtherApogeeSyzygyOfTheYear = true;

                    distanceMoonEarth = 0;
                    distanceMoonEarthIndx = 0;
                }

                var geocentricPhaseDMS = MyDateTime.JD_To_StringDayAndMonth(geocentricPhaseDate);
                var geocentricPhaseTime = $"{MyDateTime.JD_To_24HoursStringTime(tempJD)} UT";
                string geocentricPhaseRaTime = null;

                if (year >= 1900)
                    geocentricPhaseRaTime = MyDateTime.JD_To_24HoursStringTime(geocentricPhaseDate);

                var apogeeDate = new AADate(list[i].ApogeeJDE, AfterPapalReform(list[i].ApogeeJDE));

                // The apogee gets its own offset lookup, because it can fall on the other side of
                // a daylight-saving change from the phase.
                var jde = TT2UTC(apogeeDate.Julian());
                geoLocation = new GeoLocation(jde);

                locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                var standJde = StandardFromUniversal(jde, locTzOff);
                                                     
                var geocentricApogeeDMS = MyDateTime.JD_To_StringDayAndMonth(standJde);
                var geocentricApogeeTime = $"{MyDateTime.JD_To_24HoursStringTime(jde)} UT";
                string geocentricApogeeRaTime = null;

                if (year >= 1900)
                    geocentricApogeeRaTime = MyDateTime.JD_To_24HoursStringTime(standJde);
									
                var distEarthMoon = Math.Round(list[i].DistanceEarthMoon);
                var beMoonAtApo = Math.Round(list[i].DistanceEarthMoonAtApogee);
                // The semidiameter is doubled, divided by 60 and rounded to two places; for
                // example, 885 becomes 29.5 in the arc-min label.
                var moonSemidiameter = Math.Round(list[i].GeocentricMoonSemidiameter * 2 / 60, 2);

                var relDistance = Math.Round(list[i].RelativeDistance, 3);

				// Time between the apogee and the phase
				var phaseDifference = Math.Abs(list[i].ApogeeJDE - list[i].TruePhaseJDE);
				var duration = MyDateTime.GetDayAndTimeDuration(res, phaseDifference);

                // The comparison is strictly greater, so a tie keeps the earlier event. Count
                // before the Add below is the index the new item will take.
                if (distEarthMoon > distanceMoonEarth || distanceMoonEarthIndx == 0)
                {
                    distanceMoonEarth = distEarthMoon;
                    distanceMoonEarthIndx = apogeeSyzygyView.Count;
                }

				var moonSD = $"{moonSemidiameter} arc-min";
				// With the invariant culture, the space in "### ###" is a literal, so 405696
				// formats as "405 696 " ahead of the kilometre text.
				var diameterDesc = $"{string.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(distEarthMoon))}{context.GetString(Resource.String.Kilometers)}";
				var beMoonAtApoDesc = $"{string.Format(CultureInfo.InvariantCulture, "{0:### ###} ", Math.Round(beMoonAtApo))}{context.GetString(Resource.String.Kilometers)}";

				apogeeSyzygyView.Add(new MenuContentItem(IsApogeeInNewMoon: list[i].IsApogeeInNewMoon,
				                                         DateOfApogeeSyzygy: geocentricPhaseDMS,
				                                         DateOfApogee: geocentricApogeeDMS,
				                                         UniversalTimeOfApogeeSyzygy: geocentricPhaseTime,
				                                         UniversalTimeOfApogee: geocentricApogeeTime,
				                                         StandardTimeOfApogeeSyzygy: geocentricPhaseRaTime,
				                                         StandardTimeOfApogee: geocentricApogeeRaTime,
				                                         GeocentricDistanceEarthMoon: diameterDesc,
				                                         GeocentricDistanceEarthMoonAtApogee: beMoonAtApoDesc,
				                                         GeocentricApparentDiameterOfTheMoon: moonSD,
				                                         RelativeDistance: relDistance.ToString(),
				                                         DeltaApogee: duration,
				                                         IsFurtherApogeeSyzygyOfTheYear: false,
				                                         IsExtremeApogeeSyzygy: list[i].IsExtremeApogeeSyzygy));
			}

            // This flags the farthest event of the last year, which no later header closes. With
            // no events, distanceMoonEarth is still 0 and nothing is touched.
            if (distanceMoonEarth != 0)
                ((MenuContentItem)apogeeSyzygyView[distanceMoonEarthIndx]).IsFurtherApogeeSyzygyOfTheYear = true;

            return apogeeSyzygyView;
		}      
    }
}
