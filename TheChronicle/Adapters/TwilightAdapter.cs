/*
 * Works out, for one local date and time, which phase of daylight or twilight is current and the
 * start, end and length of each phase of that day. One static method does all the work. It turns
 * the local time into a Julian day and asks the astronomy library for the Sun's rise, transit, set
 * and twilight instants for that day and the next. It then places the current moment by nested
 * comparisons and gets each duration in hours by subtracting two Julian days and multiplying by
 * 24. The activity is used only for its Resources, and no state is kept between calls.
 */
using System;
using AndroidX.AppCompat.App;
using TheChronicle.Models;
using TheChronicle.Helpers;

namespace TheChronicle.Adapters
{
    /// <summary>
    /// Has no fields and only a static method, so it is called without creating an instance.
    /// </summary>
    class TwilightAdapter
    {
        /// <summary>
        /// Builds all of the day's twilight figures from one pair of rise/transit/set results: the
        /// given day and the day after.
        /// </summary>
        public static TwilightDigest GetTwilightDigest(AppCompatActivity activity, DateTime localTime)
        {

            // Every GetTimeDuration call below receives res, which it uses to turn an hour count
            // into display text.
            Android.Content.Res.Resources res = activity.Resources;
            // The local time is taken as a Gregorian date, since the final argument is always
            // true.
            AstroModuleLibrary.AADate jdLocalTime = new AstroModuleLibrary.AADate(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, localTime.Second, true);
            // The phase test below compares this Julian day directly against the library's event
            // values for today.
            double localJDNow = jdLocalTime.Julian();

            // Today's events bound the phase test and every daytime duration.
            AstroModuleLibrary.SunRiseTransitSet.RiseTransitSetOnADay today = AstroModuleLibrary.SunRiseTransitSet.SunRiseTransitSetOnADay(localJDNow, true);
            // This is the same value as localJDNow + 1, so it asks for the following day. Its
            // events are used only where the night runs past midnight: the end of full darkness
            // and the midpoint used for Midnight.
            AstroModuleLibrary.SunRiseTransitSet.RiseTransitSetOnADay tomorrow = AstroModuleLibrary.SunRiseTransitSet.SunRiseTransitSetOnADay(jdLocalTime.Julian() + 1, true);

            // Both variables hold Android resource ids, not a colour or a text, and they are
            // copied as they are into the digest.
            int colorIndicator = 0;
            int currentLightName = 0;
            // Night is outside astronomical twilight. The other branches nest inward. A depth the Sun
            // does not reach tonight (0: a white night) bounds nothing: its dawn is taken as -inf and
            // its dusk as +inf. A time that fits none of them leaves 0 for both the colour and the name.
            Func<double, double, double> orElse = (jd, none) => jd > 0 ? jd : none;
            // For example, if there is no astronomical twilight (value 0), astroRise becomes -inf
            // and astroSet +inf. The night test below can then never be true, and the check falls
            // through to the astronomical band.
            double astroRise = orElse(today.AstronomicalTwilightRise, double.NegativeInfinity), astroSet = orElse(today.AstronomicalTwilightSet, double.PositiveInfinity);
            double nauticalRise = orElse(today.NauticalTwilightRise, double.NegativeInfinity), nauticalSet = orElse(today.NauticalTwilightSet, double.PositiveInfinity);
            double civilRise = orElse(today.CivilTwilightRise, double.NegativeInfinity), civilSet = orElse(today.CivilTwilightSet, double.PositiveInfinity);
            // For example, at 01:00 with astronomical twilight starting at 04:10, localJDNow <
            // astroRise holds and the row reads as night.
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
            else if ((localJDNow >= civilRise && localJDNow < today.Rise) ||
              (localJDNow > today.Set && localJDNow <= civilSet))
            {
                colorIndicator = Resource.Color.fabcoloramdawn;
                currentLightName = Resource.String.my_twilight_TwilightName_CivilTwilight;      //CIVIL TWILIGHT
            }
            else if ((localJDNow >= today.Rise && localJDNow < today.GoldenHourRise) ||
            (localJDNow > today.GoldenHourSet && localJDNow <= today.Set))
            {
                // The golden-hour band covers sunrise to GoldenHourRise in the morning and
                // GoldenHourSet to sunset in the evening. The daytime left between those two
                // instants is split at the transit by the two branches below.
                colorIndicator = Resource.Color.fabcolordayisgone;
                currentLightName = Resource.String.my_twilight_TwilightName_GoldenHour;         // GOLDEN HOUR
            }
            else if (localJDNow >= today.GoldenHourRise && localJDNow < today.Transit)
            {
                // The forenoon and afternoon branches use the same colour and differ only in their
                // name, with the split at today.Transit.
                colorIndicator = Resource.Color.fabcolordayisgone2;
                currentLightName = Resource.String.my_twilight_TwilightName_MinusnoonGoldenHour;                        // FORENOON GOLDEN HOUR
            }
            else if (localJDNow >= today.Transit && localJDNow < today.GoldenHourSet)
            {
                colorIndicator = Resource.Color.fabcolordayisgone2;
                currentLightName = Resource.String.my_twilight_TwilightName_AfternoonGoldenHour;                        // AFTERNOON GOLDEN HOUR
            }

            /* Local times of the day's events */
            string sunrise = MyDateTime.JD_To_LocalStringTime(today.Rise);
            // These strings are reused in several digest fields, so the end of one phase and the
            // start of the next always show the same text.
            string solarnoon = MyDateTime.JD_To_LocalStringTime(today.Transit);
            string sunset = MyDateTime.JD_To_LocalStringTime(today.Set);
            string astronomicalTwilightSet = MyDateTime.JD_To_LocalStringTime(today.AstronomicalTwilightSet);
            string nauticalTwilightRise = MyDateTime.JD_To_LocalStringTime(today.NauticalTwilightRise);
            string nauticalTwilightSet = MyDateTime.JD_To_LocalStringTime(today.NauticalTwilightSet);
            string civilTwilightRise = MyDateTime.JD_To_LocalStringTime(today.CivilTwilightRise);
            string civilTwilightSet = MyDateTime.JD_To_LocalStringTime(today.CivilTwilightSet);
            string goldenHourRise = MyDateTime.JD_To_LocalStringTime(today.GoldenHourRise);
            string goldenHourSet = MyDateTime.JD_To_LocalStringTime(today.GoldenHourSet);
            string blueHourRise = MyDateTime.JD_To_LocalStringTime(today.BlueHourRise);
            string blueHourSet = MyDateTime.JD_To_LocalStringTime(today.BlueHourSet);

            /* FullDarkness - from the end of the darkest twilight of today to its start tomorrow */
            double durFullDarknessDay = 0;
            // Both are always replaced below, because the chain of checks ends in an else.
            string fullDarknessStarts = "";
            string fullDarknessEnds = "";
            // Darkness runs from the deepest twilight set tonight to the same twilight's rise
            // tomorrow. Each check falls back to a shallower level when the deeper one yields 0.
            // For example, 22:30 to 03:30 gives 5 h.
            if (tomorrow.AstronomicalTwilightRise > 0 && today.AstronomicalTwilightSet > 0)
            {
                // Tomorrow's morning rise is used rather than today's, because today's morning
                // twilight came before tonight's set and would give a negative span.
                durFullDarknessDay = (tomorrow.AstronomicalTwilightRise - today.AstronomicalTwilightSet) * 24;
                fullDarknessStarts = astronomicalTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.AstronomicalTwilightRise);
            }
            else if (tomorrow.NauticalTwilightRise > 0 && today.NauticalTwilightSet > 0)
            {
                durFullDarknessDay = (tomorrow.NauticalTwilightRise - today.NauticalTwilightSet) * 24;
                fullDarknessStarts = nauticalTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.NauticalTwilightRise);
            }
            else if (tomorrow.CivilTwilightRise > 0 && today.CivilTwilightRise > 0)
            {
                // At this level darkness starts at tonight's end of civil twilight and ends at
                // tomorrow's start of civil twilight.
                durFullDarknessDay = (tomorrow.CivilTwilightRise - today.CivilTwilightSet) * 24;
                fullDarknessStarts = civilTwilightSet;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.CivilTwilightRise);
            }
            else
            {
                // Used when no twilight level is available, such as near the poles; here darkness
                // is simply sunset to the next sunrise.
                durFullDarknessDay = (tomorrow.Rise - today.Set) * 24;
                fullDarknessStarts = sunset;
                fullDarknessEnds = MyDateTime.JD_To_LocalStringTime(tomorrow.Rise);
            }

            /* Astronomical Twilight Rise */
            double durAstronTRiseDay = 0;
            // Morning astronomical twilight lasts from its own start to the start of nautical
            // twilight. For example, 04:10 to 04:50 gives 40/60 ≈ 0.67 h. If either boundary is 0,
            // the duration stays 0.
            if (today.NauticalTwilightRise > 0 && today.AstronomicalTwilightRise > 0)
            {
                durAstronTRiseDay = (today.NauticalTwilightRise - today.AstronomicalTwilightRise) * 24;
            }
            /* Astronomical Twilight Set */
            double durAstronTSetDay = 0;
            // Each band from here on is the gap between two neighbouring boundaries and is
            // computed only when both are nonzero. If a boundary is missing, the band keeps 0
            // hours.
            if (today.AstronomicalTwilightSet > 0 && today.NauticalTwilightSet > 0)
            {
                durAstronTSetDay = (today.AstronomicalTwilightSet - today.NauticalTwilightSet) * 24;
            }
            /* Nautical Twilight Rise */
            double durNauticalTRiseDay = 0;
            if (today.CivilTwilightRise > 0 && today.NauticalTwilightRise > 0)
            {
                durNauticalTRiseDay = (today.CivilTwilightRise - today.NauticalTwilightRise) * 24;
            }
            /*  Nautical Twilight Set*/
            double durNauticalTSetDay = 0;
            if (today.NauticalTwilightSet > 0 && today.CivilTwilightSet > 0)
            {
                durNauticalTSetDay = (today.NauticalTwilightSet - today.CivilTwilightSet) * 24;
            }
            /* Twilight Rise */
            double durTwilightRiseDay = 0;
            // Civil twilight in the morning ends at sunrise, and in the evening it starts at
            // sunset, so Rise and Set bound these two spans.
            if (today.Rise > 0 && today.CivilTwilightRise > 0)
            {
                durTwilightRiseDay = (today.Rise - today.CivilTwilightRise) * 24;
            }
            /* Twilight Set */
            double durTwilightSetDay = 0;
            if (today.CivilTwilightSet > 0 && today.Set > 0)
            {
                durTwilightSetDay = (today.CivilTwilightSet - today.Set) * 24;
            }
            /* Golden Hour Rise */
            double durGoldenHRiseDay = 0;
            // Morning golden hour is measured from BlueHourRise to GoldenHourRise, so it starts
            // where the blue hour ends. The evening span mirrors this, from GoldenHourSet to
            // BlueHourSet.
            if (today.GoldenHourRise > 0 && today.BlueHourRise > 0)
            {
                durGoldenHRiseDay = (today.GoldenHourRise - today.BlueHourRise) * 24;
            }
            /* Golden Hour Set */
            double durGoldenHSetDay = 0;
            if (today.BlueHourSet > 0 && today.GoldenHourSet > 0)
            {
                durGoldenHSetDay = (today.BlueHourSet - today.GoldenHourSet) * 24;
            }
            /* Blue Hour Rise */
            double durBlueHRiseDay = 0;
            // The blue hour lies between the start of civil twilight and BlueHourRise in the
            // morning. In the evening it lies between BlueHourSet and CivilTwilightSet.
            if (today.BlueHourRise > 0 && today.CivilTwilightRise > 0)
            {
                durBlueHRiseDay = (today.BlueHourRise - today.CivilTwilightRise) * 24;
            }
            /* Blue Hour Set */
            double durBlueHSetDay = 0;
            if (today.CivilTwilightSet > 0 && today.BlueHourSet > 0)
            {
                durBlueHSetDay = (today.CivilTwilightSet - today.BlueHourSet) * 24;
            }
            /* Morning */
            double durMorningDay = 0;
            // Morning here runs from the end of the golden hour to solar noon, and afternoon runs
            // from noon to the evening golden hour, so the two meet at the transit.
            if (today.Transit > 0 && today.GoldenHourRise > 0)
            {
                durMorningDay = (today.Transit - today.GoldenHourRise) * 24;
            }
            /* Afternoon */
            double durAfternoonDay = 0;
            if (today.GoldenHourSet > 0 && today.Transit > 0)
            {
                durAfternoonDay = (today.GoldenHourSet - today.Transit) * 24;
            }

            /* MIDNIGHT */
            double localMidnight = today.Set + (tomorrow.Rise - today.Set) / 2;

            /* Night Duration */
            double durNightHour = AstroModuleLibrary.DateTransformation.DHHour(24 - today.DayDuration);
            // The hour part comes from 24 minus the day length, and the minute part from 60 minus
            // DHMin of the day length. HMSDH joins the two parts back into one value before
            // formatting.
            double durNightMin = 60 - AstroModuleLibrary.DateTransformation.DHMin(today.DayDuration);

            // Evening fields run from the shallower boundary to the deeper one. For example,
            // AstronomicalTSStarts is the nautical set and AstronomicalTSEnds is the astronomical
            // set, so a row always reads forward in time. Sunrise, SolarNoon, Sunset and Midnight
            // pass true as a second argument, unlike the phase boundaries. Midnight is the
            // midpoint between today's sunset and tomorrow's sunrise, not clock midnight.
            return new TwilightDigest
            {
                ColorIndicator = colorIndicator,
                CurrentLightName = currentLightName,
                DaylightDuration = MyDateTime.GetTimeDuration(res, today.DayDuration),
                NightDuration = MyDateTime.GetTimeDuration(res, AstroModuleLibrary.DateTransformation.HMSDH(durNightHour, durNightMin, 0)),

                AstronomicalTRStarts = MyDateTime.JD_To_LocalStringTime(today.AstronomicalTwilightRise),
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

                Sunrise = MyDateTime.JD_To_LocalStringTime(today.Rise, true),
                MorningStarts = goldenHourRise,
                MorningEnds = solarnoon,
                MorningDuration = MyDateTime.GetTimeDuration(res, durMorningDay),

                SolarNoon = MyDateTime.JD_To_LocalStringTime(today.Transit, true),
                AfternoonStarts = solarnoon,
                AfternoonEnds = goldenHourSet,
                AfternoonDuration = MyDateTime.GetTimeDuration(res, durAfternoonDay),

                Sunset = MyDateTime.JD_To_LocalStringTime(today.Set, true),
                FullDarknessStarts = fullDarknessStarts,
                FullDarknessEnds = fullDarknessEnds,
                FullDarknessDuration = MyDateTime.GetTimeDuration(res, durFullDarknessDay),

                Midnight = MyDateTime.JD_To_LocalStringTime(localMidnight, true),
            };
        }

    }
}
