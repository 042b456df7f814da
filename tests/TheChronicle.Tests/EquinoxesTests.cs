using System;
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class EquinoxesTests
    {
        // Opened by the main screen's twilight widget: today's seasons and this year's events (device zone UTC).
        [Fact]
        public void SeasonsAndTheYearsEquinoxesAndSolstices()
        {
            string s = new AppHost().Run("wait 6000\ntap wdgTwilightInfo\nwait 300\nscreen");
            DateTime now = DateTime.Now;
            string[] meteo = { "Winter", "Winter", "Spring", "Spring", "Spring", "Summer", "Summer", "Summer", "Autumn", "Autumn", "Autumn", "Winter" };
            Assert.Contains($"TextViewCurrentMeteoSeasonName [TextView] \"{meteo[now.Month - 1]}\"", s);
            Assert.Contains($"date [TextView] \"{now.Year}\"", s);
            AssertCaptions(s, "Vernal equinox", "Summer solstice", "Autumnal equinox", "Winter solstice");
            // South of the equator the same month columns are named by the reversed seasons.
            AssertCaptions(new AppHost().Run("wait 6000\ntap sab_currenLocation_btn\ntap mInputLocation\ntype latitude -33.87\n" +
                "type longitude 151.21\nbutton positive\nwait 300\nmenu EquinoxesAndSolstices\nwait 300\nscreen"),
                "Autumnal equinox", "Winter solstice", "Vernal equinox", "Summer solstice");
            // The year title opens the picker: 1999, whose vernal equinox fell on 21 March (01:46 UT); the arrow steps on.
            var app = new AppHost();
            string picked = app.Run("wait 6000\nmenu EquinoxesAndSolstices\ntap txtYearView\npick mSpinner_1 19\npick mSpinner_2 9\n" +
                "pick mSpinner_3 9\ntap buttonOk\nwait 300\nscreen");
            Assert.Contains("date [TextView] \"1999\"", picked);
            Assert.Contains("btn_1 [TextView] \"Mar 21\"", picked);
            Assert.Contains("date [TextView] \"2000\"", app.Run("tap imgForwardYearView\nwait 300\nscreen"));
            // The menu opens the settings: a range of 5 lists six years, and is kept after a restart.
            string ranged = app.Run("menu action_settings\nwait 700\npick RangeOfYearsSpinner 1\ntap SettingsButtonOk\nwait 700\nscreen");
            Assert.Contains("txtYearView [TextView] \"2000 - 2005\"", ranged);
            Assert.Equal(6, ranged.Split("date [TextView]").Length - 1);
            Device.Launch(typeof(MainApplication).Assembly);
            Assert.Contains($"txtYearView [TextView] \"{now.Year} - {now.Year + 5}\"", app.Run("wait 6000\nmenu EquinoxesAndSolstices\nwait 300\nscreen"));
            if (now.Year != 2026)
                return;
            // Published: 20 March 14:46, 21 June 08:24, 23 September 00:05, 21 December 20:50 UT; winter runs
            // to the March equinox of 2027 (20 March 20:25 UT).
            foreach (string v in new[] { "btn_1 [TextView] \"Mar 20\"", "txt_11 [TextView] \"14:45:36\"", "txt_21 [TextView] \"Jun 21\"",
                "txt_22 [TextView] \"08:24:56\"", "txt_31 [TextView] \"Sep 23\"", "txt_32 [TextView] \"00:05:31\"",
                "txt_41 [TextView] \"Dec 21\"", "txt_42 [TextView] \"20:50:13\"", "txt_43 [TextView] \"20:50:13 UT\"",
                "season3 [TextView] \"89d 20h:44m\"", "season4 [TextView] \"88d 23h:34m\"" })
                Assert.Contains(v, s);
            var solstice = new DateTime(2026, 12, 21, 20, 50, 13);
            if (now < new DateTime(2026, 9, 23, 0, 5, 31) || now >= solstice)
                return;
            Assert.Contains("TextViewCurrentAstroSeasonName [TextView] \"Autumn\"", s);
            Assert.Contains("TextViewUntilAstroSeasonName [TextView] \"Until the winter solstice\"", s);
            Assert.Contains($"TextViewUntilAstroSeasonValue [TextView] \"{(solstice - now).Days}d {(solstice - now).Hours}h:", s);
        }

        // Every year's row names its four columns, in this order.
        static void AssertCaptions(string screen, params string[] captions)
        {
            string[] ids = { "header_layout", "txt_1", "txt_2", "btn_2" };
            int rows = screen.Split("date [TextView]").Length - 1;
            Assert.True(rows > 0);
            for (int i = 0; i < ids.Length; i++)
                Assert.Equal(rows, screen.Split($"{ids[i]} [TextView] \"{captions[i]}\"").Length - 1);
        }
    }
}
