/*
 * Runs the app through AppHost, a script of commands whose screen command returns a text dump of
 * the views. It then checks the Easter list: four years from the current one, and each row's feast
 * dates against Expected. Finally it checks the year picker's arrows at and away from the upper
 * bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class EasterTests
    {
        // Year: Pesach (15 Nisan), Catholic, Orthodox (Gregorian), Orthodox (Julian calendar); one Easter column when both agree.
        private static readonly Dictionary<int, string> Expected = new Dictionary<int, string>
        {
            [2026] = "April 2 | April 5 | April 12 | March 30",
            [2027] = "April 22 | March 28 | May 2 | April 19",
            [2028] = "April 11 | April 16 | April 3",
            [2029] = "March 31 | April 1 | April 8 | March 26",
            [2030] = "April 18 | April 21 | April 28 | April 15",
            [2031] = "April 8 | April 13 | March 31",
        };

        [Fact]
        public void EasterListShowsPesachCatholicAndOrthodoxDatesFromThisYear()
        {
            using var app = new AppHost();
            string screen = app.Run("wait 6000\nmenu Easter\nscreen");
            int year = DateTime.Now.Year;
            Assert.Contains($"txtYearView [TextView] \"{year} - {year + 3}\"", screen);

            // Each piece after a row marker becomes the list of its quoted TextView texts, year
            // first; the text before the first marker and the first row are skipped, leaving only
            // year rows.
            var rows = Regex.Split(screen, "row \\d+:").Skip(2)
                .Select(r => Regex.Matches(r, "\\[TextView\\] \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList()).ToList();
            Assert.Equal(Enumerable.Range(year, 4).Select(y => y.ToString()), rows.Select(r => r[0]));
            foreach (var row in rows.Where(r => Expected.ContainsKey(int.Parse(r[0]))))
                Assert.Equal(Expected[int.Parse(row[0])], string.Join(" | ", row.Skip(1)));
            // Once the shown years all lie outside Expected, this fails instead of passing with
            // nothing compared.
            Assert.Contains(rows, r => Expected.ContainsKey(int.Parse(r[0])));

            // The picker at the bound hides the forward arrow; a year picked away from it brings both back.
            screen = app.Run("tap txtYearView\npick mSpinner_1 30\ntap buttonOk\nscreen");
            Assert.DoesNotContain("imgForwardYearView", screen);
            // Spinners 20, 2 and 6 make 2026, so the four years read 2026 - 2029.
            screen = app.Run("tap txtYearView\npick mSpinner_1 20\npick mSpinner_2 2\npick mSpinner_3 6\ntap buttonOk\nscreen");
            Assert.Contains("txtYearView [TextView] \"2026 - 2029\"", screen);
            Assert.Contains("imgBackYearView", screen);
            Assert.Contains("imgForwardYearView", screen);
        }
    }
}
