/*
 * Builds the Moon and Sun digests of the main screen from one local clock time. The time becomes a
 * Julian day, is shifted to UT with the zone offset plus any daylight-saving hour, and is handed
 * to the astronomy library. The results are turned back into local standard time and formatted
 * strings. The Moon's phase picture and name depend on where the moment falls among the lunation's
 * principal phases, and both digests take zodiac names and thumbnails from LocalData.
 */
using System;
using System.Linq;
using AndroidX.AppCompat.App;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using AstroModuleLibrary.Astrology.Enums;
using TheChronicle.Helpers;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    /// <summary>
    /// Fills the Moon and Sun blocks of the main screen for one local moment.
    /// </summary>
    class MoonDigestAdapter
    {
        /// <summary>
        /// Index = phase: 0 new moon, 2 first quarter, 4 full moon, 6 last quarter; the odd indexes
        /// are the crescent and gibbous phases between them. The phase-name array follows the
        /// same order.
        /// </summary>
        private static readonly int[] MoonPhaseImages = {
            Resource.Drawable.moon_phase_0, Resource.Drawable.moon_phase_1, Resource.Drawable.moon_phase_2,
            Resource.Drawable.moon_phase_3, Resource.Drawable.moon_phase_4, Resource.Drawable.moon_phase_5,
            Resource.Drawable.moon_phase_6, Resource.Drawable.moon_phase_7 };

        public static MoonDigest GetCurrentMoonDayInfo(AppCompatActivity activity,
                                                       DateTime localTime,
                                                       double localeTimeZoneOffset,
                                                       double longitude,
                                                       double latitude)
        {
            var res = activity.Resources;
            // ToJulian reads the clock fields as they stand, so the JD is on local time; at offset
            // 2 with daylight saving, ZoneOffset gives 3 hours to remove for UT.
            var jdInUt = AADate.UniversalFromStandard(ToJulian(localTime), ZoneOffset(localTime, localeTimeZoneOffset));

            var lunarDay = LunarDays.GetLunarDay(jdInUt, longitude, latitude);
            var phases = LunarPhases.GetMoonPhasesOnADate(jdInUt);

            // A principal phase that falls on the shown local day names the day; otherwise the
            // phase between two principal ones is shown, with the time of the next principal one.
            double dayStartUt = AADate.UniversalFromStandard(AADate.CivilMidnight(ToJulian(localTime)), ZoneOffset(localTime, localeTimeZoneOffset));
            // NextNewMoon is listed fifth so that a new moon at the end of the lunation is caught
            // too. (2 * i) % 8 maps the five entries to indexes 0, 2, 4, 6, 0.
            double[] principal = { phases.NewMoon, phases.FirstQuarter, phases.FullMoon, phases.LastQuarter, phases.NextNewMoon };
            int phaseIndex = -1;
            double phaseTime = 0;
            for (int i = 0; i < principal.Length; i++)
            {
                // The window runs 24 hours from the UT instant of local civil midnight; a
                // principal phase inside it makes phaseIndex even and sets phaseTime to that
                // phase's instant.
                if (principal[i] >= dayStartUt && principal[i] < dayStartUt + 1)
                {
                    phaseIndex = (2 * i) % 8;
                    phaseTime = principal[i];
                }
            }
            int nextIndex = phaseIndex;
            // Otherwise the first principal phase after now decides. Between the first quarter (1)
            // and the full moon (2), next is 2, so picture 3 is shown and nextIndex 4 names the
            // full moon; between the last quarter and the next new moon, next is 4, giving 7 and
            // 0.
            if (phaseIndex < 0)
            {
                int next = Array.FindIndex(principal, jd => jd > jdInUt);
                phaseIndex = 2 * next - 1;
                nextIndex = (2 * next) % 8;
                phaseTime = principal[next];
            }
            var phaseNames = res.GetStringArray(Resource.Array.moon_phase_names);
            // The phase time is today's principal phase or the next one, shown in local standard
            // time.
            string phaseDateTime = MyDateTime.DateJD_To_ShortStringDate(ToStandard(phaseTime, localeTimeZoneOffset));

            // The fraction is computed at the TT instant; 0.4567 shows as "45.7%", with the
            // decimal separator of the current culture.
            var illumination = MoonIlluminatedFraction.IlluminatedFractionOfTheMoon(DynamicalTime.UTC2TT(jdInUt));
            var riseSet = MoonRiseTransitSet.MoonRiseTransitSetOnADay(localTime);
            var moonInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(jdInUt, AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);
            // Sign ids start at 1, so sign 1 takes thumbnail 0; the same id picks the name from
            // LocalData.
            var moonSign = (byte)moonInfo.ZodiacalSign;

            // MoonAge is the time since the lunation's new moon. Picture and name share
            // phaseIndex, and MoonPhaseDTime adds the next phase's name only when no principal
            // phase falls today.
            return new MoonDigest
            {
                MoonImage = MoonPhaseImages[phaseIndex],
                DayNumber = lunarDay.Day.ToString(),
                DayStartEnd = MyDateTime.DateJD_To_ShortStringDate(ToStandard(lunarDay.DateOfBegin, localeTimeZoneOffset)) + " - " +
                              MyDateTime.DateJD_To_ShortStringDate(ToStandard(lunarDay.DateOfEnd, localeTimeZoneOffset)),
                MoonAge = MyDateTime.GetDayAndTimeDuration(res, jdInUt - phases.NewMoon, false),
                MoonPhase = phaseNames[phaseIndex],
                MoonPhaseDTime = nextIndex == phaseIndex ? phaseDateTime : $"{phaseNames[nextIndex]}: {phaseDateTime}",
                IlluminatedFractionK = (illumination.IlluminatedFractionK * 100).ToString("0.0") + "%",
                TimeRise = MyDateTime.JD_To_LocalStringTime(riseSet.Rise, false),
                TimeSet = MyDateTime.JD_To_LocalStringTime(riseSet.Set, false),
                TropicalZodiaImage = LocalData.ZodiacalSignsThumbIds[moonSign - 1],
                TropicalZodiacName = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == moonSign).Sign + $" ({ExtMethods.Degrees2String(moonInfo.PlanetPositionIntoZodiacalSign)})"
            };
        }

        public static SunDigest GetCurrentSolarDayInfo(AppCompatActivity activity, DateTime localTime)
        {
            var res = activity.Resources;
            double jdLocal = ToJulian(localTime);
            // Times come back as local standard-time Julian days, 0 when the event does not occur.
            var day = SunRiseTransitSet.SunRiseTransitSetOnADay(jdLocal, false);
            // The zodiac position uses GlobalLocation's offset, while the Sun's times above are
            // computed from the local-clock JD as it stands.
            var jdInUt = AADate.UniversalFromStandard(jdLocal, ZoneOffset(localTime, GlobalLocation.TimeZoneOffset));
            var sunInfo = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(jdInUt, AyanamsaFlags.TROPICAL, CelestialBodyEnum.Sun);
            var sunSign = (byte)sunInfo.ZodiacalSign;

            return new SunDigest
            {
                TimeRise = MyDateTime.JD_To_LocalStringTime(day.Rise, false),
                TimeSet = MyDateTime.JD_To_LocalStringTime(day.Set, false),
                DayDuration = MyDateTime.GetTimeDuration(res, day.DayDuration),
                TropicalZodiaImage = LocalData.ZodiacalSignsThumbIds[sunSign - 1],
                TropicalZodiacName = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == sunSign).Sign + $" ({ExtMethods.Degrees2String(sunInfo.PlanetPositionIntoZodiacalSign)})"
            };
        }

        private static double ToJulian(DateTime localTime)
        {
            // Only the clock fields are used and DateTime.Kind is ignored, so the result is a
            // local-clock Julian day that callers shift to UT.
            return new AADate(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, localTime.Second, true).Julian();
        }

        /// <summary>
        /// The standard offset plus an hour while the device zone keeps daylight saving time at
        /// that local moment, as GeoLocation counts it.
        /// </summary>
        private static double ZoneOffset(DateTime localTime, double timeZoneOffset)
        {
            // Example: offset 2 at a moment when the device zone keeps daylight saving gives 3.
            // The test uses the device's zone, not the chosen location's.
            return timeZoneOffset + (TimeZoneInfo.Local.IsDaylightSavingTime(localTime) ? 1 : 0);
        }

        private static double ToStandard(double jdUniversal, double timeZoneOffset)
        {
            // FromOADate counts days from the OLE Automation epoch, which lies at JD 2415018.5, so
            // JD 2415019.0 becomes OA date 0.5, noon of the epoch day. The daylight-saving test is
            // then made at that UT instant.
            DateTime utc = DateTime.SpecifyKind(DateTime.FromOADate(jdUniversal - 2415018.5), DateTimeKind.Utc);
            return AADate.StandardFromUniversal(jdUniversal, timeZoneOffset + (TimeZoneInfo.Local.IsDaylightSavingTime(utc) ? 1 : 0));
        }
    }
}
