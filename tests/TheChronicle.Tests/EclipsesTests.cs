/*
 * Checks the eclipse list through AppHost scripts. The settings pick all, solar or lunar eclipses,
 * and the year picker builds a year from a hundreds spinner and the tens and units digits. The
 * rows listed for a year are compared, in order, with known eclipses of 2026 and 1999. A third
 * test walks the picker to its bounds, -1999 and 3000, where the back or forward arrow disappears.
 * Each test starts its own AppHost.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class EclipsesTests
    {
        // The year picker: the hundreds spinner, then the tens and units digits, OK.
        private const string Pick2026 = "tap txtCalendarYears\npick mSpinner_1 20\npick mSpinner_2 2\npick mSpinner_3 6\ntap buttonOk\nscreen";

        // "date type" of each eclipse row of that year's block.
        private static string[] Year(string screen, string year)
        {
            // Lazily takes the text from the year's header to the next header or the next "menu "
            // text, across newlines; a year with no header gives an empty block and so no rows.
            string block = Regex.Match(screen, $"header_eclipse_location \\[TextView\\] \"{year}\"(.*?)(header_eclipse_location|menu )", RegexOptions.Singleline).Groups[1].Value;
            var dates = Regex.Matches(block, "eclipse_date \\[TextView\\] \"([^\"]*)\"").Select(m => m.Groups[1].Value);
            var types = Regex.Matches(block, "eclipse_type_is \\[TextView\\] \"([^\"]*)\"").Select(m => m.Groups[1].Value);
            // Zip pairs the nth date with the nth type and drops any unpaired extra, so a missing
            // type shortens the result.
            return dates.Zip(types, (d, t) => d + " " + t).ToArray();
        }

        [Fact]
        public void YearPickerListsTheEclipsesOf2026AndOf1999()
        {
            var app = new AppHost();
            // The settings come first, so the year picked below lists eclipses of both kinds.
            app.Run("wait 6000\nmenu Eclipses\nmenu settings_calendar\ncheck settings_radioBtn_AllEclipses\npick settings_range_spinner 0\ntap settings_btn_Ok");

            string screen = app.Run(Pick2026);
            Assert.Contains("txtCalendarYears [TextView] \"2026\"", screen);
            Assert.Equal(new[] { "February 17 Annular solar eclipse", "March 3 Total lunar eclipse",
                "August 12 Total solar eclipse", "August 28 Partial lunar eclipse" }, Year(screen, "2026"));
            // Only the hours and minutes of a TD time are fixed here; the seconds are left free.
            Assert.Contains("eclipse_TD [TextView] \"17:47:", screen);

            screen = app.Run("tap txtCalendarYears\npick mSpinner_1 19\npick mSpinner_2 9\npick mSpinner_3 9\ntap buttonOk\nscreen");
            Assert.Contains("txtCalendarYears [TextView] \"1999\"", screen);
            // Contains looks for this row among the 1999 rows, not in the raw screen.
            Assert.Contains("August 11 Total solar eclipse", Year(screen, "1999"));
        }

        [Fact]
        public void SolarAndLunarSettingsKeepOnlyTheirKind()
        {
            var app = new AppHost();
            app.Run("wait 6000\nmenu Eclipses\n" + Pick2026);

            string screen = app.Run("menu settings_calendar\ncheck settings_radioBtn_SolarEclipses\npick settings_range_spinner 0\ntap settings_btn_Ok\nscreen");
            Assert.Contains("txtCalendarYears [TextView] \"2026\"", screen);
            Assert.Equal(new[] { "February 17 Annular solar eclipse", "August 12 Total solar eclipse" }, Year(screen, "2026"));

            // The range is not picked again here; the table header now names lunar eclipses.
            screen = app.Run("menu settings_calendar\ncheck settings_radioBtn_LunarEclipses\ntap settings_btn_Ok\nscreen");
            Assert.Contains("txtTableHeader [TextView] \"Lunar eclipses\"", screen);
            Assert.Equal(new[] { "March 3 Total lunar eclipse", "August 28 Partial lunar eclipse" }, Year(screen, "2026"));
        }

        [Fact]
        public void YearPickerStaysWithin2000BceAnd3000()
        {
            var app = new AppHost();
            app.Run("wait 6000\nmenu Eclipses");

            // BCE with the hundreds at their bound: the lower digits follow it, -1999 (2000 BCE); the back arrow goes.
            string dialog = app.Run("tap txtCalendarYears\ncheck mRadioButton_BCE\nscreen");
            // Checking BCE while the hundreds are at their bound sets both lower digits to 0.
            Assert.Contains("mSpinner_2 [Spinner] selected 0 \"0\"", dialog);
            Assert.Contains("mSpinner_3 [Spinner] selected 0 \"0\"", dialog);
            string screen = app.Run("tap buttonOk\nscreen");
            Assert.Contains("txtCalendarYears [TextView] \"-1999", screen);
            // Year 0 is 1 BC, so the stored -1999 is headed 2000 BC.
            Assert.Contains("header_eclipse_location [TextView] \"2000 BC\"", screen);
            Assert.DoesNotContain("imgCalendarYearsBack", screen);

            // CE with the hundreds at 30: 3000 alone; the forward arrow goes.
            screen = app.Run("tap txtCalendarYears\ncheck mRadioButton_CE\npick mSpinner_1 30\ntap buttonOk\nscreen");
            Assert.Contains("txtCalendarYears [TextView] \"3000\"", screen);
            Assert.DoesNotContain("imgCalendarYearsForward", screen);

            // Away from the bounds both arrows are back.
            screen = app.Run("tap txtCalendarYears\npick mSpinner_1 19\npick mSpinner_2 9\npick mSpinner_3 9\ntap buttonOk\nscreen");
            Assert.Contains("imgCalendarYearsBack", screen);
            Assert.Contains("imgCalendarYearsForward", screen);
        }
    }
}
