/*
 * Scripts the app through AppHost to create a person, write notes with a link, a table and an
 * image, and save. It then reads the stored HTML back and checks that reopening the editor shows
 * the saved notes, while text typed and left with back is not kept. Each Run takes
 * newline-separated commands and returns what they print, here the screen dumps.
 */
using System.IO;
using System.Text.RegularExpressions;
using Android.Webkit;
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class NotesEditorTests
    {
        [Fact]
        public void PersonNotesWithLinkTableAndImageAreSavedAndComeBackAndBackKeepsThem()
        {
            using var app = new AppHost();
            string png = Path.Combine(Path.GetTempPath(), "notes-editor-test.png");
            File.WriteAllBytes(png, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10 });
            app.Run("wait 6000\nmenu BirthdaysList\nmenu action_create_person\ntype edit_personFirstName Ivan\ncheck radio_male\n" +
                "type single_day_picker 1990-05-17 10:30\ntap find_birthplace_button\nmaptap 50.45 30.52\ntap imgLocationIsOk\n" +
                "tap btn_notes\ntype wvEditor Met in Lviv\ntap action_insert_link\ntype et_address https://lviv.ua\ntype et_display_text city\ntap btn_ok");
            // Undo takes out the link just inserted and leaves only the typed text. The redo that
            // follows puts it back, since the stored HTML later holds the anchor.
            Assert.Contains("wvEditor [WebView] document \"Met in Lviv\"", app.Run("menu toolbar_undo\nscreen"));
            app.Run("menu toolbar_redo\n" +
                "tap action_insert_table\ntype et_rows 2\ntype et_cols 3\ntap btn_ok\n" +
                $"image {png}\ntap action_insert_image\nmenu toolbar_done\ntap save_person_button");
            // People are listed in the order they were added; the test run's data folder may hold others before.
            int last = Regex.Matches(app.Run("screen"), "\n *row \\d+:").Count - 1;
            app.Run($"tap rv_clients {last}\nwait 1500");

            // An empty 2×3 table comes back as two rows of three cells, each holding only a line
            // break.
            string row = "<tr><td><br></td><td><br></td><td><br></td></tr>";
            Assert.Contains("Met in Lviv<a href=\"https://lviv.ua\">city</a><table>" + row + row + "</table>" +
                "<img src=\"data:image/png;base64,iVBORw0KGgo=\"", ((WebView)Screen.Find("webViewNotes")).Html);

            string s = app.Run($"back\nfling rv_clients {last} right\nwait 500\ntap btnNotes\nscreen");
            Assert.Contains("wvEditor [WebView] document \"Met in Lvivcity", s);

            // Text typed and then left with back is dropped, so the editor reopens with the saved
            // notes.
            s = app.Run("type wvEditor Never mind\nback\ntap btnNotes\nscreen");
            Assert.Contains("wvEditor [WebView] document \"Met in Lvivcity", s);
        }
    }
}
