/*
 * Follows one session on the main screen. It takes a GPS fix at Paris, then types coordinates that
 * are refused until both are in range and then accepted for Tokyo, then taps a place on the map
 * near Sydney. Each place is checked through the coordinate line and the sun times, and a final
 * restart must still show the last place.
 */
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class LocationTests
    {
        // Sun times of 2026-12-13 in the device zone (UTC), checked against a NOAA-style sunrise. The device keeps its
        // last fix from test to test, and GPS takes the last fix, so the fix comes first.
        [Fact]
        public void GpsTypedAndMapPlacesShowOnTheMainScreenAndTheLastIsKept()
        {
            using var app = new AppHost();
            string s = app.Run("wait 6000\ntap txtDatePicker\ndate 2026 12 13\n" +
                "location 48.8566 2.3522\ntap sab_currenLocation_btn\ntap mGpsDefinition\nwait 500\nscreen");
            // 48.8566° is 48° 51.396', that is 51' 23.76", shown as 24"; 2.3522° gives 21' 07.92",
            // shown as 08".
            Assert.Contains("sab_txtLatLong [TextView] \"48°51'24\"N, 2°21'08\"E GMT 00:00\"", s);
            Assert.Contains("txtSunRise [TextView] \"7:35\u202fAM\"", s);
            Assert.Contains("txtSunSet [TextView] \"3:53\u202fPM\"", s);

            const string refusal = "txtShowError [TextView] \"Enter both fields: latitude from -90 to 90, longitude from -180 to 180\"";
            s = app.Run("tap sab_currenLocation_btn\ntap mInputLocation\ntype latitude 95\nbutton positive\nscreen");
            Assert.Contains("latitude [EditText] \"95\"", s);
            Assert.Contains(refusal, s);
            s = app.Run("type longitude 139.69\nbutton positive\nscreen");
            // After the longitude is entered, the latitude field shows 90 and the refusal stays.
            Assert.Contains("latitude [EditText] \"90\"", s);
            Assert.Contains(refusal, s);
            s = app.Run("type latitude 35.68\nbutton positive\nwait 300\nscreen");
            Assert.Contains("sab_txtLatLong [TextView] \"35°40'48\"N, 139°41'24\"E GMT 00:00\"", s);
            // Times stay in UTC, so the Tokyo sunset falls in the morning.
            Assert.Contains("txtSunSet [TextView] \"7:28\u202fAM\"", s);

            s = app.Run("tap sab_currenLocation_btn\ntap mSearchLocationOnMap\nmaptap -33.87 151.21\ntap imgLocationIsOk\nwait 300\nscreen");
            // South latitude: 0.87° is 52.2', so the line shows 52'12"S.
            Assert.Contains("sab_txtLatLong [TextView] \"33°52'12\"S, 151°12'36\"E GMT 00:00\"", s);
            Assert.Contains("txtSunRise [TextView] \"6:38\u202fPM\"", s);
            Assert.Contains("txtSunSet [TextView] \"9:00\u202fAM\"", s);

            Device.Launch(typeof(MainApplication).Assembly);
            Assert.Contains("sab_txtLatLong [TextView] \"33°52'12\"S, 151°12'36\"E", app.Run("wait 6000\nscreen"));
        }
    }
}
