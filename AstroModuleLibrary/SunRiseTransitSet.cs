/*
 * Finds the Sun's rise, transit and set for the observer given by GeoLocation, and for a single
 * day also its golden-hour, blue-hour and twilight moments, all as standard-time Julian dates.
 * Both methods turn the requested standard-time range into a universal-time range padded by a day
 * on each side. They query AASun.GetSunRiseTransitSet for each UT day and convert each event to
 * standard time with the offsets in force at that moment. Events outside the requested range are
 * dropped. The monthly method then groups the kept events by calendar day, and the daily method
 * keeps the last match of each kind.
 */
using System.Collections.Generic;
using AstroModuleLibrary.Astrology;

namespace AstroModuleLibrary
{
    class SunRiseTransitSet
    {

        /// <summary>
        /// One day of a month table. Day is the day of the month, Rise, Transit and Set are
        /// standard-time Julian dates or 0 when none fell on that day, and DayDuration is in hours.
        /// </summary>
        public struct RiseTransitSetOnAMonth
        {
            /// <summary>
            /// Internal, so only this class builds these values. this() zero-fills the struct
            /// before the auto-properties are set.
            /// </summary>
            internal RiseTransitSetOnAMonth(int Day, double Rise, double Transit, double Set, double DayDuration) : this()
            {
                this.Day = Day;
                this.Rise = Rise;
                this.Transit = Transit;
                this.Set = Set;
                this.DayDuration = DayDuration;
            }

            public int Day { get; private set; }
            public double Rise { get; private set; }
            public double Transit { get; private set; }
            public double Set { get; private set; }
            public double DayDuration { get; private set; }
        }

        /// <summary>
        /// Result for one day: the same fields as the monthly record, plus the dawn-side and
        /// dusk-side moments of golden hour, blue hour and civil, nautical and astronomical
        /// twilight. Each is a standard-time Julian date, or 0 when it was not found.
        /// </summary>
        public struct RiseTransitSetOnADay
        {
            internal RiseTransitSetOnADay(int Day, double Rise, double Transit, double Set, double DayDuration, double GoldenHourRise, double GoldenHourSet,
                double BlueHourRise, double BlueHourSet, double NauticalTwilightRise, double NauticalTwilightSet, double CivilTwilightRise, double CivilTwilightSet,
                double AstronomicalTwilightRise, double AstronomicalTwilightSet) : this()
            {
                this.Day = Day;
                this.Rise = Rise;
                this.Transit = Transit;
                this.Set = Set;
                this.DayDuration = DayDuration;

                this.GoldenHourRise = GoldenHourRise;
                this.GoldenHourSet = GoldenHourSet;
                this.BlueHourRise = BlueHourRise;
                this.BlueHourSet = BlueHourSet;
                this.NauticalTwilightRise = NauticalTwilightRise;
                this.NauticalTwilightSet = NauticalTwilightSet;
                this.CivilTwilightRise = CivilTwilightRise;
                this.CivilTwilightSet = CivilTwilightSet;
                this.AstronomicalTwilightRise = AstronomicalTwilightRise;
                this.AstronomicalTwilightSet = AstronomicalTwilightSet;
            }

            public int Day { get; private set; }

            public double Rise { get; private set; }
            public double Transit { get; private set; }
            public double Set { get; private set; }
            public double DayDuration { get; private set; }
            public double GoldenHourRise { get; private set; }
            public double GoldenHourSet { get; private set; }
            public double BlueHourRise { get; private set; }
            public double BlueHourSet { get; private set; }
            public double NauticalTwilightRise { get; private set; }
            public double NauticalTwilightSet { get; private set; }
            public double CivilTwilightRise { get; private set; }
            public double CivilTwilightSet { get; private set; }
            public double AstronomicalTwilightRise { get; private set; }
            public double AstronomicalTwilightSet { get; private set; }
        }

        // Возвращение списка время восхода, захода, кульминации и продолжительность дня за заданный месяц,
        // сгруппированного по каждому дню с учетом часового пояса
        // время указывается в стандартном времени.
        internal static List<RiseTransitSetOnAMonth> SunRiseTransitSetForGivenMonth(double JDStandardTimeA, bool bHighPrecision)
        {
            bool bAfterPapalReform = AADate.AfterPapalReform(JDStandardTimeA);
            AADate ldCurrentDate = new AADate(JDStandardTimeA, bAfterPapalReform);
            // The month length comes from the month of the input date, and the range runs that
            // many days from the first day of that month.
            JDStandardTimeA -= ldCurrentDate.Day() - 1;
            int daysInMonth = (int)ldCurrentDate.DaysInMonth();
            double JDStandardTimeB = JDStandardTimeA + daysInMonth;
            // The zone is looked up at each end separately, so the two UT bounds can use different
            // offsets when daylight saving changes within the month.
            GeoLocation geoLocationA = new GeoLocation(JDStandardTimeA);
            GeoLocation geoLocationB = new GeoLocation(JDStandardTimeB);
            double TZA = geoLocationA.TimeZoneOffset + geoLocationA.DaylightSavingTime;
            double TZB = geoLocationB.TimeZoneOffset + geoLocationB.DaylightSavingTime;
            // One day is taken off the start and added to the end before moving to civil midnight,
            // so UT days whose events land in the local month after the zone shift are still
            // scanned. For example, with TZ = +10 h, local 00:00 on day 1 is 14:00 UT on the
            // previous day.
            double JDUniversalStart = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeA, TZA) - 1);
            double JDUniversalEnd = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeB, TZB) + 1);
            // The standard-time bounds are also moved to civil midnight. Events are kept when they
            // fall between these two moments, with both ends included.
            JDStandardTimeA = AADate.CivilMidnight(JDStandardTimeA);
            JDStandardTimeB = AADate.CivilMidnight(JDStandardTimeB);
            // The coordinates at the month's start are used for every day of the scan.
            double Lon = geoLocationA.Longitude;
            double Lat = geoLocationA.Latitude;

            List<RiseTransitSetOnAMonth> listSunRiseTransitSet = new List<RiseTransitSetOnAMonth>();
            // There is one list per event kind. Each list grows in time order because j only
            // increases, and the grouping loop below depends on that order.
            List<double> listRise = new List<double>();
            List<double> listTransit = new List<double>();
            List<double> listSet = new List<double>();
            // j steps one whole day at a time from the start bound to the end bound.
            for (var j = JDUniversalStart; j <= JDUniversalEnd; j++)
            {
                RiseTransitSetDetails detail = AASun.GetSunRiseTransitSet(j, Lon, Lat, bHighPrecision);
                if (detail.bRiseValid)
                {
                    // The event time comes back as hours after j, so dividing by 24 gives the
                    // fraction of a day to add.
                    double RiseMoment = j + detail.Rise / 24.0;
                    GeoLocation geoLocation = new GeoLocation(RiseMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    // Uses the zone at the event itself, so an event after a daylight-saving
                    // switch gets the new offset.
                    double RiseMomentTZ = AADate.StandardFromUniversal(RiseMoment, TZ);
                    // Dropping events outside the local month lets the padded UT scan add no days
                    // of its own to the lists.
                    if (RiseMomentTZ >= JDStandardTimeA && RiseMomentTZ <= JDStandardTimeB)
                    {
                        listRise.Add(RiseMomentTZ);
                    }
                }

                if (detail.bTransitValid)
                {
                    double TransitMoment = j + detail.Transit / 24.0;
                    GeoLocation geoLocation = new GeoLocation(TransitMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    double TransitMomentTZ = AADate.StandardFromUniversal(TransitMoment, TZ);
                    if (TransitMomentTZ >= JDStandardTimeA && TransitMomentTZ <= JDStandardTimeB)
                    {
                        listTransit.Add(TransitMomentTZ);
                    }
                }

                if (detail.bSetValid)
                {
                    double SetMoment = j + detail.Set / 24.0;
                    GeoLocation geoLocation = new GeoLocation(SetMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    double SetMomentTZ = AADate.StandardFromUniversal(SetMoment, TZ);
                    if (SetMomentTZ >= JDStandardTimeA && SetMomentTZ <= JDStandardTimeB)
                    {
                        listSet.Add(SetMomentTZ);
                    }
                }
            }

            for (var d = 1; d <= daysInMonth; d++)
            {
                // 0 marks a missing event. It stays 0 when no event of that kind falls on day d,
                // as on days without a sunrise or sunset.
                double Rise = 0, Transit = 0, Set = 0;
                // Scans in time order and takes the first event dated day d. Reaching an event
                // dated after d stops the search with 0, so a day with no event is never filled
                // from the next day.
                for (var j = 0; j < listRise.Count; j++)
                {
                    AADate aaJD = new AADate(listRise[j], AADate.AfterPapalReform(listRise[j]));
                    if (aaJD.Day() == d) { Rise = listRise[j]; break; }
                    else if (aaJD.Day() > d) { Rise = 0; break; }
                }

                for (var j = 0; j < listTransit.Count; j++)
                {
                    AADate aaJD = new AADate(listTransit[j], AADate.AfterPapalReform(listTransit[j]));
                    if (aaJD.Day() == d) { Transit = listTransit[j]; break; }
                    else if (aaJD.Day() > d) { Transit = 0; break; }
                }

                for (var j = 0; j < listSet.Count; j++)
                {
                    AADate aaJD = new AADate(listSet[j], AADate.AfterPapalReform(listSet[j]));
                    if (aaJD.Day() == d) { Set = listSet[j]; break; }
                    else if (aaJD.Day() > d) { Set = 0; break; }
                }

                // The Julian-day difference times 24 gives hours; for example, 0.55 day becomes
                // 13.2 h. If Rise or Set is missing, the duration is 0.
                double dDayDuration = (Rise != 0 && Set != 0) ? (Set - Rise) * 24 : 0;

                // Days are added in order from 1 to daysInMonth, so the list index is day − 1.
                listSunRiseTransitSet.Add(new RiseTransitSetOnAMonth(d, Rise, Transit, Set, dDayDuration));
            }

            return listSunRiseTransitSet;
        }

        // Возвращение списка время восхода, захода, кульминации и продолжительность дня, времени рассвета и заката,
        // за заданный день, с учетом часового пояса
        // время указывается в стандартном времени
        internal static RiseTransitSetOnADay SunRiseTransitSetOnADay(double JDStandardTimeA, bool bHighPrecision)
        {
            bool bAfterPapalReform = AADate.AfterPapalReform(JDStandardTimeA);
            AADate ldCurrentDate = new AADate(JDStandardTimeA, bAfterPapalReform);
            int day = (int)ldCurrentDate.Day();
            // B is one day after the input moment. Both ends are moved to civil midnight below.
            double JDStandardTimeB = JDStandardTimeA + 1.0;
            GeoLocation geoLocationA = new GeoLocation(JDStandardTimeA);
            GeoLocation geoLocationB = new GeoLocation(JDStandardTimeB);
            double TZA = geoLocationA.TimeZoneOffset + geoLocationA.DaylightSavingTime;
            double TZB = geoLocationB.TimeZoneOffset + geoLocationB.DaylightSavingTime;
            // Padded by a day on each side, as in the monthly method, so the UT days that hold
            // this local day's dawns and dusks are scanned.
            double JDUniversalStart = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeA, TZA) - 1);
            double JDUniversalEnd = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeB, TZB) + 1);
            JDStandardTimeA = AADate.CivilMidnight(JDStandardTimeA);
            JDStandardTimeB = AADate.CivilMidnight(JDStandardTimeB);
            double Lon = geoLocationA.Longitude;
            double Lat = geoLocationA.Latitude;
            // The day's solar noon (Lon is west-positive): its dawns are taken from the half day
            // before it and its dusks from the half day after, so a twilight across midnight stays
            // with its own day.
            double Noon = JDStandardTimeA + 0.5 + Lon / 360 + TZA / 24;
            // All values start at 0, which stands for not found. A value keeps 0 if no scanned day
            // supplied a moment inside its window.
            double Rise = 0, Transit = 0, Set = 0, Duration = 0, GoldenHourRise = 0, GoldenHourSet = 0, BlueHourRise = 0, BlueHourSet = 0,
                NauticalTwilightRise = 0, NauticalTwilightSet = 0, CivilTwilightRise = 0, CivilTwilightSet = 0, AstronomicalTwilightRise = 0, AstronomicalTwilightSet = 0;

            for (var j = JDUniversalStart; j <= JDUniversalEnd; j++)
            {
                RiseTransitSetDetails detail = AASun.GetSunRiseTransitSet(j, Lon, Lat, bHighPrecision);
                if (detail.bRiseValid)
                {
                    double RiseMoment = j + detail.Rise / 24.0;
                    GeoLocation geoLocation = new GeoLocation(RiseMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    RiseMoment = AADate.StandardFromUniversal(RiseMoment, TZ);
                    // Each UT day that yields an in-range rise overwrites Rise, so the last one
                    // found in scan order is kept; Transit and Set work the same way.
                    if (RiseMoment >= JDStandardTimeA && RiseMoment <= JDStandardTimeB)
                    {
                        Rise = RiseMoment;
                    }
                }

                if (detail.bTransitValid)
                {
                    double TransitMoment = j + detail.Transit / 24.0;
                    GeoLocation geoLocation = new GeoLocation(TransitMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    TransitMoment = AADate.StandardFromUniversal(TransitMoment, TZ);
                    if (TransitMoment >= JDStandardTimeA && TransitMoment <= JDStandardTimeB)
                    {
                        Transit = TransitMoment;
                    }
                }

                if (detail.bSetValid)
                {
                    double SetMoment = j + detail.Set / 24.0;
                    GeoLocation geoLocation = new GeoLocation(SetMoment);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    SetMoment = AADate.StandardFromUniversal(SetMoment, TZ);
                    if (SetMoment >= JDStandardTimeA && SetMoment <= JDStandardTimeB)
                    {
                        Set = SetMoment;
                    }
                }

                 // When bTwilightsValid is false for a UT day, none of that day's eight golden,
                 // blue or twilight values are examined.
                 if (detail.bTwilightsValid)
                {
                    // Each of these uses the zone offset at its own moment, like rise and set.
                    double goldenHourRise = j + detail.GoldenHourRise / 24.0;
                    GeoLocation geoLocation = new GeoLocation(goldenHourRise);
                    double TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    goldenHourRise = AADate.StandardFromUniversal(goldenHourRise, TZ);
                    // Dawn-side moments are kept in the half day before Noon, [Noon − 0.5, Noon),
                    // and dusk-side moments in [Noon, Noon + 0.5). With noon at 12:00 these
                    // windows run from 00:00 to 24:00 of the day.
                    if (goldenHourRise >= Noon - 0.5 && goldenHourRise < Noon)
                    {
                        GoldenHourRise = goldenHourRise;
                    }

                    double goldenHourSet = j + detail.GoldenHourSet / 24.0;
                    geoLocation = new GeoLocation(goldenHourSet);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    goldenHourSet = AADate.StandardFromUniversal(goldenHourSet, TZ);
                    // The two half-open windows meet at Noon, so a moment exactly at noon counts
                    // only on the dusk side.
                    if (goldenHourSet >= Noon && goldenHourSet < Noon + 0.5)
                    {
                        GoldenHourSet = goldenHourSet;
                    }

                    double blueHourRise = j + detail.BlueHourRise / 24.0;
                    geoLocation = new GeoLocation(blueHourRise);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    blueHourRise = AADate.StandardFromUniversal(blueHourRise, TZ);
                    if (blueHourRise >= Noon - 0.5 && blueHourRise < Noon)
                    {
                        BlueHourRise = blueHourRise;
                    }

                    double blueHourSet = j + detail.BlueHourSet / 24.0;
                    geoLocation = new GeoLocation(blueHourSet);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    blueHourSet = AADate.StandardFromUniversal(blueHourSet, TZ);
                    if (blueHourSet >= Noon && blueHourSet < Noon + 0.5)
                    {
                        BlueHourSet = blueHourSet;
                    }

                    double civilTwilightRise = j + detail.CivilTwilightRise / 24.0;
                    geoLocation = new GeoLocation(civilTwilightRise);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    civilTwilightRise = AADate.StandardFromUniversal(civilTwilightRise, TZ);
                    if (civilTwilightRise >= Noon - 0.5 && civilTwilightRise < Noon)
                    {
                        CivilTwilightRise = civilTwilightRise;
                    }

                    double civilTwilightSet = j + detail.CivilTwilightSet / 24.0;
                    geoLocation = new GeoLocation(civilTwilightSet);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    civilTwilightSet = AADate.StandardFromUniversal(civilTwilightSet, TZ);
                    if (civilTwilightSet >= Noon && civilTwilightSet < Noon + 0.5)
                    {
                        CivilTwilightSet = civilTwilightSet;
                    }

                    double nauticalTwilightRise = j + detail.NauticalTwilightRise / 24.0;
                    geoLocation = new GeoLocation(nauticalTwilightRise);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    nauticalTwilightRise = AADate.StandardFromUniversal(nauticalTwilightRise, TZ);
                    if (nauticalTwilightRise >= Noon - 0.5 && nauticalTwilightRise < Noon)
                    {
                        NauticalTwilightRise = nauticalTwilightRise;
                    }

                    double nauticalTwilightSet = j + detail.NauticalTwilightSet / 24.0;
                    geoLocation = new GeoLocation(nauticalTwilightSet);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    nauticalTwilightSet = AADate.StandardFromUniversal(nauticalTwilightSet, TZ);
                    if (nauticalTwilightSet >= Noon && nauticalTwilightSet < Noon + 0.5)
                    {
                        NauticalTwilightSet = nauticalTwilightSet;
                    }

                    double astronomicalTwilightRise = j + detail.AstronomicalTwilightRise / 24.0;
                    geoLocation = new GeoLocation(astronomicalTwilightRise);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    astronomicalTwilightRise = AADate.StandardFromUniversal(astronomicalTwilightRise, TZ);
                    if (astronomicalTwilightRise >= Noon - 0.5 && astronomicalTwilightRise < Noon)
                    {
                        AstronomicalTwilightRise = astronomicalTwilightRise;
                    }

                    double astronomicalTwilightSet = j + detail.AstronomicalTwilightSet / 24.0;
                    geoLocation = new GeoLocation(astronomicalTwilightSet);
                    TZ = geoLocation.TimeZoneOffset + geoLocation.DaylightSavingTime;
                    astronomicalTwilightSet = AADate.StandardFromUniversal(astronomicalTwilightSet, TZ);
                    if (astronomicalTwilightSet >= Noon && astronomicalTwilightSet < Noon + 0.5)
                    {
                        AstronomicalTwilightSet = astronomicalTwilightSet;
                    }
                }
            }

            // The result is in hours. If Rise or Set was not found, the duration stays 0.
            if (Rise != 0 && Set != 0) Duration = (Set - Rise) * 24;

            // Day comes from the input date, not from the events found, so it names the requested
            // day even when every time is 0.
            return new RiseTransitSetOnADay(day, Rise, Transit, Set, Duration, GoldenHourRise, GoldenHourSet, BlueHourRise, BlueHourSet,
                NauticalTwilightRise, NauticalTwilightSet, CivilTwilightRise, CivilTwilightSet, AstronomicalTwilightRise, AstronomicalTwilightSet);
        }
    }
}
