/*
 * Switches the language to Russian and checks several things: the activity is recreated, dates and
 * the lunar-day span are written in Russian style, each drawer screen still renders, and the
 * choice outlasts a relaunch. Choosing Russian again only shows a toast. The last step sets
 * English back, which StartTests expects to be checked.
 */
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    // The lunar day of 2026-12-13 noon at Kyiv (LunarDayTests): 6, from 12-13 08:55 to 12-14 09:12.
    [Collection("App")]
    public class SettingsTests
    {
        private const string Noon = "menu Main\nlocation 50.45 30.52\ntap txtDatePicker\ndate 2026 12 13\ntap txtTimePicker\ntime 12 0\nscreen";

        [Fact]
        public void RussianRecreatesTheSettingsScreenFormatsDatesInRussianOpensEveryScreenAndIsKeptAfterARestart()
        {
            using var app = new AppHost();
            Assert.Contains("app_settings_gb [RadioButton] \"English\" checked", app.Run("wait 6000\nmenu AppSettings\nscreen"));
            var before = Device.Top;
            string s = app.Run("check app_settings_ru\nwait 300\nscreen");
            // Device.Top is the topmost activity, so a different instance shows that the language
            // change recreated it.
            Assert.NotSame(before, Device.Top);
            Assert.Contains("app_settings_ru [RadioButton] \"Russian\" checked", s);

            s = app.Run(Noon);
            Assert.Contains("txtDatePicker [TextView] \"13 декабря 2026\"", s);
            Assert.Contains("txtLunarPeriodDuration [TextView] \"13.12.26 08:55 - 14.12.26 09:12\"", s);
            // The pattern needs an indented child line right under fragmentContainer, so each
            // screen must have put some view in it.
            foreach (var screen in new[] { "About", "Twilight", "EquinoxesAndSolstices", "Eclipses", "PerigeeApogee", "PerigeeSyzygy",
                "ApogeeSyzygy", "Easter", "ChineseCalendar", "BirthdaysList" })
                Assert.Matches("fragmentContainer \\[FrameLayout\\]\n +\\w", app.Run($"menu {screen}\nwait 300\nscreen"));

            // Starting the assembly again stands for a restart, and the next script waits out the
            // splash.
            Device.Launch(typeof(MainApplication).Assembly);
            Assert.Contains("txtDatePicker [TextView] \"13 декабря 2026\"", app.Run("wait 6000\n" + Noon));
            Assert.Contains("app_settings_ru [RadioButton] \"Russian\" checked", app.Run("menu AppSettings\nscreen"));
            // The language already chosen: a toast, and the activity stays.
            before = Device.Top;
            Assert.Equal("toast \"Language already selected!\"\n", app.Run("check app_settings_ru").Replace("\r", ""));
            Assert.Same(before, Device.Top);
            app.Run("check app_settings_gb\nwait 300");
        }
    }
}
