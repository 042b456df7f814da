using System;
using AndroidX.AppCompat.App;
using TheChronicle.Models;
using TheChronicle.Helpers;

namespace TheChronicle.Adapters
{
    class TwilightAdapter
    {
        /// <summary>
        /// Builds all of the day's twilight figures from one pair of rise/transit/set results: the
        /// given day and the day after. Despite its name, "yesterday" holds the current day.
        /// </summary>
        public static TwilightDigest GetTwilightDigest(AppCompatActivity activity, DateTime localTime)
        {

            Android.Content.Res.Resources res = activity.Resources;
            // The local time is taken as a Gregorian date, since the final argument is always
            // true.
            AstroModuleLibrary.AADate jdLocalTime = new AstroModuleLibrary.AADate(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, localTime.Second, true);
            double localJDNow = jdLocalTime.Julian();

            AstroModuleLibrary.SunRiseTransitSet.RiseTransitSetOnADay yesterday = AstroModuleLibrary.SunRiseTransitSet.SunRiseTransitSetOnADay(localJDNow, true);
            AstroModuleLibrary.SunRiseTransitSet.RiseTransitSetOnADay tomorrow = AstroModuleLibrary.SunRiseTransitSet.SunRiseTransitSetOnADay(jdLocalTime.Julian() + 1, true);

            int colorIndicator = 0;
            int currentLightName = 0;
            // Night is outside astronomical twilight. The other branches nest inward. A depth the Sun
            // does not reach tonight (0: a white night) bounds nothing: its dawn is taken as -inf and
            // its dusk as +inf. A time that fits none of them leaves 0 for both the colour and the name.
            Func<double, double, double> orElse = (jd, none) => jd > 0 ? jd : none;
            double astroRise = orElse(yesterday.AstronomicalTwilightRise, double.NegativeInfinity), astroSet = orElse(yesterday.AstronomicalTwilightSet, double.PositiveInfinity);
            double nauticalRise = orElse(yesterday.NauticalTwilightRise, double.NegativeInfinity), nauticalSet = orElse(yesterday.NauticalTwilightSet, double.PositiveInfinity);
            double civilRise = orElse(yesterday.CivilTwilightRise, double.NegativeInfinity), civilSet = orElse(yesterday.CivilTwilightSet, double.PositiveInfinity);
            if ((localJDNow < astroRise) || (localJDNow > astroSet))
            {
                colorIndicator = Resource.Color.fabcolordawn;
                currentLightName = Resource.String.my_twilight_TwilightName_CivilNight;     //NIGHT
            }
            else if ((localJDNow >= astroRise && localJDNow < nauticalRise) ||
                (localJDNow > nauticalSet && localJDNow <= astroSet))
            {
                colorIndicator = Resource.Color.fabcolordayscolors1;
                currentLightName = Resource.String.my_twilight_TwilightName_AstronomicalTwilight;       //ASTRONOMICAL TWILIGHT
            }
            else if ((localJDNow >= nauticalRise && localJDNow < civilRise) ||
               (localJDNow > civilSet && localJDNow <= nauticalSet))
            {
                colorIndicator = Resource.Color.fabcoloreveningdark;
                currentLightName = Resource.String.my_twilight_TwilightName_NauticalTwilight;       // NAUTICAL TWILIGHT
            }
            else if ((localJDNow >= civilRise && localJDNow < yesterday.Rise) ||
              (localJDNow > yesterday.Set && localJDNow <= civilSet))
            {
                colorIndicator = Resource.Color.fabcoloramdawn;
                currentLightName = Resource.String.my_twilight_TwilightName_CivilTwilight;      //CIVIL TWILIGHT
            }
            else if ((localJDNow >= yesterday.Rise && localJDNow < yesterday.GoldenHourRise) ||
            (localJDNow > yesterday.GoldenHourSet && localJDNow <= yesterday.Set))
            {
                colorIndicator = Resource.Color.fabcolordayisgone;
                currentLightName = Resource.String.my_twilight_TwilightName_GoldenHour;         // GOLDEN HOUR
            }
            else if (localJDNow >= yesterday.GoldenHourRise && localJDNow < yesterday.Transit)
            {
                colorIndicator = Resource.Color.fabcolordayisgone2;
                currentLightName = Resource.String.my_twilight_TwilightName_MinusnoonGoldenHour;                        // FORENOON GOLDEN HOUR
            }
            else if (localJDNow >= yesterday.Transit && localJDNow < yesterday.GoldenHourSet)
            {
                colorIndicator = Resource.Color.fabcolordayisgone2;
                currentLightName = Resource.String.my_twilight_TwilightName_AfternoonGoldenHour;                        // AFTERNOON GOLDEN HOUR
            }

            /* Local times of the day's events */
            string sunrise = MyDateTime.JD_To_LocalStringTime(yesterday.Rise);
            string solarnoon = MyDateTime.JD_To_LocalStringTime(yesterday.Transit);
            string sunset = MyDateTime.JD_To_LocalStringTime(yesterday.Set);
            string astronomicalTwilightSet = MyDateTime.JD_To_LocalStringTime(yesterday.AstronomicalTwilightSet);
            string nauticalTwilightRise = MyDateTime.JD_To_LocalStringTime(yesterday.NauticalTwilightRise);
            string nauticalTwilightSet = MyDateTime.JD_To_LocalStringTime(yesterday.NauticalTwilightSet);
            string civilTwilightRise = MyDateTime.JD_To_LocalStringTime(yesterday.CivilTwilightRise);
            string civilTwilightSet = MyDateTime.JD_To_LocalStringTime(yesterday.CivilTwilightSet);
            string goldenHourRise = MyDateTime.JD_To_LocalStringTime(yesterday.GoldenHourRise);
            string goldenHourSet = MyDateTime.JD_To_LocalStringTime(yesterday.GoldenHourSet);
            string blueHourRise = MyDateTime.JD_To_LocalStringTime(yesterday.BlueHourRise);
            string blueHourSet = MyDateTime.JD_To_LocalStringTime(yesterday.BlueHourSet);

            /* FullDarkness - from the end of the darkest twilight of today to its start tomorrow */
            double durFullDarknessDay = 0;
            string fullDarknessStarts = "";
            string fullDarknessEnds = "";
            // Darkness runs from the deepest twilight set tonight to the same twilight's rise
            // tomorrow. Each check falls back to a shallower level when the deeper one yields 0.
            // For example, 22:30 to 03:30 gives 5 h.
            if (tomorrow.AstronomicalTwilightRise > 0 && yesterday.AstronomicalTwilightSet > 0)
            {
                durFullDarknessDay = (tomorrow.AstronomicalTwilightRise - yesterday.AstronomicalTwilightSet) * 24;
                fullDarknessStarts = astronomicalTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.AstronomicalTwilightRise);
            }
            else if (tomorrow.NauticalTwilightRise > 0 && yesterday.NauticalTwilightSet > 0)
            {
                durFullDarknessDay = (tomorrow.NauticalTwilightRise - yesterday.NauticalTwilightSet) * 24;
                fullDarknessStarts = nauticalTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.NauticalTwilightRise);
            }
            else if (tomorrow.CivilTwilightRise > 0 && yesterday.CivilTwilightRise > 0)
            {
                durFullDarknessDay = (tomorrow.CivilTwilightRise - yesterday.CivilTwilightSet) * 24;
                fullDarknessStarts = civilTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.CivilTwilightRise);
            }
            else
            {
                // Used when no twilight level is available, such as near the poles; here darkness
                // is simply sunset to the next sunrise.
                durFullDarknessDay = (tomorrow.Rise - yesterday.Set) * 24;
                fullDarknessStarts = sunset;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.Rise);
            }

            /* Astronomical Twilight Rise */
            double durAstronTRiseDay = 0;
            if (yesterday.NauticalTwilightRise > 0 && yesterday.AstronomicalTwilightRise > 0)
            {
                durAstronTRiseDay = (yesterday.NauticalTwilightRise - yesterday.AstronomicalTwilightRise) * 24;
            }
            /* Astronomical Twilight Set */
            double durAstronTSetDay = 0;
            if (yesterday.AstronomicalTwilightSet > 0 && yesterday.NauticalTwilightSet > 0)
            {
                durAstronTSetDay = (yesterday.AstronomicalTwilightSet - yesterday.NauticalTwilightSet) * 24;
            }
            /* Nautical Twilight Rise */
            double durNauticalTRiseDay = 0;
            if (yesterday.CivilTwilightRise > 0 && yesterday.NauticalTwilightRise > 0)
            {
                durNauticalTRiseDay = (yesterday.CivilTwilightRise - yesterday.NauticalTwilightRise) * 24;
            }
            /*  Nautical Twilight Set*/
            double durNauticalTSetDay = 0;
            if (yesterday.NauticalTwilightSet > 0 && yesterday.CivilTwilightSet > 0)
            {
                durNauticalTSetDay = (yesterday.NauticalTwilightSet - yesterday.CivilTwilightSet) * 24;
            }
            /* Twilight Rise */
            double durTwilightRiseDay = 0;
            if (yesterday.Rise > 0 && yesterday.CivilTwilightRise > 0)
            {
                durTwilightRiseDay = (yesterday.Rise - yesterday.CivilTwilightRise) * 24;
            }
            /* Twilight Set */
            double durTwilightSetDay = 0;
            if (yesterday.CivilTwilightSet > 0 && yesterday.Set > 0)
            {
                durTwilightSetDay = (yesterday.CivilTwilightSet - yesterday.Set) * 24;
            }
            /* Golden Hour Rise */
            double durGoldenHRiseDay = 0;
            if (yesterday.GoldenHourRise > 0 && yesterday.BlueHourRise > 0)
            {
                durGoldenHRiseDay = (yesterday.GoldenHourRise - yesterday.BlueHourRise) * 24;
            }
            /* Golden Hour Set */
            double durGoldenHSetDay = 0;
            if (yesterday.BlueHourSet > 0 && yesterday.GoldenHourSet > 0)
            {
                durGoldenHSetDay = (yesterday.BlueHourSet - yesterday.GoldenHourSet) * 24;
            }
            /* Blue Hour Rise */
            double durBlueHRiseDay = 0;
            if (yesterday.BlueHourRise > 0 && yesterday.CivilTwilightRise > 0)
            {
                durBlueHRiseDay = (yesterday.BlueHourRise - yesterday.CivilTwilightRise) * 24;
            }
            /* Blue Hour Set */
            double durBlueHSetDay = 0;
            if (yesterday.CivilTwilightSet > 0 && yesterday.BlueHourSet > 0)
            {
                durBlueHSetDay = (yesterday.CivilTwilightSet - yesterday.BlueHourSet) * 24;
            }
            /* Morning */
            double durMorningDay = 0;
            if (yesterday.Transit > 0 && yesterday.GoldenHourRise > 0)
            {
                durMorningDay = (yesterday.Transit - yesterday.GoldenHourRise) * 24;
            }
            /* Afternoon */
            double durAfternoonDay = 0;
            if (yesterday.GoldenHourSet > 0 && yesterday.Transit > 0)
            {
                durAfternoonDay = (yesterday.GoldenHourSet - yesterday.Transit) * 24;
            }

            /* MIDNIGHT */
            double localMidnight = yesterday.Set + (tomorrow.Rise - yesterday.Set) / 2;

            /* Night Duration */
            double durNightHour = AstroModuleLibrary.DateTransformation.DHHour(24 - yesterday.DayDuration);
            double durNightMin = 60 - AstroModuleLibrary.DateTransformation.DHMin(yesterday.DayDuration);

            return new TwilightDigest
            {
                ColorIndicator = colorIndicator,
                CurrentLightName = currentLightName,
                DaylightDuration = MyDateTime.GetTimeDuration(res, yesterday.DayDuration),
                NightDuration = MyDateTime.GetTimeDuration(res, AstroModuleLibrary.DateTransformation.HMSDH(durNightHour, durNightMin, 0)),

                AstronomicalTRStarts = MyDateTime.JD_To_LocalStringTime(yesterday.AstronomicalTwilightRise),
                AstronomicalTREnds = nauticalTwilightRise,
                AstronomicalTRDuration = MyDateTime.GetTimeDuration(res, durAstronTRiseDay),

                AstronomicalTSStarts = nauticalTwilightSet,
                AstronomicalTSEnds = astronomicalTwilightSet,
                AstronomicalTSDuration = MyDateTime.GetTimeDuration(res, durAstronTSetDay),

                NauticalTRStarts = nauticalTwilightRise,
                NauticalTREnds = civilTwilightRise,
                NauticalTRDuration = MyDateTime.GetTimeDuration(res, durNauticalTRiseDay),

                NauticalTSStarts = civilTwilightSet,
                NauticalTSEnds = nauticalTwilightSet,
                NauticalTSDuration = MyDateTime.GetTimeDuration(res, durNauticalTSetDay),

                CivilTRStarts = civilTwilightRise,
                CivilTREnds = sunrise,
                CivilTRDuration = MyDateTime.GetTimeDuration(res, durTwilightRiseDay),

                CivilTSStarts = sunset,
                CivilTSEnds = civilTwilightSet,
                CivilTSDuration = MyDateTime.GetTimeDuration(res, durTwilightSetDay),

                GoldenHRStarts = blueHourRise,
                GoldenHREnds = goldenHourRise,
                GoldenHRDuration = MyDateTime.GetTimeDuration(res, durGoldenHRiseDay),

                GoldenHSStarts = goldenHourSet,
                GoldenHSEnds = blueHourSet,
                GoldenHSDuration = MyDateTime.GetTimeDuration(res, durGoldenHSetDay),

                BlueHRStarts = civilTwilightRise,
                BlueHREnds = blueHourRise,
                BlueHRDuration = MyDateTime.GetTimeDuration(res, durBlueHRiseDay),

                BlueHSStarts = blueHourSet,
                BlueHSEnds = civilTwilightSet,
                BlueHSDuration = MyDateTime.GetTimeDuration(res, durBlueHSetDay),

                Sunrise = MyDateTime.JD_To_LocalStringTime(yesterday.Rise, true),
                MorningStarts = goldenHourRise,
                MorningEnds = solarnoon,
                MorningDuration = MyDateTime.GetTimeDuration(res, durMorningDay),

                SolarNoon = MyDateTime.JD_To_LocalStringTime(yesterday.Transit, true),
                AfternoonStarts = solarnoon,
                AfternoonEnds = goldenHourSet,
                AfternoonDuration = MyDateTime.GetTimeDuration(res, durAfternoonDay),

                Sunset = MyDateTime.JD_To_LocalStringTime(yesterday.Set, true),
                FullDarknessStarts = fullDarknessStarts,
                FullDarknessEnds = fullDarknessEnds,
                FullDarknessDuration = MyDateTime.GetTimeDuration(res, durFullDarknessDay),

                Midnight = MyDateTime.JD_To_LocalStringTime(localMidnight, true),
            };
        }

    }
}
