/*
 * Checks that the app opens on SplashActivity and that, after the wait, MainActivity is the only
 * activity. It also checks that choosing each drawer entry by its FragmentEnumType name shows a
 * view that screen fills. The Shown table maps each entry to a text prefix expected in the dump.
 */
using System.Collections.Generic;
using AndroidHost;
using TheChronicle.Activities;
using TheChronicle.FragmentCreator;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class StartTests
    {
        // A view that each screen fills from its computation or settings.
        private static readonly Dictionary<FragmentEnumType, string> Shown = new Dictionary<FragmentEnumType, string>
        {
            [FragmentEnumType.Main] = "txtMoonPhase [TextView] \"",
            [FragmentEnumType.About] = "txtAppName [TextView] \"The Chronicle\"",
            [FragmentEnumType.Twilight] = "solar_noon [TextView] \"",
            [FragmentEnumType.EquinoxesAndSolstices] = "txt_41 [TextView] \"Dec 2",
            [FragmentEnumType.Eclipses] = "eclipse_type_is [TextView] \"",
            [FragmentEnumType.PerigeeApogee] = "textViewClaimFrequency [TextView] \"Perigee\"",
            [FragmentEnumType.PerigeeSyzygy] = "txtTableMoonHeader [TextView] \"Supermoons",
            [FragmentEnumType.ApogeeSyzygy] = "apogee_syzygy_header [TextView] \"Micromoons",
            [FragmentEnumType.Easter] = "txt_greg_date [TextView] \"",
            [FragmentEnumType.ChineseCalendar] = "cn_year_Title [TextView] \"",
            [FragmentEnumType.AppSettings] = "app_settings_gb [RadioButton] \"English\" checked",
            [FragmentEnumType.BirthdaysList] = "toolbar_akt [Toolbar] title \"Birthdays\"",
        };

        [Fact]
        public void SplashLeadsToTheMainScreenAndEachDrawerEntryShowsItsScreen()
        {
            using var app = new AppHost();
            // Before any wait, the first dump is of the splash activity.
            Assert.StartsWith("activity SplashActivity", app.Run("screen"));

            string main = app.Run("wait 6000\nscreen");
            // Assert.Single fails if the splash activity is still alive next to the main one.
            Assert.IsType<MainActivity>(Assert.Single(Device.Activities));
            Assert.Contains(Shown[FragmentEnumType.Main], main);
            Assert.Contains("txtDatePicker [TextView] \"", main);

            foreach (var (entry, view) in Shown)
            {
                // The enum value is written into the menu command by name, e.g. menu
                // EquinoxesAndSolstices.
                string screen = app.Run($"menu {entry}\nscreen");
                Assert.Contains(view, screen);
                // The drawer list is gone from the dump, so picking an entry also closes the
                // drawer.
                Assert.DoesNotContain("nav_list", screen);
            }
        }
    }
}
