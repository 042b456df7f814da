/*
 * Builds the flat list that the eclipse list view shows: for a span of years starting at
 * currentYear it walks lunation numbers, asks Eclipses.CalculateSolar or CalculateLunar about each
 * one, and keeps only real eclipses. For each kept eclipse, the time of maximum goes from
 * dynamical time to UTC and then to local standard time. The local calendar year decides whether
 * the eclipse is kept and whether a year header row goes in first. Rows come out in lunation order
 * as MenuHeaderItem and MenuContentItem entries with localized labels, icon resource ids and the
 * raw details object. All state is local to the one static method, so calls do not affect each
 * other.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content.Resources;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using System;
using System.Collections.Generic;
using TheChronicle.Helpers;
using TheChronicle.Models;
using static AstroModuleLibrary.Eclipses;
using IMenuItemsType = TheChronicle.Models.EclipsesInfoView.IMenuItemsType;
using MenuHeaderItem = TheChronicle.Models.EclipsesInfoView.MenuHeaderItem;
using MenuContentItem = TheChronicle.Models.EclipsesInfoView.MenuContentItem;

namespace TheChronicle.Adapters
{
    /// <summary>
    /// Holds no instance state; the Context given to its static method is used only to read string
    /// resources.
    /// </summary>
    internal class EclipsesListAdapter
    {
        /// <summary>
        /// Chooses which lunations are scanned: the solar numbering, the lunar numbering, or both
        /// merged for AllEclipses.
        /// </summary>
        internal enum EclipsesType
        {
            SolarEclipses,
            LunarEclipses,
            AllEclipses
        }

        /// <summary>
        /// Returns list of Eclipses Details optimized for Adapter (header, solar/lunar flag, time...etc)
        /// </summary>
        public static List<IMenuItemsType> GetListOfEclipses(Context context, int currentYear, int rangeYears, EclipsesType eclipses)
        {
            List<IMenuItemsType> result = new();
            string dayAndMonth;
            string time;
            string timeTD;
            // These are declared outside the loop but assigned in each iteration's branch, so the
            // flag checks further down read the details for the current lunation.
            SolarEclipseDetails solarEclipseDetails = null;
            LunarEclipseDetails lunarEclipseDetails = null;
            int year;
            // Year of the last header written; it is null until then, so the first kept eclipse
            // always gets a header.
            int? previousYear = null;
            int flagUrl;
            double lunationStart = 0;
            double lunationEnd = 0;
            // Step between lunations: 1 for a single eclipse kind, changed to 0.5 for AllEclipses
            // so that whole and half values interleave.
            double lunationIteration = 1;

            // Ranging eclipses through some years (including the last one)
            int end = rangeYears > 1 ? currentYear + rangeYears + 1 : currentYear + rangeYears;

            double jd_start = 0, jd_end = 0;
            // end works as an exclusive year bound: currentYear 2024 with rangeYears 1 gives end
            // 2025, and with rangeYears 10 it gives end 2035. The span runs from 1 January of
            // currentYear to 1 January of end and comes back through the ref arguments as Julian
            // day values.
            ExtMethods.GetStartAndEndDateInTDT(currentYear, 1, 1, end, 1, 1, ref jd_start, ref jd_end);
            AADate aaDateStart = new(jd_start, AADate.AfterPapalReform(jd_start));
            AADate aaDateEnd = new(jd_end, AADate.AfterPapalReform(jd_end));
            // MoonPhases.LunationNumber takes fractional years, so the Julian-day bounds are
            // converted back through AADate first.
            double fYearStart = aaDateStart.FractionalYear();
            double fYearEnd = aaDateEnd.FractionalYear();

            switch (eclipses)
            {
                // Takes the earlier of the two start lunations and the later of the two ends, so
                // neither the solar scan nor the lunar scan is cut short at the edges of the span.
                case EclipsesType.AllEclipses:
                    {
                        double start1 = MoonPhases.LunationNumber(fYearStart, true);
                        double end1 = MoonPhases.LunationNumber(fYearEnd, true);

                        double start2 = MoonPhases.LunationNumber(fYearStart);
                        double end2 = MoonPhases.LunationNumber(fYearEnd);

                        lunationStart = start1 < start2 ? start1 : start2;
                        lunationEnd = end1 > end2 ? end1 : end2;
                        lunationIteration = .5;
                        break;
                    }
                case EclipsesType.SolarEclipses:
                    lunationStart = MoonPhases.LunationNumber(fYearStart, true);
                    lunationEnd = MoonPhases.LunationNumber(fYearEnd, true);
                    break;
                case EclipsesType.LunarEclipses:
                    lunationStart = MoonPhases.LunationNumber(fYearStart);
                    lunationEnd = MoonPhases.LunationNumber(fYearEnd);
                    break;
            }

            // The solar or lunar branch is picked only by whether the lunation value is whole, not
            // by the eclipses argument; eclipses whose local year is before currentYear are
            // dropped further down.
            for (double lunation = lunationStart; lunation <= lunationEnd; lunation += lunationIteration)
            {
                object eclipseDetailsReference = null;
                double TMaximumEclipse = 0;
                string solarFlag = null;
                string flagText = null;
                bool isEclipse = false;
                bool isSolar = lunation % 1 == 0;

                if (isSolar)         // Solar eclipse
                {
                    solarEclipseDetails = Eclipses.CalculateSolar(lunation);
                    TMaximumEclipse = solarEclipseDetails.TimeOfMaximumEclipse;
                    // A type of 0 means there is no eclipse at this lunation, and such a lunation
                    // adds no row.
                    isEclipse = solarEclipseDetails.type != 0;
                    eclipseDetailsReference = solarEclipseDetails;
                }
                else        // Lunar eclipse
                {
                    lunarEclipseDetails = Eclipses.CalculateLunar(lunation);
                    TMaximumEclipse = lunarEclipseDetails.TimeOfMaximumEclipse;
                    isEclipse = lunarEclipseDetails.type != 0;
                    eclipseDetailsReference = lunarEclipseDetails;
                }

                if (isEclipse)
                {
                    // At first converting the time of maximum eclipse from TD to UTC (universal time) and then to Local time based on local gehoraphy lat & lon
                    // Convert the local time from local timezone to stnadard timezone (UTC + winter/summer offset ((daylight saving time if applicabale))

                    AADate meeDateTime = new(TMaximumEclipse, AADate.AfterPapalReform(TMaximumEclipse));
                    // Terrestrial Dynamical Time (TD)
                    double jd = meeDateTime.Julian();
                    // Universal Coordinated Time (UTC)
                    double utcjd = DynamicalTime.TT2UTC(jd);
                    // GeoLocation supplies the zone offset and the daylight saving amount for this
                    // UTC instant; their sum turns UTC into the local clock time used for the
                    // year, the date and the time.
                    GeoLocation geoLocation = new(utcjd);
                    double timezoneOffset = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;

                    // (Probably Mean) Standard -> “local” Time (UTC Offset (winter/summer) + DST = Local Time)
                    double jd1 = AADate.StandardFromUniversal(utcjd, timezoneOffset);
                    meeDateTime.Set(jd1, AADate.AfterPapalReform(jd1));
                    // The local year, not the TD year, decides filtering and grouping, so an
                    // eclipse close to midnight at a year boundary is grouped by its local date.
                    year = (int)meeDateTime.Year();

                    if (year >= currentYear)
                    {
                        // add header header to list
                        if (year >= currentYear && year != previousYear)
                        {
                            // Stops the whole scan at the first new year at or past end; with
                            // currentYear 2024 and rangeYears 10 the headers run from 2024 to
                            // 2034, and with rangeYears 1 only 2024 appears.
                            if (year > end - 1) break;

                            string YearString = null;

                            // Years 1 to 50 get the year_midium label appended and later years are
                            // bare numbers. Year 0 or below is shown as BCE with one added, so 0
                            // becomes 1 BCE and -1 becomes 2 BCE.
                            if (year > 0)
                            {
                                if (year <= 50)
                                {
                                    string temp = context.GetString(Resource.String.year_midium);
                                    YearString = year + " " + temp;     // eg. 50 year
                                }
                                else
                                {
                                    YearString = year.ToString();
                                }
                            }
                            else    // year <= 0
                            {
                                string temp = context.GetString(Resource.String.year_bce);
                                YearString = (Math.Abs(year) + 1) + " " + temp;     // BCE
                            }

                            result.Add(new MenuHeaderItem(YearString));
                            previousYear = year;
                        }

                        dayAndMonth = MyDateTime.JD_To_StringDayAndMonth(jd1, true);           // local time, no markup	// default is false (old version Julian)

                        // From 1900 on the local clock time is shown; earlier eclipses show UTC
                        // with a UT suffix instead.
                        if (year >= 1900)
                        {
                            time = MyDateTime.JD_To_24HoursStringTime(jd1, true);   // local time
                        }
                        else
                        {
                            time = MyDateTime.JD_To_24HoursStringTime(utcjd, true) + " UT";      // For dates before 1900 there is not a standard from the local time 
                        }

                        // The dynamical time is always added as its own string with a TD suffix,
                        // next to the local or UT time.
                        timeTD = MyDateTime.JD_To_24HoursStringTime(jd, true) + " TD";     // TT (for checking...)

                        // flagUrl is declared outside the loop, so it is reset here; when no bit
                        // matches, the row gets icon id 0 and flagText stays null.
                        flagUrl = 0;

                        if (isSolar)
                        {
                            // These are separate ifs, so when several bits are set the last match
                            // wins: total over hybrid, hybrid over annular, annular over partial.
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.PARTIAL_ECLIPSE) == SolarEclipseDetails.Flags.PARTIAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.partial_solar_eclipse);
                                flagUrl = Resource.Drawable.ic_sun;
                            }
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.ANNULAR_ECLIPSE) == SolarEclipseDetails.Flags.ANNULAR_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.annular_solar_eclipse);
                                flagUrl = Resource.Drawable.ic_sun_3;
                            }
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.ANNULAR_TOTAL_ECLIPSE) == SolarEclipseDetails.Flags.ANNULAR_TOTAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.hybrid_solar_eclipse);
                                flagUrl = Resource.Drawable.ic_sun_4;
                            }
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.TOTAL_ECLIPSE) == SolarEclipseDetails.Flags.TOTAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.total_solar_eclipse);
                                flagUrl = Resource.Drawable.ic_sun_2;
                            }

                            // The same overriding order applies here: if both bits are set,
                            // non-central replaces central.
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.CENTRAL_ECLIPSE) == SolarEclipseDetails.Flags.CENTRAL_ECLIPSE)
                            {
                                solarFlag = context.GetString(Resource.String.central_solar_eclipse);
                            }
                            if ((solarEclipseDetails.type & SolarEclipseDetails.Flags.NON_CENTRAL_ECLIPSE) == SolarEclipseDetails.Flags.NON_CENTRAL_ECLIPSE)
                            {
                                solarFlag = context.GetString(Resource.String.non_central_solar_eclipse);
                            }
                        }

                        if (!isSolar)
                        {
                            // The last match wins here too, so partial overrides penumbral, which
                            // overrides total.
                            if ((lunarEclipseDetails.type & LunarEclipseDetails.Flags.TOTAL_ECLIPSE) == LunarEclipseDetails.Flags.TOTAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.total_lunar_eclipse);
                                flagUrl = Resource.Drawable.ic_moon;
                            }
                            if ((lunarEclipseDetails.type & LunarEclipseDetails.Flags.PENUMBRAL_ECLIPSE) == LunarEclipseDetails.Flags.PENUMBRAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.penumbral_lunar_eclipse);
                                flagUrl = Resource.Drawable.ic_moon_3;
                            }
                            if ((lunarEclipseDetails.type & LunarEclipseDetails.Flags.PARTIAL_ECLIPSE) == LunarEclipseDetails.Flags.PARTIAL_ECLIPSE)
                            {
                                flagText = context.GetString(Resource.String.partial_lunar_eclipse);
                                flagUrl = Resource.Drawable.ic_moon_2;
                            }
                        }

                        // The details object is passed untyped; isSolar tells the consumer whether
                        // it is a SolarEclipseDetails or a LunarEclipseDetails.
                        result.Add(new MenuContentItem(
                            isSolar,
                            flagText,
                            solarFlag,
                            dayAndMonth,
                            time,
                            timeTD,
                            flagUrl,
                            eclipseDetailsReference
                        ));
                    }
                }
            }
            // The list may be empty if no eclipse falls in the span; each header is always
            // followed by at least one content row.
            return result;
        }
    }
}
