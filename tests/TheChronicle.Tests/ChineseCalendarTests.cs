using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using AndroidHost;
using TheChronicle.Activities;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class ChineseCalendarTests
    {
        // Chinese New Year in China's time (UTC+8): date, weekday, sexagenary name.
        private static readonly Dictionary<int, string> NewYears = new Dictionary<int, string>
        {
            [2026] = "February 17 Tuesday Bing-Wu", [2027] = "February 6 Saturday Ding-Wei", [2028] = "January 26 Wednesday Wu-Shen",
            [2029] = "February 13 Tuesday Ji-You", [2030] = "February 3 Sunday Geng-Xu", [2031] = "January 23 Thursday Xin-Hai",
        };

        // The year title's picker set to 2030.
        private const string Pick2030 = "tap chinese_years_title\npick mSpinner_1 4\npick mSpinner_2 3\npick mSpinner_3 0\ntap buttonOk\nwait 300\nscreen";

        // The list starts at the device's year; 2028 (a leap year) is listed through 2028.
        private static int Row2028 => 2028 - DateTime.Now.Year + 1;

        // The list rows: Gregorian year -> "date weekday name".
        private static Dictionary<int, string> Rows(string screen) =>
            Regex.Matches(screen, "cn_year_Title \\[TextView\\] \"([^\"]*)\".*?cn_CE_year \\[TextView\\] \"(\\d+)\".*?cn_year_DateAndTime \\[TextView\\] \"([^\"]*)\".*?cn_year_weekday \\[TextView\\] \"([^\"]*)\"", RegexOptions.Singleline)
                .ToDictionary(m => int.Parse(m.Groups[2].Value), m => $"{m.Groups[3].Value} {m.Groups[4].Value} {m.Groups[1].Value}");

        // A table's cells on one line: "a" | "b" | ...
        private static string Cells(string screen) => Regex.Replace(screen, "\n\\s+TextView ", " | ");

        /// <summary>
        /// Opens the Chinese calendar list from the main menu and hands back its first screen; the
        /// caller owns the host and disposes it, which finishes the app's activities.
        /// </summary>
        private static AppHost ChineseCalendar(out string screen)
        {
            var app = new AppHost();
            screen = app.Run("wait 6000\nmenu ChineseCalendar\nscreen");
            return app;
        }

        [Fact]
        public void ListShowsTheNewYearsInChinasTime()
        {
            using var app = ChineseCalendar(out string screen);
            var rows = Rows(screen);
            // The default list holds three years from the device year. The years are compared in
            // the order their rows appear on screen.
            Assert.Equal(Enumerable.Range(DateTime.Now.Year, 3), rows.Keys);
            // NewYears covers 2026 to 2031, so this lookup needs the device year between 2026 and
            // 2029.
            foreach (var (year, row) in rows) Assert.Equal(NewYears[year], row);

            // The year title's picker lists 2030 onward; the arrows step by the range; at 2500 the forward arrow hides,
            // and a pick away from it brings it back.
            screen = app.Run(Pick2030);
            Assert.Contains("chinese_years_title [TextView] \"2030 - 2032\"", screen);
            Assert.Equal(NewYears[2030], Rows(screen)[2030]);
            // The arrows step by the range of 2, not by the three rows shown: 2030 + 2 = 2032, so
            // the old last year opens the new page.
            Assert.Equal(new[] { 2032, 2033, 2034 }, Rows(app.Run("tap chinese_years_image_right_arrow\nwait 300\nscreen")).Keys);
            Assert.Contains("chinese_years_title [TextView] \"2030 - 2032\"", app.Run("tap chinese_years_image_left_arrow\nwait 300\nscreen"));
            // The asserts below show where these picks lead: to 2500, shown as a single year,
            // since the list ends there.
            screen = app.Run("tap chinese_years_title\npick mSpinner_1 9\npick mSpinner_2 0\npick mSpinner_3 0\ntap buttonOk\nwait 300\nscreen");
            Assert.Contains("chinese_years_title [TextView] \"2500\"", screen);
            Assert.DoesNotContain("chinese_years_image_right_arrow", screen);
            // Back from a year's screen the list still ends at 2500.
            Assert.Contains("chinese_years_title [TextView] \"2500\"", app.Run("tap listView1 1\ntap btnYearInfo\nback\nwait 300\nscreen"));
            // Picking a year below the end makes the forward arrow show again.
            Assert.Contains("chinese_years_image_right_arrow", app.Run(Pick2030));

            // The menu opens the settings: a custom zone of +08:00 (China's own) keeps the dates, a range of 5 lists six years;
            // both are kept after a restart.
            rows = Rows(app.Run("menu action_settings_of_chinese_calendar\nwait 700\ncheck radioCustomTimezone\npick spinner_of_time_zones 28\n" +
                "pick spinner_of_years_range 0\ntap btnok\nwait 700\nscreen"));
            // The list keeps its 2030 start and now runs for six years. Only 2030 and 2031 have
            // entries in NewYears, hence the filter on the next line.
            Assert.Equal(Enumerable.Range(2030, 6), rows.Keys);
            foreach (var (year, row) in rows.Where(r => NewYears.ContainsKey(r.Key))) Assert.Equal(NewYears[year], row);
            // Relaunching through Device rather than a new AppHost keeps shared_prefs, so the
            // saved settings survive. The start year is not one of them: the list is back at the
            // device year.
            Device.Launch(typeof(MainApplication).Assembly);
            Assert.Equal(Enumerable.Range(DateTime.Now.Year, 6), Rows(app.Run("wait 6000\nmenu ChineseCalendar\nscreen")).Keys);
            Assert.Contains("spinner_of_time_zones [Spinner] selected 28 \"+08:00\"", app.Run("menu action_settings_of_chinese_calendar\nwait 700\nscreen"));
        }

        [Fact]
        public void YearMenuOffersThreeScreensAndSolarMonthsStaysBehindTheGate()
        {
            using var app = ChineseCalendar(out _);
            string menu = app.Run("tap listView1 1\nscreen");
            Assert.Contains("btnYearInfo [Button] \"Year info\"", menu);
            Assert.Contains("btnLunisolarMonth [Button] \"Lunisolar months\"", menu);
            Assert.Contains("btnSolarMoths [Button] \"Solar months\"", menu);

            // Solar months leads to the purchase gate instead of the year's screen, because
            // billing answers unpaid.
            string gate = app.Run("tap btnSolarMoths\nscreen");
            Assert.Contains("buttonBuy [Button] \"Buy\"", gate);
            Assert.DoesNotContain("btnYearInfo", gate);
            // Buy opens the full version's store page, and no store is here.
            Assert.Throws<ActivityNotFoundException>(() => app.Run("tap buttonBuy"));
            // The failed store launch leaves no solar-year screen running.
            Assert.DoesNotContain(Device.Activities, a => a is ChineseCalendarSolarYearActivity);
        }

        [Fact]
        public void YearInfoOf2028()
        {
            using var app = ChineseCalendar(out _);
            // Row2028 turns the year into a row number, counted from 1 as in "tap listView1 1".
            // With a device year of 2026 it gives 3, the last of the three default rows, so the
            // device year must be 2026 to 2028.
            string screen = app.Run($"tap listView1 {Row2028}\ntap btnYearInfo\nscreen");
            Assert.StartsWith("activity ChineseNewYearActivity", screen);
            foreach (string view in new[] { "textViewChineseGregorianYear_Data [TextView] \"2028\"", "textViewLeapYear [TextView] \"Leap year\"",
                "textViewChineseCalendarName [TextView] \"Chinese year Wu-Shen\"", "textViewLunar [TextView] \"January 26, Wednesday\"",
                "textViewSolar [TextView] \"February 4, Friday, (15:31)\"", "textViewCelestialStem [TextView] \"Yang Earth",
                "textViewEarthlyBranch [TextView] \"Monkey", "textViewColor [TextView] \"Yellow\"", "textViewHour [TextView] \"15:00 - 17:00\"",
                "textViewAlly [TextView] \"Rat, Dragon\"", "textViewEnemy [TextView] \"Tiger\"" })
                Assert.Contains(view, screen);
        }

        [Fact]
        public void LunisolarMonthsOf2028ShowItsLeapFifthMonth()
        {
            using var app = ChineseCalendar(out _);
            // Cells flattens the table so each asserted row below is one " | "-separated run of
            // cells.
            string screen = Cells(app.Run($"tap listView1 {Row2028}\ntap btnLunisolarMonth\nscreen"));
            Assert.StartsWith("activity ChineseCalendarLunisolarYearActivity", screen);
            Assert.Contains("\"Month\" | \"Gregorian date\" | \"Days\" | \"Modern name\" | \"Earthly branch\" | \"Phenological name\"", screen);
            Assert.Contains(@"| ""1"" | ""January 26"" | ""23:12:34"" | ""30"" | ""First month \n(Zhengyue)"" | ""Yin (Tiger)"" | ""Jia Yin"" | ""Holiday month"" |", screen);
            Assert.Contains(@"| ""5"" | ""June 23"" | ""02:27:36"" | ""29"" | ""Leap fifth month \n(Wuyue)"" | ""Wu (Horse)"" | ""Wu Wu"" | ""Pomegranate month"" | ""6"" | ""July 22""", screen);
            Assert.Contains(@"| ""12"" | ""January 15"" | ""01:24:32"" | ""29"" | ""Twelfth month \n(Layue)""", screen);
            // The pattern matches the escaped "month \n(" of each month name. There are 13 of them
            // because 2028 adds a leap fifth month to the usual twelve.
            Assert.Equal(13, Regex.Matches(screen, "month \\\\n\\(").Count);
        }

        [Fact]
        public void SolarTermsOf2026StartedDirectly()
        {
            using var app = new AppHost();
            app.Run("wait 6000");
            // Starting the activity by intent over the top activity skips the year menu and its
            // purchase gate. SelectedYear picks the year.
            var intent = new Intent(Device.Top, typeof(ChineseCalendarSolarYearActivity));
            intent.PutExtra("SelectedYear", 2026);
            Device.StartActivity(Device.Top, intent, -1, null);
            string screen = Cells(app.Run("screen"));

            Assert.Contains("\"Solar month\" | \"Start date\" | \"Chinese name\" | \"Stem and branch\" | \"Zodiac sign\" | \"Luo Pan direction\" | \"Term start\" | \"Sun longitude\" | \"Solar term\"", screen);
            // Twenty-four cells are labelled J or Z with a number, one for each solar term.
            Assert.Equal(24, Regex.Matches(screen, "\"[JZ]\\d+\"").Count);
            Assert.Contains("\"1\" | \"Feb 4\" | \"04:02\"", screen);
            Assert.Contains("\"Geng-Yin\"", screen);
            // Z2 at 0° of sun longitude is the spring equinox. Its row runs from date to Chinese
            // name, so the columns are checked in order.
            Assert.Contains("\"Mar 20\" | \"22:46\" | \"0°\" | \"Z2\" | \"Spring equinox\" | \"Chunfen\"", screen);
            Assert.Contains("\"Dec 22\" | \"04:50\" | \"270°\" | \"Z11\" | \"Winter solstice\" | \"Dongzhi\"", screen);
            Assert.Contains("\"Jan 20\" | \"15:30\" | \"300°\" | \"Z12\" | \"Major cold\" | \"Dahan\"", screen);
        }
    }
}
