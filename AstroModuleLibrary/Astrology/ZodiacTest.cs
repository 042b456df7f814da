/*
 * Developer routines that run the ayanamsa and zodiac-sign code on fixed dates. AyanamsaTest
 * converts one date to a Julian date, computes each listed ayanamsa for it and hands a label and
 * value to Print. ConstellationTest hides the console window through the imported Windows calls,
 * then asks TropicalAndSiderealZodiac for the Sun's sign on one date under two ayanamsa choices.
 * The two tests share only the window constants and can run in any order.
 */
using System;
using static AstroModuleLibrary.AADate;
using AstroModuleLibrary.Astrology.Enums;
using System.Runtime.InteropServices;

namespace AstroModuleLibrary.Astrology
{
    /// <summary>
    /// Developer routines for the ayanamsa and zodiac sign code; Print has an empty body, so no
    /// results are shown.
    /// </summary>
    class ZodiacTest
    {
        // Hide
        const int SW_HIDE = 0;
        // Show
        const int SW_SHOW = 5;
        /// <summary>
        /// These Windows console API imports are called only from ConstellationTest.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern IntPtr GetConsoleWindow();
        /// <summary>
        /// nCmdShow takes one of the SW_ constants above; the returned bool is not used by the
        /// caller.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// The only caller is AyanamsaTest, which passes a free-text label and the computed value.
        /// </summary>
        static void Print(string ayanamsaName, double ayanamsa)
        {
            
        }

        /// <summary>
        /// Computes every ayanamsa for JD of 1990-01-01 00:00; the results are discarded because
        /// Print is empty.
        /// </summary>
        public static void AyanamsaTest()
        {
            // The Julian date is computed once and reused by every ayanamsa call below.
            var date = new AADate(1990, 1, 1, 0, 0, 0, true);
            var JD = date.Julian();

            // Each call is independent, and adding a value to AyanamsaFlags does not add a line
            // here.
            Print("ALDEBARAN_15TAU", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.ALDEBARAN_15TAU));
            Print("BABYL_ETPSC", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.BABYL_ETPSC));
            Print("BABYL_HUBER", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.BABYL_HUBER));
            Print("BABYL_KUGLER1", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.BABYL_KUGLER1));
            Print("BABYL_KUGLER2", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.BABYL_KUGLER2));
            Print("BABYL_KUGLER3", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.BABYL_KUGLER3));
            Print("DELUCE", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.DELUCE));
            Print("DJWHAL_KHUL", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.DJWHAL_KHUL));
            Print("FAGAN_BRADLEY", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.FAGAN_BRADLEY));
            Print("GALCENT_0SAG", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.GALCENT_0SAG));
            Print("HIPPARCHOS", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.HIPPARCHOS));
            Print("HOUCK", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.HOUCK));
            Print("JN_BHASIN", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.JN_BHASIN));
            Print("KRISHNAMURTI", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.KRISHNAMURTI));
            // The label LAHIRI differs from the flag name LAHIRI_STANDARD.
            Print("LAHIRI", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.LAHIRI_STANDARD));
            Print("LARRY_ELY", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.LARRY_ELY));
            Print("RAMAN", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.RAMAN));
            Print("SASSANIAN", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.SASSANIAN));
            Print("SHILL_POND", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.SHILL_POND));
            Print("SUNDARA_RAJAN", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.SUNDARA_RAJAN));
            Print("TROPICAL", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.TROPICAL));
            Print("TRUE_CHITRAPAKSHA", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.TRUE_CHITRAPAKSHA));
            Print("TRUE_FAGAN_BRADLEY", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.TRUE_FAGAN_BRADLEY));
            Print("TRUE_PUSHYA_PAKSHA", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.TRUE_PUSHYA_PAKSHA));
            Print("USHASHASHI", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.USHASHASHI));
            Print("YUKTESHWAR", Ayanamsa.CalculateAyanamsa(JD, AyanamsaFlags.YUKTESHWAR));
        }

        /// <summary>
        /// Hides the console window, then gets the Sun sign for the same date under Krishnamurti
        /// and under tropical, so the two results can be compared.
        /// </summary>
        public static void ConstellationTest()
        {
            // A zero handle from GetConsoleWindow is not checked before ShowWindow is called.
            ShowWindow(GetConsoleWindow(), SW_HIDE);

            // GetPlanetZodiacSignOnTheDate treats this Julian date as UTC and converts it to TT
            // itself.
            var date = new AADate(2016, 4, 14, 0, 0, 0, true);
            var JD = date.Julian();

            // The returned ZodiacalSignInfo is discarded, so nothing is kept from this call.
            TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(JD,
                AyanamsaFlags.KRISHNAMURTI, CelestialBodyEnum.Sun);

            // Only the ayanamsa differs from the call above, so the two signs can differ only
            // through the offset added to the Sun's longitude before the sign is picked.
            TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(JD,
                AyanamsaFlags.TROPICAL, CelestialBodyEnum.Sun);
        }

    }
}
