/*
 * Checks solar results of AstroModuleLibrary against worked values: apparent longitude, nutation
 * and obliquity, the instants of the 2026 equinoxes and solstices, and sunrise, sunset and
 * twilights at Kyiv.
 */
using System;
using AstroModuleLibrary;
using Xunit;

namespace TheChronicle.Tests
{
    public class SunTests
    {
        /// <summary>
        /// Turns a UT date and time into a Julian day through AADate, so expected instants can be
        /// compared in days; two minutes is then 2/1440 day.
        /// </summary>
        private static double UT(long y, long m, double d, double h, double mi) => new AADate(y, m, d, h, mi, 0, true).Julian();

        [Fact]
        public void SunPositionMatchesMeeusExample25b()
        {
            // 1992 Oct 13.0 TD: Θ = 199.907372° (the low-accuracy method of 25.a gives 199.90988°),
            // λ apparent = 199°54'21.818".
            double lambda = AASun.ApparentEclipticLongitude(2448908.5, false);
            Assert.Equal(199 + 54 / 60.0 + 21.818 / 3600, lambda, 0.0001);
            // Shifting λ by (15.908 − 20.539)/3600, that is adding 0.001286°, gives about
            // 199.90735°, which is within 0.01° of the low-accuracy 199.90988°.
            Assert.Equal(199.90988, lambda - (15.908 - 20.539) / 3600, 0.01);
        }

        [Fact]
        public void NutationMatchesMeeusExample22a()
        {
            // 1987 April 10, 0h TD.
            Assert.Equal(-3.788, Nutation.NutationInLongitude(2446895.5), 0.01);
            Assert.Equal(9.443, Nutation.NutationInObliquity(2446895.5), 0.01);
            // 23°26'27.407" is 23.440946°, and the 0.00001° tolerance is 0.036".
            Assert.Equal(23 + 26 / 60.0 + 27.407 / 3600, Nutation.MeanObliquityOfEcliptic(2446895.5), 0.00001);
        }

        [Fact]
        public void JuneSolstice1962MatchesMeeusExample27a()
        {
            Assert.Equal(2437837.39245, EquinoxesAndSolstices.NorthernSolstice(1962), 0.00002);
        }

        [Fact]
        public void EquinoxesAndSolsticesOf2026()
        {
            double minute = 1.0 / 1440;
            // These functions return dynamical time, so each result is turned into UTC before
            // comparing.
            Assert.Equal(UT(2026, 3, 20, 14, 46), DynamicalTime.TT2UTC(EquinoxesAndSolstices.NorthwardEquinox(2026)), 2 * minute);
            Assert.Equal(UT(2026, 6, 21, 8, 24), DynamicalTime.TT2UTC(EquinoxesAndSolstices.NorthernSolstice(2026)), 2 * minute);
            Assert.Equal(UT(2026, 9, 23, 0, 5), DynamicalTime.TT2UTC(EquinoxesAndSolstices.SouthwardEquinox(2026)), 2 * minute);
            Assert.Equal(UT(2026, 12, 21, 20, 50), DynamicalTime.TT2UTC(EquinoxesAndSolstices.SouthernSolstice(2026)), 2 * minute);
            // The CC3 search for λ = 90° lands on the same solstice.
            Assert.Equal(UT(2026, 6, 21, 8, 24), DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(90, UT(2026, 6, 1, 0, 0))), 2 * minute);
        }

        [Fact]
        public void SunriseAndSunsetAtKyivOnJune21st2026()
        {
            // NOAA reckoning: rise 01:45.9 UT, set 18:12.7 UT; the Sun stays above -18° all night.
            RiseTransitSetDetails d = AASun.GetSunRiseTransitSet(UT(2026, 6, 21, 0, 0), -30.52, 50.45, true);
            Assert.True(d.bRiseValid && d.bSetValid && d.bTwilightsValid);
            // Kyiv at 30.52° E is passed as longitude -30.52, so this call takes east as negative.
            // Rise and Set come back as UT hours: 01:45.9 is 1.765 h, each allowed 2/60 h.
            Assert.Equal(1 + 45.9 / 60, d.Rise, 2 / 60.0);
            Assert.Equal(18 + 12.7 / 60, d.Set, 2 / 60.0);
            Assert.True(d.CivilTwilightRise < d.Rise && d.Set < d.CivilTwilightSet && d.CivilTwilightSet < d.NauticalTwilightSet);
            // NaN marks the astronomical dawn that never comes while the Sun stays above -18°.
            Assert.True(double.IsNaN(d.AstronomicalTwilightRise));
        }
    }
}
