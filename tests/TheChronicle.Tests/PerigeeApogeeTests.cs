using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class PerigeeApogeeTests
    {
        // Settings: a kind (radio id), the extreme-events box if asked, OK.
        private static string Settings(string radio, bool extreme) =>
            "menu action_settings\ncheck " + radio + (extreme ? "\ncheck checkBoxOptionS" : "") + "\ntap settingsButtonOk";

        // The text of each event row's view with that id, in order.
        private static string[] Rows(string screen, string id) =>
            Regex.Matches(screen, id + " \\[TextView\\] \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void Year1988ShowsTheApogeeOfMeeusExampleAndTheYearsExtremes()
        {
            var app = new AppHost();
            // Both kinds, not only the extreme ones (the box shows what was applied last, in this process too).
            bool extreme = app.Run("wait 6000\nmenu PerigeeApogee\nmenu action_settings\nscreen").Contains("only\" checked");
            app.Run("check radioButton_PerigeesAndApogees" + (extreme ? "\ncheck checkBoxOptionS" : "") + "\ntap settingsButtonOk");

            string screen = app.Run("tap txtPerigeesApogeesYears\npick mSpinner_1 19\npick mSpinner_2 8\npick mSpinner_3 8\ntap buttonOk\nscreen");
            Assert.Contains("txtPerigeesApogeesYears [TextView] \"1988\"", screen);
            // Meeus, example 50.a: apogee 1988 October 7, 20h30m TD, parallax 3240.679".
            Assert.Contains("textViewDate [TextView] \"Oct 7\"\n                    textViewTime [TextView] \"20:29\"", screen);
            Assert.Contains("\"405 977 km  π 3240.7\"  ⌀ 29.4'\"", screen);
            Assert.Contains("\"356 914 km  π 3686.2\"  ⌀ 33.5'\"\n                      textViewIsFurtherApogeeOfTheYear [TextView] \"Closest of the year\"", screen);
            Assert.Contains("\"406 473 km  π 3236.7\"  ⌀ 29.4'\"\n                      textViewIsFurtherApogeeOfTheYear [TextView] \"Furthest of the year\"", screen);
            Assert.Equal(new[] { 13, 14 }, new[] { "Perigee", "Apogee" }.Select(k => Rows(screen, "textViewClaimFrequency").Count(r => r == k)));
        }

        [Fact]
        public void FiltersShowTheirKindAndExtremeApogeesOfTheCenturyAreKept()
        {
            var app = new AppHost();
            app.Run("wait 6000\nmenu PerigeeApogee\ntap txtPerigeesApogeesYears\npick mSpinner_1 20\npick mSpinner_2 0\npick mSpinner_3 1\ntap buttonOk");

            string screen = app.Run(Settings("radioButton_Perigees", false) + "\nscreen");
            Assert.Contains("textItem [TextView] \"Perigees\"", screen);
            Assert.Equal(new[] { "Perigee" }, Rows(screen, "textViewClaimFrequency").Distinct());

            // The kind first, then the box: extreme apogees over a hundred years.
            screen = app.Run(Settings("radioButton_Apogees", true) + "\nscreen");
            Assert.Contains("txtPerigeesApogeesYears [TextView] \"2001 - 2101\"", screen);
            Assert.Equal(new[] { "Apogee" }, Rows(screen, "textViewClaimFrequency").Distinct());
            Assert.All(Rows(screen, "textViewGeocentricDistanceEarthMoon"), d => Assert.True(int.Parse(d.Substring(0, 7).Replace(" ", "")) >= 406600, d));
            Assert.Contains("textViewDate [TextView] \"Dec 12\"\n                    textViewTime [TextView] \"07:27\"", screen);
            Assert.Contains("\"406 708 km", screen);

            // Kept in the preferences: back on the screen, the same kind.
            screen = app.Run("menu Eclipses\nmenu PerigeeApogee\nscreen");
            Assert.Contains("textItem [TextView] \"Apogees\"", screen);
            Assert.Equal(new[] { "Apogee" }, Rows(screen, "textViewClaimFrequency").Distinct());
        }
    }
}
