using System;
using System.Globalization;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class TwilightTests
    {
        // Kyiv (the default place), device zone UTC. NOAA reckoning, 2026-12-13: rise 05:50.1, set 13:53.9, civil
        // 05:11.3/14:32.7, nautical 04:29.4/15:14.6, astronomical 03:49.6/15:54.4; 2026-06-21: rise 01:46.2,
        // set 18:13.2, civil 01:00.7/18:58.8, nautical 23:52.7 (June 20)/20:06.8, no astronomical night.
        [Fact]
        public void TwilightsOfAChosenDateAtKyiv()
        {
            var app = new AppHost();
            string s = app.Run("wait 6000\nmenu Twilight\ntap sab_twilight__txtDTime\ndate 2026 12 13\nscreen");
            Assert.Contains("sab_twilight__txtDTime [TextView] \"December 13, 2026\"", s);
            foreach (string v in new[] { "sunrise [TextView] \"5:50:04 AM", "sunset [TextView] \"1:53:52 PM",
                "solar_noon [TextView] \"9:52:02 AM", "day_length [TextView] \"8h:3m",
                "civil_twilight_starts_morning [TextView] \"5:11 AM", "civil_twilight_ends_afternoon [TextView] \"2:32 PM",
                "nautical_twilight_starts_morning [TextView] \"4:29 AM", "nautical_twilight_ends_afternoon [TextView] \"3:14 PM",
                "astronomical_twilight_starts_morning [TextView] \"3:49 AM", "astronomical_twilight_ends_afternoon [TextView] \"3:54 PM",
                "full_darkness_duration [TextView] \"11h:56m" })
                Assert.Contains(v.Replace(" AM", "\u202fAM").Replace(" PM", "\u202fPM"), s);

            // In June the Sun stays above -18°: no astronomical twilight ends; the dark is from nautical dusk to
            // nautical dawn, which begins before midnight and still belongs to the day it leads into.
            s = app.Run("tap sab_twilight__txtDTime\ndate 2026 6 21\nscreen");
            foreach (string v in new[] { "sunrise [TextView] \"1:46:12 AM", "sunset [TextView] \"6:13:13 PM",
                "civil_twilight_starts_morning [TextView] \"1:00 AM", "civil_twilight_ends_afternoon [TextView] \"6:58 PM",
                "nautical_twilight_starts_morning [TextView] \"11:52 PM", "nautical_twilight_duration_morning [TextView] \"1h:8m",
                "nautical_twilight_ends_afternoon [TextView] \"8:06 PM", "astronomical_twilight_starts_morning [TextView] \"--:--",
                "astronomical_twilight_duration_afternoon [TextView] \"-\"", "full_darkness_starts [TextView] \"8:06 PM",
                "full_darkness_ends [TextView] \"11:52 PM", "full_darkness_duration [TextView] \"3h:46m" })
                Assert.Contains(v.Replace(" AM", "\u202fAM").Replace(" PM", "\u202fPM"), s);

            // Before the reform the times are written out by hand: whole seconds, and a minute rounded up stays
            // within its hour. Solar noon of 27 June 1500 (Gregorian) is at 09:59:37.4 UT (independent ephemeris).
            s = app.Run("tap sab_twilight__txtDTime\ndate 1500 6 27\nscreen");
            Assert.Contains("solar_noon [TextView] \"09:59:37\"", s);
            Assert.Contains("morning_ends [TextView] \"09:59\"", s);
        }

        // Today's indicator (the device clock) at a place where tonight the Sun stays about 10° below the horizon
        // at most: whatever the hour, it is never night nor astronomical twilight.
        [Fact]
        public void NoNightInTheCurrentLightOfAWhiteNight()
        {
            double dec = -23.44 * Math.Cos(2 * Math.PI * (DateTime.Now.DayOfYear + 10) / 365.25);
            double lat = (dec >= 0 ? 1 : -1) * (80 - Math.Abs(dec));
            string s = new AppHost().Run("wait 6000\ntap sab_currenLocation_btn\ntap mInputLocation\ntype latitude " +
                lat.ToString("F2", CultureInfo.InvariantCulture) + "\ntype longitude 30.52\nbutton positive\nwait 300\nmenu Twilight\nscreen");
            Assert.Contains("current_light_name [TextView]", s);
            Assert.DoesNotContain("current_light_name [TextView] \"Night", s);
            Assert.DoesNotContain("current_light_name [TextView] \"Astronomical", s);
        }
    }
}
