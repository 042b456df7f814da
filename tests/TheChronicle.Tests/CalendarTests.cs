/*
 * Checks AstroModuleLibrary's calendar arithmetic against fixed values. AADate turns a year, month
 * and fractional day into a Julian Day and back, and the Easter and JewishCalendar routines give
 * feast dates. DynamicalTime converts between UTC and TT, and DaysInMonth gives month lengths. The
 * bool passed with each date picks Gregorian (true) or Julian (false) rules, and every check
 * compares within a stated precision.
 */
using System;
using AstroModuleLibrary;
using Xunit;

namespace TheChronicle.Tests
{
    /// <summary>
    /// Worked examples of Meeus, Astronomical Algorithms (2nd ed.), ch. 7-10, and known dates.
    /// </summary>
    public class CalendarTests
    {
        [Fact]
        public void JulianDayOfSputnikLaunchAndBack()
        {
            // Example 7.a: 1957 October 4.81 is JD 2436116.31.
            Assert.Equal(2436116.31, new AADate(1957, 10, 4.81, true).Julian(), 6);

            // Reading JD 2436116.31 back, its day fraction .81 is 19.44 h, that is 19 h 26.4 min,
            // so 19:26:24, with the second checked to one decimal.
            AADate date = new AADate(2436116.31, true);
            Assert.Equal((1957L, 10L, 4L, 19L, 26L), (date.Year(), date.Month(), date.Day(), date.Hour(), date.Minute()));
            Assert.Equal(24, date.Second(), 1);
            Assert.Equal(DayOfWeek.Friday, date.DayOfWeek());
        }

        [Theory]
        [InlineData(333, 1, 27.5, false, 1842713.0)]   // example 7.b
        [InlineData(-1000, 7, 12.5, false, 1356001.0)] // table 7.a
        public void JulianDayOfOtherDates(long year, long month, double day, bool gregorian, double jd)
        {
            Assert.Equal(jd, new AADate(year, month, day, gregorian).Julian(), 6);
            AADate back = new AADate(jd, gregorian);
            // Day() is whole, so the fractional day is truncated for the comparison, 27.5 giving
            // 27; the year -1000 counts astronomically and is 1001 BC.
            Assert.Equal((year, month, (long)day), (back.Year(), back.Month(), back.Day()));
        }

        [Theory]
        [InlineData(1991, 3, 31)]
        public void GregorianEaster(long year, long month, long day)
        {
            EasterDetails easter = Easter.Calculate(year, true);
            Assert.Equal((month, day), (easter.Month, easter.Day));
        }

        [Theory]
        [InlineData(179, 4, 12)]
        public void JulianEaster(long year, long month, long day)
        {
            EasterDetails easter = Easter.Calculate(year, false);
            Assert.Equal((month, day), (easter.Month, easter.Day));
        }

        [Fact]
        public void OrthodoxEasterInTheGregorianCalendar()
        {
            // The Orthodox date comes back as a Julian Day, which is read here with Gregorian
            // rules.
            AADate date = new AADate(Easter.DateOfOrthodoxEasterForNewCalendar(2026), true);
            Assert.Equal((4L, 12L, DayOfWeek.Sunday), (date.Month(), date.Day(), date.DayOfWeek()));
        }

        [Theory]
        [InlineData(1990, 4, 10)]
        [InlineData(2026, 4, 2)]
        public void Pesach(long year, long month, long day)
        {
            CalendarDate pesach = JewishCalendar.DateOfPesach(year, true);
            Assert.Equal((month, day), (pesach.Month, pesach.Day));
        }

        [Theory]
        [InlineData(1977, 2, 18, 48.2)]   // example 10.a
        [InlineData(1900, 1, 1, -2.8)]
        public void DeltaT(long year, long month, long day, double seconds)
        {
            double jd = new AADate(year, month, day, true).Julian();
            // UTC2TT minus the JD is ΔT in days; times 86400 gives seconds, compared at zero
            // decimals, so 48.2 must come out as 48.
            Assert.Equal(seconds, (DynamicalTime.UTC2TT(jd) - jd) * 86400, 0);
            Assert.Equal(jd, DynamicalTime.TT2UTC(DynamicalTime.UTC2TT(jd)), 8);
        }

        [Theory]
        [InlineData(2024, 2, 29)]
        [InlineData(1900, 2, 28)]
        [InlineData(2026, 4, 30)]
        public void DaysInMonth(long year, long month, long days)
        {
            // 1900 is divisible by 100 but not by 400, so its February has 28 days; 2024 has 29.
            Assert.Equal(days, new AADate(year, month, 1, true).DaysInMonth());
        }
    }
}
