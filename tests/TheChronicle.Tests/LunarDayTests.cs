/*
 * Sets a fixed moment and place and checks the lunar day on the main screen. Tapping the Moon
 * opens its details, where a note is written and then hidden. After a restart the same day must
 * appear, with the note still kept but hidden until show_hide_btn is tapped.
 */
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    // 2026-12-13 12:00 (GMT 00:00 here) at 50.45 N, 30.52 E. Reckoned apart (Meeus ch. 47, truncated): new moon
    // 2026-12-09 00:52 UT, moonrises 12-09 06:37, 12-10 07:27, 12-11 08:05, 12-12 08:34, 12-13 08:55, 12-14 09:12 UT,
    // so lunar day 6 from 08:55 to 09:12 next day; the Moon at 08:55 Aquarius 8.27°, at 09:12 Aquarius 20.29°,
    // at 12:00 Aquarius 9.79°.
    [Collection("App")]
    public class LunarDayTests
    {
        /// <summary>
        /// Put ahead of every screen read, including the one after the restart, so both reads refer
        /// to the same moment.
        /// </summary>
        private const string Noon = "location 50.45 30.52\ntap txtDatePicker\ndate 2026 12 13\ntap txtTimePicker\ntime 12 0\n";

        [Fact]
        public void MoonTapShowsTheLunarDayAndItsNoteWhichIsKeptAndStaysHiddenAfterARestart()
        {
            using var app = new AppHost();
            string s = app.Run("wait 6000\n" + Noon + "screen");
            Assert.Contains("txtDayNumber [TextView] \"6\"", s);
            Assert.Contains("txtLunarPeriodDuration [TextView] \"12/13/26 8:55\u202fAM - 12/14/26 9:12\u202fAM\"", s);
            Assert.Contains("txtMoonZSignName [TextView] \"Aquarius (9°48'1\")\"", s);

            s = app.Run("tap llMoonContainer\nwait 300\nscreen");
            // The embedded newline and indent require these fields on consecutive lines of the
            // dump, in this order.
            Assert.Contains("lunar_day_name [TextView] \"6 lunar day\"\n    dtime_start_day [TextView] \"12/13/26 8:55\u202fAM\"", s);
            Assert.Contains("start_day_zsign_name [TextView] \"Aquarius (8°16'58\")\"\n    dtime_end_day [TextView] \"12/14/26 9:12\u202fAM\"", s);
            // From 08:55 to 09:12 the next day is 24 h 17 m; the seconds come from the unrounded
            // moonrises.
            Assert.Contains("end_day_zsign_name [TextView] \"Aquarius (20°18'9\")\"\n    day_duration [TextView] \"24h:17m:05s\"", s);
            Assert.Contains("z_sign_of_lunar_day_title [TextView] \"Moon in Aquarius (9°48'1\")\"", s);

            const string note = "day_user_description [WebView] page \"Sow the beans\"";
            s = app.Run("tap note_lunar_day_description\ntype wvEditor Sow the beans\nmenu toolbar_done\nscreen");
            Assert.Contains(note, s);
            Assert.Contains(note, app.Run("tap btnOk\nwait 400\ntap llMoonContainer\nwait 300\nscreen"));
            // The show/hide button hides the note in the open details, and btnOk then closes them.
            Assert.DoesNotContain(note, app.Run("tap show_hide_btn\nscreen"));
            app.Run("tap btnOk");

            Device.Launch(typeof(MainApplication).Assembly);
            s = app.Run("wait 6000\n" + Noon + "tap llMoonContainer\nwait 300\nscreen");
            Assert.Contains("lunar_day_name [TextView] \"6 lunar day\"", s);
            Assert.DoesNotContain(note, s);
            Assert.Contains(note, app.Run("tap show_hide_btn\nscreen"));
        }
    }
}
