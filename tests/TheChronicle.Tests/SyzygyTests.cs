/*
 * Checks the supermoon and micromoon screens and the relative distance of SuperMoonsRNolle.
 * CheckSupermoons walks a screen dump line by line, collects year, date, time and caption, and on
 * each distance line recomputes the Moon's and Sun's positions for that minute to confirm a syzygy
 * near perigee. The UI tests drive the settings and year pickers and a relaunch, while the last
 * test works on the library alone.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class SyzygyTests
    {
        // Each listed event (year header, date, "hh:mm UT", optional new/full caption, distance) is checked against the
        // Moon's own position: Sun-Moon elongation 0° or 180° at that minute, that distance, a perigee within 3 days.
        private static int CheckSupermoons(string screen, bool onlyFullMoons)
        {
            int year = 0, count = 0;
            string day = null, time = null;
            // With only full moons, a row lacking a caption still counts as full. In the mixed
            // list the caption must come first, or isNew.Value throws on null.
            bool? isNew = onlyFullMoons ? false : null;
            foreach (string line in screen.Split('\n'))
            {
                Match m = Regex.Match(line, "(\\w+) \\[TextView\\] \"([^\"]*)\"");
                if (!m.Success) continue;
                string id = m.Groups[1].Value, text = m.Groups[2].Value;
                // Rows are told apart by view id or text ending: a header sets the year, a date
                // row the day, and a " UT" row the time. A caption sets the kind by the word new,
                // so "Super new moon" counts as new and "Extreme full moon" as full. Each km row
                // closes one event with the last values seen.
                if (id == "menu_header" || id == "txtHeaderMenuItem") year = int.Parse(text);
                else if (id == "textViewDate" || id == "txtMenuItemDateOfPerigeeSyzygy") day = text;
                else if (text.EndsWith(" UT")) time = text[..^3];
                else if (id == "txtMenuItemTextSpecial" || id == "textViewClaimFrequency") isNew = text.Contains("new");
                else if (text.EndsWith(" km"))
                {
                    // For example, year 2030, "Dec 9" and "22:41" make "2030 Dec 9 22:41", read in
                    // the invariant culture.
                    DateTime ut = DateTime.ParseExact($"{year} {day} {time}", "yyyy MMM d HH:mm", CultureInfo.InvariantCulture);
                    // The library works in dynamical time, so the listed UT minute is converted
                    // before any position is computed.
                    double jd = DynamicalTime.UTC2TT(new AADate(ut.Year, ut.Month, ut.Day, ut.Hour, ut.Minute, 0, true).Julian());
                    AAMoon.EclipticPosition(jd, out double lambda, out _, out double distance);
                    // The double modulo keeps the elongation in [0, 360) even for a negative
                    // difference. With λ at 10° and the Sun at 350°, -340 % 360 stays -340, and
                    // adding 360 then taking % 360 gives 20.
                    double elongation = ((lambda - AASun.ApparentEclipticLongitude(jd, true)) % 360 + 360) % 360;
                    // A new moon may sit just under 360°, so its gap is the smaller of e and 360 −
                    // e. A full moon is measured from 180°; both must be within 0.05°.
                    Assert.InRange(isNew.Value ? Math.Min(elongation, 360 - elongation) : Math.Abs(elongation - 180), 0, 0.05);
                    // "406 295 km" loses its suffix and spaces and is read as 406295; it must
                    // match the computed distance within 3 km.
                    Assert.Equal(distance, double.Parse(text[..^3].Replace(" ", "")), 3.0);
                    Assert.InRange(distance, 356000, 370000);
                    Assert.NotEmpty(MoonPerigeeApogee.GetAllPerigeeApogeeInTheRangeOfDates(jd - 3, jd + 3, MoonPerigeeApogee.EventType.Perigees));
                    count++;
                    // The kind is reset so the next event needs its own caption.
                    isNew = onlyFullMoons ? false : null;
                }
            }
            return count;
        }

        [Fact]
        public void SupermoonsAreNewOrFullMoonsNearPerigeeByEitherMethod()
        {
            using (var app = new AppHost())
            {
                // No saved setting: Espenak's method, full moons, this year and the next.
                string screen = app.Run("wait 6000\nmenu PerigeeSyzygy\nscreen");
                Assert.Contains("txtTableMoonHeader [TextView] \"Supermoons: full moons\"", screen);
                // With no saved setting the span reaches the next year, and the forward arrow then
                // shows the year after.
                Assert.Contains($"menu_header [TextView] \"{DateTime.Now.Year + 1}\"", screen);
                Assert.InRange(CheckSupermoons(screen, true), 2, 20);
                // The forward arrow moves the span on by its length.
                Assert.Contains($"menu_header [TextView] \"{DateTime.Now.Year + 2}\"", app.Run("tap forwardInYears\nscreen"));
            }
            using (var app = new AppHost())
            {
                // The menu opens the settings: Nolle's method, new and full moons, this year; kept after a restart.
                Assert.Contains("txtMenuItemTextSpecial [TextView] \"Super new moon\"", app.Run("wait 6000\nmenu PerigeeSyzygy\nmenu settingsbar\nwait 700\n" +
                    "check radioBtn_Moon_Filter_NM_FM_lunation\ncheck radioBtnMoonFilterRichardNoll\npick rangeOfYearsSpinner 0\ntap settingsMoonFilterBtnOk\nwait 700\nscreen"));
                // Relaunching in the same host proves the settings were stored, not only held by
                // the open screen.
                Device.Launch(typeof(MainApplication).Assembly);
                string screen = app.Run("wait 6000\nmenu PerigeeSyzygy\nscreen");
                Assert.Contains("txtTableMoonHeader [TextView] \"Supermoons: new and full moons\"", screen);
                Assert.Contains("txtMenuItemTextSpecial [TextView] \"Super new moon\"", screen);
                Assert.Contains("txtMenuItemTextBestestPerigeeSyzygy [TextView] \"The closest supermoon of the year\"", screen);
                Assert.InRange(CheckSupermoons(screen, false), 2, 30);
            }
        }

        [Fact]
        public void MicromoonsFollowTheYearPickerAndTheLunationFilter()
        {
            using var app = new AppHost();
            // Picker values 20, 3 and 0 choose 2030, after which the label shows 2030 - 2035 and
            // no 2029 row appears.
            app.Run("wait 6000\nmenu ApogeeSyzygy\ntap txt_enter_year\npick mSpinner_1 20\npick mSpinner_2 3\npick mSpinner_3 0\ntap buttonOk");
            string full = app.Run("screen");
            Assert.Contains("txt_enter_year [TextView] \"2030 - 2035\"", full);
            Assert.Contains("apogee_syzygy_header [TextView] \"Micromoons: full moons\"", full);
            Assert.DoesNotContain("\"2029\"", full);
            // Full moon 2030 Dec 9 22:41 UT, 406 295 km, near the apogee of Dec 10.
            Assert.Matches("\"Extreme full moon\"[^\"]+\"Dec 9\"[^\"]+\"22:41\"[^\"]+\"22:41 UT\"[^\"]+\"406 295 km\"[^\"]+\"Furthest of the year\"", full);

            // Switching to new moons and span index 0 narrows the list to the single year 2030.
            app.Run("menu menu_settings\nwait 700\ncheck lunation_togle_btn_nm\npick spinner_years_to_show 0\ntap apogee_syzygy_settings_ok_btn\nwait 700");
            string newMoons = app.Run("screen");
            Assert.Contains("txt_enter_year [TextView] \"2030\"", newMoons);
            Assert.Contains("apogee_syzygy_header [TextView] \"Micromoons: new moons\"", newMoons);
            // New moons of 2030 near apogee: May 2 14:12, Jun 1 06:21 (the annular eclipse), Jun 30 21:34 UT.
            Assert.Equal(new[] { "May 2", "Jun 1", "Jun 30" },
                Regex.Matches(newMoons, "textViewDate \\[TextView\\] \"([^\"]+)\"").Select(m => m.Groups[1].Value));
            Assert.Matches("\"Jun 1\"[^\"]+\"06:21\"[^\"]+\"06:21 UT\"[^\"]+\"406 121 km\"", newMoons);
            Assert.Contains("textViewClaimFrequency [TextView] \"Extreme new moon\"", newMoons);
        }

        [Fact]
        public void NolleRatioTakesTheYearsExtremesEvenWhenTheYearOpensWithAnApogee()
        {
            // 2027 opens with its farthest apogee (Jan 7, 406 608 km).
            double start = new AADate(2027, 1, 1, true).Julian(), end = new AADate(2028, 1, 1, true).Julian();
            var events = MoonPerigeeApogee.GetAllPerigeeApogeeInTheRangeOfDates(start, end, MoonPerigeeApogee.EventType.PerigeesAndApogees);
            // The year's closest perigee and farthest apogee bound the ratio. Both are taken over
            // all of 2027 because its farthest apogee comes first.
            double perigee = events.Where(e => e.IsPerigee).Min(e => e.GeocentricDistanceEarthMoon);
            double apogee = events.Where(e => !e.IsPerigee).Max(e => e.GeocentricDistanceEarthMoon);
            var supermoons = SuperMoonsRNolle.GetAllSuperMoonsInTheRangeOfDates(start, end, SuperMoonsRNolle.SuperMoonsFlags.ALL_SUPERMOONS,
                MoonPerigeeSyzygy.LuntionFlags.NEW_MOON_AND_FULL_MOON);
            Assert.NotEmpty(supermoons);
            // Each supermoon's RelativeDistance must equal (apogee − d)/(apogee − perigee) to six
            // places. That makes it 1 at the closest perigee distance and 0 at the farthest
            // apogee.
            foreach (var s in supermoons)
                Assert.Equal((apogee - s.DistanceEarthMoon) / (apogee - perigee), s.RelativeDistance, 6);
        }
    }
}
