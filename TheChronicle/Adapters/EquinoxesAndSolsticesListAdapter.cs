/*
 * Produces the season data behind the equinox and solstice views. One method lists, year by year,
 * the four equinox and solstice instants as a local date, a UT time and a local standard time,
 * together with the lengths of the four seasons. The other two methods work out which season a
 * local date falls in and how long remains until the next one starts: one uses the astronomical
 * instants, the other uses calendar months. The hemisphere comes from the sign of the global
 * latitude, and the southern side gets the opposite season type and name for the same interval.
 * Every duration is passed through MyDateTime.GetDayAndTimeDuration, so callers receive text
 * rather than numbers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using TheChronicle.Helpers;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    class EquinoxesAndSolsticesListAdapter
    {
        public static List<EquinoxesAndSolsticesInfoView> GetListEquinoxesAndSolstices(Context context, int currentYear, int rangeYears)
        {
            var res = context.Resources;

            var ls = new List<EquinoxesAndSolsticesInfoView>();

            // A latitude of exactly 0 counts as northern.
            var isNorth = AstroModuleLibrary.Astrology.GlobalLocation.Latitude >= 0;
            // The loop runs inclusively to currentYear + rangeYears, so a range of 1 is turned
            // into 0 to yield a single year. Other values give rangeYears + 1 rows; for example, 2
            // gives three years.
            rangeYears = rangeYears == 1 ? 0 : rangeYears;

            for (var year = currentYear; year <= (currentYear + rangeYears); year++)
            {
                // The library returns these instants as TT Julian days; they are converted to UT
                // below, before any zone lookup or display.
                var northEqJTdt = AstroModuleLibrary.EquinoxesAndSolstices.NorthwardEquinox(year);
                var northSolJTdt = AstroModuleLibrary.EquinoxesAndSolstices.NorthernSolstice(year);
                var southEqJTdt = AstroModuleLibrary.EquinoxesAndSolstices.SouthwardEquinox(year);
                var southSolJTdt = AstroModuleLibrary.EquinoxesAndSolstices.SouthernSolstice(year);

                var northEqJUt = AstroModuleLibrary.DynamicalTime.TT2UTC(northEqJTdt);
                var northSolJUt = AstroModuleLibrary.DynamicalTime.TT2UTC(northSolJTdt);
                var southEqJUt = AstroModuleLibrary.DynamicalTime.TT2UTC(southEqJTdt);
                var southSolJUt = AstroModuleLibrary.DynamicalTime.TT2UTC(southSolJTdt);

                // Each instant gets its own offset lookup, since the March and September events
                // can sit on opposite sides of a daylight-saving change.
                var geoLocation = new AstroModuleLibrary.Astrology.GeoLocation(northEqJUt);
                var locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                var northEqJStandard = AstroModuleLibrary.AADate.StandardFromUniversal(northEqJUt, locTzOff);

                geoLocation = new AstroModuleLibrary.Astrology.GeoLocation(northSolJUt);
                locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                var northSolJStandard = AstroModuleLibrary.AADate.StandardFromUniversal(northSolJUt, locTzOff);

                geoLocation = new AstroModuleLibrary.Astrology.GeoLocation(southEqJUt);
                locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                var southEqJStandard = AstroModuleLibrary.AADate.StandardFromUniversal(southEqJUt, locTzOff);

                geoLocation = new AstroModuleLibrary.Astrology.GeoLocation(southSolJUt);
                locTzOff = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                var southSolJStandard = AstroModuleLibrary.AADate.StandardFromUniversal(southSolJUt, locTzOff);

                var springDuration = AstroModuleLibrary.EquinoxesAndSolstices.LengthOfSpring(year, isNorth);
                var summerDuration = AstroModuleLibrary.EquinoxesAndSolstices.LengthOfSummer(year, isNorth);
                var autumnDuration = AstroModuleLibrary.EquinoxesAndSolstices.LengthOfAutumn(year, isNorth);
                var winterDuration = AstroModuleLibrary.EquinoxesAndSolstices.LengthOfWinter(year, isNorth);

                // The date text uses the local standard JD, while the time beside it uses UT, so
                // near midnight the shown day and the UT hour can belong to different dates.
                var northEqDMS = MyDateTime.JD_To_StringDayAndMonth(northEqJStandard);
                var northEqTime = $"{MyDateTime.JD_To_24HoursStringTime(northEqJUt, true)} UT";

                var northSolDMS = MyDateTime.JD_To_StringDayAndMonth(northSolJStandard);
                var northSolTime = $"{MyDateTime.JD_To_24HoursStringTime(northSolJUt, true)} UT";

                var southEqDMS = MyDateTime.JD_To_StringDayAndMonth(southEqJStandard);
                var southEqTime = $"{MyDateTime.JD_To_24HoursStringTime(southEqJUt, true)} UT";

                var southSolDMS = MyDateTime.JD_To_StringDayAndMonth(southSolJStandard);
                var southSolTime = $"{MyDateTime.JD_To_24HoursStringTime(southSolJUt, true)} UT";

                string northEqRaTime = null, northSolRaTime = null, southEqRaTime = null, southSolRaTime = null;
                // Local standard times are produced only from 1900 on; earlier rows pass null for
                // all four.
                if (year >= 1900)
                {
                    northEqRaTime = MyDateTime.JD_To_24HoursStringTime(northEqJStandard, true);
                    northSolRaTime = MyDateTime.JD_To_24HoursStringTime(northSolJStandard, true);
                    southEqRaTime = MyDateTime.JD_To_24HoursStringTime(southEqJStandard, true);
                    southSolRaTime = MyDateTime.JD_To_24HoursStringTime(southSolJStandard, true);
                }

                string yearS = null;
                // Year labels follow the same scheme as the apogee list: astronomical year 0 shows
                // as "1" and -99 as "100" with the bc suffix, and years 1 to 50 carry the histS
                // suffix.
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

                // The constructor takes these values positionally, north events before south
                // events and UT strings before standard-time strings. Swapping two string
                // arguments would still compile.
                ls.Add(new EquinoxesAndSolsticesInfoView(isNorth, yearS, northEqDMS, northSolDMS, southEqDMS, southSolDMS,
                                                         northEqTime, northSolTime, southEqTime, southSolTime,
                                                         northEqRaTime, northSolRaTime, southEqRaTime, southSolRaTime,
                                                         MyDateTime.GetDayAndTimeDuration(res, springDuration, false),
                                                         MyDateTime.GetDayAndTimeDuration(res, summerDuration, false),
                                                         MyDateTime.GetDayAndTimeDuration(res, autumnDuration, false),
                                                         MyDateTime.GetDayAndTimeDuration(res, winterDuration, false)));
            }

            return ls;
        }

        /// <summary>
        /// Places a local wall-clock time among the year's equinox and solstice instants. It
        /// returns the season, its localized name and the formatted time until the next boundary.
        /// </summary>
        public static CurrentSeasonDetails GetCurrentAstronomicalSeason(Context context, DateTime localDTime)
        {
            var res = context.Resources;

            var aa = new AstroModuleLibrary.AADate(localDTime.Year, localDTime.Month, localDTime.Day,
                                                   localDTime.Hour, localDTime.Minute, localDTime.Second,
                                                   true);
            var jd = aa.Julian();

            // The zone offset is looked up with the local JD, since no UT value exists yet at this
            // point.
            var geoLocation = new AstroModuleLibrary.Astrology.GeoLocation(jd);

            var tzOffset = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
            // The value goes from local time to UT to TT, so it is on the same time scale as the
            // library's season instants.
            var jdInUt = AstroModuleLibrary.AADate.UniversalFromStandard(jd, tzOffset);
            var jdInTt = AstroModuleLibrary.DynamicalTime.UTC2TT(jdInUt);

            var isNorth = AstroModuleLibrary.Astrology.GlobalLocation.Latitude >= 0;

            // The boundaries are the previous December solstice, this year's March equinox, June
            // solstice, September equinox and December solstice, and next year's March equinox.
            // Together they bracket any moment of the given year.
            var startWinter = AstroModuleLibrary.EquinoxesAndSolstices.SouthernSolstice(localDTime.Year - 1);
            var startSpring = AstroModuleLibrary.EquinoxesAndSolstices.NorthwardEquinox(localDTime.Year);
            var startSummer = AstroModuleLibrary.EquinoxesAndSolstices.NorthernSolstice(localDTime.Year);
            var startAutumn = AstroModuleLibrary.EquinoxesAndSolstices.SouthwardEquinox(localDTime.Year);
            var startSheOn = AstroModuleLibrary.EquinoxesAndSolstices.SouthernSolstice(localDTime.Year);
            var startNextSpring = AstroModuleLibrary.EquinoxesAndSolstices.NorthwardEquinox(localDTime.Year + 1);

            double daysUntilSeas;

            // For example, 10 February lies after last December's solstice and before the March
            // equinox, so in the north it is winter and the count runs to the equinox. South of
            // the equator, the same interval is summer.
            if (jdInTt >= startWinter && jdInTt < startSpring)
            {
                daysUntilSeas = startSpring - jdInTt;
                var seas = isNorth ? SeasonType.Winter : SeasonType.Summer;
                var name = isNorth ? context.GetString(Resource.String.winter)
                                   : context.GetString(Resource.String.summer);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            if (jdInTt >= startSpring && jdInTt < startSummer)
            {
                daysUntilSeas = startSummer - jdInTt;
                var seas = isNorth ? SeasonType.Spring : SeasonType.Fall;
                var name = isNorth ? context.GetString(Resource.String.spring)
                                   : context.GetString(Resource.String.autumn);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            if (jdInTt >= startSummer && jdInTt < startAutumn)
            {
                daysUntilSeas = startAutumn - jdInTt;
                var seas = isNorth ? SeasonType.Summer : SeasonType.Winter;
                var name = isNorth ? context.GetString(Resource.String.summer)
                                   : context.GetString(Resource.String.winter);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            // startSheOn is this year's December solstice; the interval ending there is autumn in
            // the north and spring in the south.
            if (jdInTt >= startAutumn && jdInTt < startSheOn)
            {
                daysUntilSeas = startSheOn - jdInTt;
                var seas = isNorth ? SeasonType.Fall : SeasonType.Spring;
                var name = isNorth ? context.GetString(Resource.String.autumn)
                                   : context.GetString(Resource.String.spring);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            // Control reaches here after this year's December solstice, so the count runs to next
            // year's March equinox.
            daysUntilSeas = startNextSpring - jdInTt;
            var nseas = isNorth ? SeasonType.Winter : SeasonType.Summer;
            var nname = isNorth ? context.GetString(Resource.String.winter)
                               : context.GetString(Resource.String.summer);

            return new CurrentSeasonDetails(nseas, nname, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
        }

        /// <summary>
        /// Uses whole calendar months: March–May, June–August, September–November and
        /// December–February, each starting at local midnight on the 1st. No zone or time-scale
        /// conversion is applied.
        /// </summary>
        public static CurrentSeasonDetails GetCurrentMeteorologicalSeason(Context context, DateTime localDTime)
        {
            var res = context.Resources;

            var isNorth = AstroModuleLibrary.Astrology.GlobalLocation.Latitude >= 0;

            // January and February finish the winter that began the previous December, so their
            // next boundary is 1 March of the same year.
            if (localDTime.Month >= 1 && localDTime.Month <= 2)
            {
                var nextSeasDTime = new DateTime(localDTime.Year, 3, 1);
                // TotalDays keeps the fraction; for example, 20 February 18:00 to 1 March 00:00
                // gives 8.25 days in a common year.
                var timeSpan = nextSeasDTime.Subtract(localDTime);
                var daysUntilSeas = timeSpan.TotalDays;

                var seas = isNorth ? SeasonType.Winter : SeasonType.Summer;
                var name = isNorth ? context.GetString(Resource.String.winter)
                                   : context.GetString(Resource.String.summer);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            if (localDTime.Month >= 3 && localDTime.Month <= 5)
            {
                var nextSeasDTime = new DateTime(localDTime.Year, 6, 1);
                var timeSpan = nextSeasDTime.Subtract(localDTime);
                var daysUntilSeas = timeSpan.TotalDays;

                var seas = isNorth ? SeasonType.Spring : SeasonType.Fall;
                var name = isNorth ? context.GetString(Resource.String.spring)
                                   : context.GetString(Resource.String.autumn);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            if (localDTime.Month >= 6 && localDTime.Month <= 8)
            {
                var nextSeasDTime = new DateTime(localDTime.Year, 9, 1);
                var timeSpan = nextSeasDTime.Subtract(localDTime);
                var daysUntilSeas = timeSpan.TotalDays;

                var seas = isNorth ? SeasonType.Summer : SeasonType.Winter;
                var name = isNorth ? context.GetString(Resource.String.summer)
                                   : context.GetString(Resource.String.winter);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            if (localDTime.Month >= 9 && localDTime.Month <= 11)
            {
                var nextSeasDTime = new DateTime(localDTime.Year, 12, 1);
                var timeSpan = nextSeasDTime.Subtract(localDTime);
                var daysUntilSeas = timeSpan.TotalDays;

                var seas = isNorth ? SeasonType.Fall : SeasonType.Spring;
                var name = isNorth ? context.GetString(Resource.String.autumn)
                                   : context.GetString(Resource.String.spring);

                return new CurrentSeasonDetails(seas, name, MyDateTime.GetDayAndTimeDuration(res, daysUntilSeas, false));
            }

            // Only December reaches here, and its next boundary is 1 March of the following year.
            // For example, 15 December 10:00 gives about 75.58 days when that February has 28
            // days.
            var bnextSeasDTime = new DateTime(localDTime.Year + 1, 3, 1);
            var btimeSpan = bnextSeasDTime.Subtract(localDTime);
            var bdaysUntilSeas = btimeSpan.TotalDays;

            var bseas = isNorth ? SeasonType.Winter : SeasonType.Summer;
            var bname = isNorth ? context.GetString(Resource.String.winter)
                               : context.GetString(Resource.String.summer);

            return new CurrentSeasonDetails(bseas, bname, MyDateTime.GetDayAndTimeDuration(res, bdaysUntilSeas, false));
        }

        /// <summary>
        /// Result type of both current-season methods. NumberDaysUntilSeasonStart already holds
        /// formatted duration text rather than a number, and the private setters fix all three
        /// values at construction.
        /// </summary>
        public class CurrentSeasonDetails
        {
            public SeasonType Season { get; private set;}

            public string SeasonName { get; private set; }

            public string NumberDaysUntilSeasonStart { get; private set; }

            public CurrentSeasonDetails (SeasonType Season, string SeasonName, string NumberDaysUntilSeasonStart)
            {
                this.Season = Season;
                this.SeasonName = SeasonName;
                this.NumberDaysUntilSeasonStart = NumberDaysUntilSeasonStart;
            }
        }

        /// <summary>
        /// The members are numbered 0 to 3, in order from spring. Both current-season methods pick
        /// the member by hemisphere, so a southern date in the same interval gets the opposite
        /// member.
        /// </summary>
        [Flags]
        public enum SeasonType
        {
            Spring = 0,
            Summer = 1,
            Fall = 2,
            Winter = 3
        }
    }
}
