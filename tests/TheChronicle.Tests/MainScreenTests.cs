using System;
using System.Globalization;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class MainScreenTests
    {
        // Kyiv (the place at a first start), times in the device zone (UTC); checked against a NOAA-style
        // sunrise and a short lunar theory: new moon 2026-12-09 00:52 UT, Sun at 261.5°. The days stepped to lie
        // before 2026-12-14 (a step onto today returns to the live clock); their moonrises and moonsets checked against
        // an independent ephemeris: 11 Dec set 15:37:17, 12 Dec rise 08:33:40 and set 16:46:46 UT (lunar days 4 and 5).
        [Fact]
        public void ChosenMomentShowsMoonAndSunThenDaysStepAndNowReturns()
        {
            using var app = new AppHost();
            string s = app.Run("wait 6000\ntap txtDatePicker\ndate 2026 12 13\ntap txtTimePicker\ntime 12 00\nwait 300\nscreen");
            Assert.Contains("txtTimePicker [TextView] \"12:00:00\u202fPM\"", s);
            Assert.Contains("txtDayNumber [TextView] \"6\"", s);
            Assert.Contains("txtLunarPeriodDuration [TextView] \"12/13/26 8:55\u202fAM - 12/14/26 9:12\u202fAM\"", s);
            Assert.Contains("txtMoonAge [TextView] \"4d 11h:08m\"", s);
            Assert.Contains("txtMoonPhase [TextView] \"Waxing crescent\"", s);
            Assert.Contains("txtSunRise [TextView] \"5:50\u202fAM\"", s);
            Assert.Contains("txtSunSet [TextView] \"1:53\u202fPM\"", s);
            Assert.Contains("txtSunZSignName [TextView] \"Sagittarius (21°", s);
            Assert.Contains("txtMoonRise [TextView] \"8:55\u202fAM\"", s);
            Assert.Contains("txtMoonSet [TextView] \"5:57\u202fPM\"", s);
            Assert.Contains("txtMoonZSignName [TextView] \"Aquarius (9°", s);

            s = app.Run("tap btnSubtractDay\nwait 300\nscreen");
            Assert.Contains("txtDatePicker [TextView] \"December 12, 2026\"", s);
            Assert.Contains("txtDayNumber [TextView] \"5\"", s);
            Assert.Contains("txtMoonSet [TextView] \"4:46\u202fPM\"", s);
            s = app.Run("fling llMoonContainer right\nwait 300\nscreen");
            Assert.Contains("txtDatePicker [TextView] \"December 11, 2026\"", s);
            Assert.Contains("txtDayNumber [TextView] \"4\"", s);
            Assert.Contains("txtMoonSet [TextView] \"3:37\u202fPM\"", s);
            s = app.Run("fling llMoonContainer left\nwait 300\nscreen");
            Assert.Contains("txtDatePicker [TextView] \"December 12, 2026\"", s);
            Assert.Contains("txtDayNumber [TextView] \"5\"", s);
            Assert.Contains("txtMoonRise [TextView] \"8:33\u202fAM\"", s);

            // Before the reform the lunar day's dates stay Gregorian, as the picked date is: 10 March 1500 is the
            // Julian 29 February (moonrises 9 Mar 04:39:27, 10 Mar 05:00:00 UT, same ephemeris).
            s = app.Run("tap txtDatePicker\ndate 1500 3 10\nwait 300\nscreen");
            Assert.Contains("txtLunarPeriodDuration [TextView] \"3/9/00 4:39\u202fAM - 3/10/00 5:00\u202fAM\"", s);

            s = app.Run("fling llMoonContainer down\nwait 500\nscreen");
            Assert.Contains("txtDatePicker [TextView] \"" + DateTime.Now.ToString("MMMM d, yyyy", CultureInfo.InvariantCulture) + "\"", s);

            Assert.Contains("txt_Moon_Info [TextView] \"The lunar day starts at a moonrise", app.Run("tap wdgAboutMoonInfo\nscreen"));
            Assert.Contains("EquinoxesSolsticesListView", app.Run("tap buttonOk\ntap wdgTwilightInfo\nscreen"));
        }
    }
}
