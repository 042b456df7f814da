/*
 * Checks AstroModuleLibrary's Moon routines against worked values: ecliptic position, illuminated
 * fraction, apogee, new moon and a solar eclipse, each from a Julian Ephemeris Day or a lunation
 * number k. Other tests check results against their own definition. The longitude search is
 * checked by reading the longitude back, and rise, transit and set by recomputing the Moon's
 * altitude and hour angle at the times found. The eclipses of 2026 are found by scanning lunation
 * numbers through the year.
 */
using System;
using System.Collections.Generic;
using AstroModuleLibrary;
using Xunit;

namespace TheChronicle.Tests
{
    public class MoonTests
    {
        [Fact]
        public void MoonPositionMatchesMeeusExample47a()
        {
            // 1992 April 12, 0h TD: λ = 133.162655°, β = -3.229126°, Δ = 368409.7 km.
            AAMoon.EclipticPosition(2448724.5, out double lambda, out double beta, out double delta);
            // The longitude is checked through EclipticLongitude, which must agree with λ to
            // 0.000002°.
            Assert.Equal(133.162655, AAMoon.EclipticLongitude(2448724.5), 0.000002);
            Assert.Equal(-3.229126, beta, 0.000002);
            Assert.Equal(368409.7, delta, 0.1);
        }

        [Fact]
        public void IlluminatedFractionMatchesMeeusExample48a()
        {
            // The same instant: k = 0.6786, i = 69.0756°, χ = 285.0°; Δ in km.
            var d = MoonIlluminatedFraction.IlluminatedFractionOfTheMoon(2448724.5);
            Assert.Equal(0.6786, d.IlluminatedFractionK, 0.0001);
            Assert.Equal(69.0756, d.PhaseAngleI, 0.01);
            Assert.Equal(285.0, d.PositionAngleChi, 0.1);
            Assert.Equal(368409.7, d.DistanceEarthMoonDelta, 0.1);
        }

        [Fact]
        public void MoonLongitudeAfterFindsTheNextPassage()
        {
            double jd = 2448724.5;
            // At this instant λ is about 133.16°, so reaching 100° takes about 326.8° of motion,
            // roughly 25 days at 13.2° a day, which lies inside 20 to 27.3 days.
            double t = AAMoon.MoonLongitudeAfter(100, jd);
            Assert.InRange(t - jd, 20, 27.3);
            Assert.Equal(100, AAMoon.EclipticLongitude(t), 0.00001);
        }

        [Fact]
        public void ApogeeOfOctober1988MatchesMeeusExample50a()
        {
            // k = -148.5: JDE 2447442.3543, parallax 3240.679".
            List<MoonPerigeeApogeeDetails> events = MoonPerigeeApogee.GetAllPerigeeApogeeInTheRangeOfDates(2447435.5, 2447450.5,
                MoonPerigeeApogee.EventType.Apogees);
            MoonPerigeeApogeeDetails apogee = Assert.Single(events);
            Assert.False(apogee.IsPerigee);
            Assert.Equal(2447442.3543, apogee.TimeOfTruePerigeeApogeeJDE, 0.0001);
            // The parallax is in degrees; times 3600 gives arcseconds.
            Assert.Equal(3240.679, apogee.EquatorialHorizontalParallax * 3600, 0.001);
            Assert.Equal(405976.6, apogee.GeocentricDistanceEarthMoon, 1.0);
            // The semidiameter must equal 358473400 divided by the distance; 405976.6 km gives
            // about 883.0.
            Assert.Equal(358473400 / apogee.GeocentricDistanceEarthMoon, apogee.GeocentricMoonSemidiameter, 0.001);
            Assert.Equal(-148.5, MoonPerigeeApogee.LunationNumber(1988.75, false));
        }

        [Fact]
        public void MoonriseTransitAndSetAtKyiv()
        {
            // At the times found the Moon stands at h0 = 0.7275π - 0.5667° (rise, set) and on the
            // meridian (transit). Longitude west-positive.
            double jd = new AADate(2026, 3, 13, true).Julian(), longitude = -30.52, latitude = 50.45;
            // Rise, Transit and Set are hours after the JD of 0h that day, hence t = jd + hours/24
            // below.
            RiseTransitSetDetails d = AAMoon.GetMoonRiseTransitSet(jd, longitude, latitude);
            Assert.True(d.bRiseValid && d.bTransitValid && d.bSetValid);
            foreach (double hours in new[] { d.Rise, d.Transit, d.Set })
            {
                double t = jd + hours / 24;
                // The Moon's position takes TT, while the sidereal time takes the UT instant t.
                AAMoon.ApparentEquatorialPosition(DynamicalTime.UTC2TT(t), out double alpha, out double delta, out double distance);
                // Hour angle in degrees: sidereal time in hours times 15, minus the west-positive
                // longitude, minus the right ascension.
                double H = (Sidereal.ApparentGreenwichSiderealTime(t) * 15 - longitude - alpha) * Math.PI / 180;
                double phi = latitude * Math.PI / 180, dec = delta * Math.PI / 180;
                double altitude = Math.Asin(Math.Sin(phi) * Math.Sin(dec) + Math.Cos(phi) * Math.Cos(dec) * Math.Cos(H)) * 180 / Math.PI;
                if (hours == d.Transit)
                    Assert.Equal(0, Math.IEEERemainder(H * 180 / Math.PI, 360), 0.05);
                else
                    Assert.Equal(0.7275 * Math.Asin(6378.14 / distance) * 180 / Math.PI - 0.5667, altitude, 0.05);
            }
        }

        [Fact]
        public void NewMoonOfFebruary1977MatchesMeeusExample49a()
        {
            double k = MoonPhases.LunationNumber(1977.13, true);
            Assert.Equal(-283, k);
            Assert.Equal(2443192.65118, MoonPhases.TruePhase(k), 0.00001);
        }

        [Fact]
        public void PartialSolarEclipseOfMay1993MatchesMeeusExample54a()
        {
            SolarEclipseDetails d = Eclipses.CalculateSolar(-82);
            Assert.Equal(SolarEclipseDetails.Flags.PARTIAL_ECLIPSE, d.type);
            Assert.Equal(2449129.0979, d.TimeOfMaximumEclipse, 0.0001);
        }

        /// <summary>
        /// The eclipses of a year (date of maximum in TD, solar or not, kind), found as the app's
        /// EclipsesListAdapter finds them: lunation numbers of both kinds over the year, step 0.5.
        /// </summary>
        private static List<(long Month, long Day, bool Solar, int Type)> EclipsesOf(int year)
        {
            double from = new AADate(year, 1, 1, true).FractionalYear(), to = new AADate(year + 1, 1, 1, true).FractionalYear();
            // Both forms of LunationNumber, with true and with the default, are taken at each end,
            // and the outer value of each pair is kept.
            double start = Math.Min(MoonPhases.LunationNumber(from, true), MoonPhases.LunationNumber(from));
            double end = Math.Max(MoonPhases.LunationNumber(to, true), MoonPhases.LunationNumber(to));
            var result = new List<(long, long, bool, int)>();
            for (double k = start; k <= end; k += 0.5)
            {
                // A whole k gives a solar eclipse and k + 0.5 a lunar one; for negative halves k %
                // 1 is -0.5, which is still not 0.
                bool solar = k % 1 == 0;
                double jde;
                int type;
                if (solar)
                {
                    SolarEclipseDetails s = Eclipses.CalculateSolar(k);
                    (jde, type) = (s.TimeOfMaximumEclipse, (int)s.type);
                }
                else
                {
                    LunarEclipseDetails l = Eclipses.CalculateLunar(k);
                    (jde, type) = (l.TimeOfMaximumEclipse, (int)l.type);
                }
                AADate date = new AADate(jde, true);
                // A type of 0 means no eclipse at that k; maxima that fall outside the year, which
                // the widened span can include, are dropped.
                if (type != 0 && date.Year() == year)
                    result.Add((date.Month(), date.Day(), solar, type));
            }
            return result;
        }

        [Theory]
        [InlineData(2, 17, true, (int)(SolarEclipseDetails.Flags.ANNULAR_ECLIPSE | SolarEclipseDetails.Flags.CENTRAL_ECLIPSE))]
        [InlineData(3, 3, false, (int)LunarEclipseDetails.Flags.TOTAL_ECLIPSE)]
        [InlineData(8, 12, true, (int)(SolarEclipseDetails.Flags.TOTAL_ECLIPSE | SolarEclipseDetails.Flags.CENTRAL_ECLIPSE))]
        [InlineData(8, 28, false, (int)LunarEclipseDetails.Flags.PARTIAL_ECLIPSE)]
        public void EclipsesOf2026(long month, long day, bool solar, int type)
        {
            var eclipses = EclipsesOf(2026);
            // Each case checks one eclipse, and every case also requires the year's count to be 4.
            Assert.Equal(4, eclipses.Count);
            Assert.Contains((month, day, solar, type), eclipses);
        }
    }
}
