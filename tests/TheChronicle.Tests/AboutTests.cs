/*
 * Starts the app, opens About from the menu and checks its name, year-range and version texts. It
 * then taps the About screen's three links while the device finds no app for any intent, and
 * checks which URIs were asked for and in what order. Finally it checks that About is still on
 * screen.
 */
using System;
using System.Collections.Generic;
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    [Collection("App")]
    public class AboutTests
    {
        [Fact]
        public void AboutShowsTheManifestVersionAndItsLinksFallBackWithoutAnAppToOpenThem()
        {
            using var app = new AppHost();
            string s = app.Run("wait 6000\nmenu About\nscreen");
            Assert.Contains("txtAppName [TextView] \"The Chronicle\"", s);
            Assert.Contains($"txtYear [TextView] \"2016 - {DateTime.Now.Year}\"", s);
            // The \n right after the closing quote pins the end of that dump line, so the text
            // must end at the comma with nothing after it.
            Assert.Contains("txtVersion [TextView] \"1.0.0,\"\n", s);
            Assert.Contains("txtVersionCode [TextView] \"vc:1\"", s);

            // No app takes them: the store page, then the Instagram app and its web page; the mail finds no client first.
            var asked = new List<string>();
            // Returning false tells the device that no app took the intent, so each tap falls back
            // to its next choice; the handler only records each intent's URI.
            Device.ExternalIntentHandler = intent => { asked.Add(intent.Data.ToString()); return false; };
            // The handler is static on Device, so finally clears it even when the assertion
            // throws, and later tests in the collection see the default again.
            try
            {
                Assert.Equal("", app.Run("tap imgGooglePlay\ntap button_feedback\ntap imgInstagram"));
            }
            finally { Device.ExternalIntentHandler = null; }
            Assert.Equal(new[] { "market://details?id=TheChronicle", "https://www.instagram.com/_u/sample_app_profile",
                "http://instagram.com/sample_app_profile" }, asked);
            Assert.Contains("txtAppName [TextView] \"The Chronicle\"", app.Run("screen"));
        }
    }
}
