/*
 * Drives the Birthdays list with device commands and reads the screen dumps. Each test fills the
 * new-person form from the shared Form script, saves it, and checks the list, the editor or the
 * details screen. People saved by earlier tests stay listed, so rows are found by name with RowOf.
 * The tests cover adding a person (an empty first name is refused), editing by a right swipe,
 * deleting with undo by a left swipe, and the details screen with a folded section.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TheChronicle.Tests
{
    // A person born 1990-05-17 10:30 at 50.45 N, 30.52 E (zone Etc/GMT-2 here). Pillars: year Geng-Wu, month Xin-Si
    // (after Lixia), day Ren-Wu, hour Yi-Si. The Moon (Meeus ch. 47, checked apart): 320.54°, Aquarius 20°32';
    // new moon 1990-04-25 04:28 UT, so lunar day 22, from the moonrise at 00:52 (+02:00).
    [Collection("App")]
    public class BirthdaysTests
    {
        // The user database outlives a test (AppHost: one data folder, the app's statics), so earlier tests' people may be
        // listed too: each test has its own names and finds its row by name.
        private const string Form = "wait 6000\nmenu BirthdaysList\nmenu action_create_person\ntype edit_personLastName Petrenko\n" +
            "check radio_male\ntype single_day_picker 1990-05-17 10:30\ntap find_birthplace_button\nmaptap 50.45 30.52\ntap imgLocationIsOk\n";

        /// <summary>
        /// Form fills everything but the first name, so Add types that last, saves and returns the
        /// list screen with the new row.
        /// </summary>
        private static string Add(AppHost app, string firstName) => app.Run(Form + $"type edit_personFirstName {firstName}\ntap save_person_button\nscreen");

        /// <summary>
        /// Walks the dump line by line, keeping the number from the latest "row N:" header; the
        /// first later line containing the name returns that N. A name found before any header, or
        /// not found at all, gives -1. For example, with "row 0:", "…\"Petrenko Ivan\"", "row 1:",
        /// "…\"Petrenko Bohdan\"", the name "\"Petrenko Bohdan\"" gives 1.
        /// </summary>
        private static int RowOf(string screen, string name)
        {
            int row = -1;
            foreach (var line in screen.Split('\n'))
            {
                // The header may be indented, since the dump nests rows under their list.
                var m = Regex.Match(line, @"^\s*row (\d+):");
                if (m.Success) row = int.Parse(m.Groups[1].Value);
                else if (line.Contains(name)) return row;
            }
            return -1;
        }

        [Fact]
        public void AddedPersonIsListedWithAgeSignPillarsAndPhotoAndAnEmptyFirstNameIsRefused()
        {
            using var app = new AppHost();
            string s = app.Run(Form + "screen");
            Assert.Contains("txt_TimeZoneOffsetAuto [TextView] \"GMT +02:00\"", s);

            // Saving with the first name still empty opens a dialog listing the missing field
            // instead of saving.
            s = app.Run("tap save_person_button\nscreen");
            Assert.Contains("dialog \"Please fill in:\"\n  message \"- First name\n\"", s);

            string photo = Path.Combine(Path.GetTempPath(), "birthdays-test-face.png");
            File.WriteAllBytes(photo, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 4, 0, 0, 0, 4 });
            // "button positive" closes the refusal dialog before the form is completed with a
            // first name, a photo and notes; the notes show iv_textIndicator on the form.
            s = app.Run($"button positive\ntype edit_personFirstName Ivan\nimage {photo}\ntap edit_photo_button\n" +
                "tap btn_notes\ntype wvEditor Poet\nmenu toolbar_done\nscreen");
            Assert.Contains("iv_textIndicator [ImageView]", s);

            s = app.Run("tap save_person_button\nscreen");
            Assert.Contains("textViewName [TextView] \"Petrenko Ivan\"", s);
            Assert.Contains("textViewBithDate [TextView] \"17.05.1990 10:30\"", s);
            // The pattern takes a two-digit year count and singular or plural units, and includes
            // the trailing space of the age text.
            Assert.Matches("textViewAge \\[TextView\\] \"\\d\\d years? \\d+ months? \\d+ days? \"", s);
            Assert.Contains("imageViewStudentPicture [CircleImageView] image ivan_1990_05_17_", s);
            Assert.Contains("imageViewZodiacSign [ImageView] image ic_taurus_thumb", s);
            Assert.Contains("earthlyBranchYear [ImageView] image ic_wu", s);
            Assert.Contains("earthlyBranchMonth [ImageView] image ic_si", s);
            Assert.Contains("heavenlyStemDay [ImageView] image ren_yang_water", s);

            // The date the picker shows at first, twenty years back at noon, is saved as it is.
            s = app.Run("menu action_create_person\ntype edit_personFirstName Taras\ncheck radio_male\ntap find_birthplace_button\n" +
                "maptap 50.45 30.52\ntap imgLocationIsOk\ntap save_person_button\nscreen");
            // With no last name the listed name is a space and then the first name, so " Taras" is
            // matched with its leading space.
            Assert.Matches($"textViewName \\[TextView\\] \" Taras\"\\s+textViewBithDate \\[TextView\\] \"{System.DateTime.Now.AddYears(-20):dd.MM.yyyy} 12:00\"", s);
        }

        [Fact]
        public void SwipeRightEditsThePersonToAnUnknownTime()
        {
            using var app = new AppHost();
            int row = RowOf(Add(app, "Bohdan"), "\"Petrenko Bohdan\"");
            // A right fling opens the editor, whose ids differ from the form's
            // (txtTimeZoneOffsetAuto here, txt_TimeZoneOffsetAuto there).
            string s = app.Run($"fling rv_clients {row} right\nscreen");
            Assert.Contains("editTextFirstName [EditText] \"Bohdan\"", s);
            Assert.Contains("txtTimeZoneOffsetAuto [TextView] \"GMT +02:00\"", s);

            s = app.Run("check check_box_birthtime_unknown\ntap btnSavePersonInfo\nscreen");
            // The newline and the exact indent require textViewBithDate to be the line right after
            // the name, showing the date with no time.
            Assert.Contains("textViewName [TextView] \"Petrenko Bohdan\"\n                    textViewBithDate [TextView] \"17.05.1990\"", s);

            // The row is looked up again in the new dump, and the wait lets the details screen
            // fill before it is read.
            s = app.Run($"tap rv_clients {RowOf(s, "\"Petrenko Bohdan\"")}\nwait 1500\nscreen");
            Assert.Contains("txtBirthDay [TextView] \"17 May 1990, GMT +02:00\"", s);
            // With the birth time unknown, no hour pillar is shown.
            Assert.DoesNotContain("txtEarthlyBranchesHourName", s);
        }

        [Fact]
        public void SwipeLeftDeletesAndUndoBringsThePersonBack()
        {
            using var app = new AppHost();
            Add(app, "Mykola");
            string s = app.Run("menu action_create_person\ntype edit_personFirstName Olena\ncheck radio_female\ntype single_day_picker 2001-02-10 12:00\n" +
                "tap find_birthplace_button\nmaptap 48.85 2.35\ntap imgLocationIsOk\ntap save_person_button\nscreen");
            // The quoted " Olena" matches only the person with no last name.
            s = app.Run($"fling rv_clients {RowOf(s, "\" Olena\"")} left\nscreen");
            Assert.DoesNotContain("\" Olena\"", s);
            Assert.Contains("\"Petrenko Mykola\"", s);
            Assert.Contains("snackbar_text [TextView] \"Person deleted\"", s);

            // The undo action brings the row back and dismisses the snackbar, so its text is gone
            // from the dump.
            s = app.Run("tap snackbar_action\nscreen");
            Assert.Contains("textViewName [TextView] \" Olena\"", s);
            Assert.Contains("imageViewZodiacSign [ImageView] image ic_aquarius_thumb", s);
            Assert.DoesNotContain("snackbar_text", s);
        }

        [Fact]
        public void TapShowsDetailsWithPillarsLunarDayAndMoonAndKeepsFoldedSectionsPerPerson()
        {
            using var app = new AppHost();
            int row = RowOf(Add(app, "Danylo"), "\"Petrenko Danylo\"");
            string s = app.Run($"tap rv_clients {row}\nwait 1500\nscreen");
            Assert.Contains("txtEarthlyBranchesYearName [TextView] \"Geng-Wu\"", s);
            Assert.Contains("txtEarthlyBranchesMonthName [TextView] \"Xin-Si\"", s);
            Assert.Contains("txtEarthlyBranchesDayName [TextView] \"Ren-Wu\"", s);
            Assert.Contains("txtEarthlyBranchesHourName [TextView] \"Yi-Si\"", s);
            Assert.Contains("txtLunarDay [TextView] \"Born on lunar day 22 (5/17/90 12:52", s);
            Assert.Contains("txtzSignTropicalSun [TextView] \"Taurus\\n(26°11'", s);
            Assert.Contains("txtzSignTropicalMoon [TextView] \"Aquarius\\n(20°32'", s);

            // The western-astrology section is folded, then the same person is reopened: the table
            // is still listed but its Moon sign is not, while the Chinese pillars stay shown.
            s = app.Run($"tap btn_visibility_western_astrology\nback\ntap rv_clients {row}\nwait 1500\nscreen");
            Assert.Contains("table_western_astrology [GridLayout]", s);
            Assert.DoesNotContain("txtzSignTropicalMoon", s);
            Assert.Contains("txtEarthlyBranchesYearName [TextView] \"Geng-Wu\"", s);
        }
    }
}
