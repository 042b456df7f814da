namespace AstroModuleLibrary
{
    /// <summary>
    /// Date of Easter (Meeus ch. 8).
    /// </summary>
    public static class Easter
    {
        /// <summary>
        /// Gregorian computus if bGregorianCalendar, else the Julian one, with its date in the
        /// Julian calendar.
        /// </summary>
        public static EasterDetails Calculate(long Year, bool bGregorianCalendar)
        {
            long n;
            if (bGregorianCalendar)
            {
                long a = Year % 19;
                long b = Year / 100;
                long c = Year % 100;
                long d = b / 4;
                long e = b % 4;
                long f = (b + 8) / 25;
                long g = (b - f + 1) / 3;
                long h = (19 * a + b - d - g + 15) % 30;
                long i = c / 4;
                long k = c % 4;
                long l = (32 + 2 * e + 2 * i - h - k) % 7;
                long m = (a + 11 * h + 22 * l) / 451;
                n = h + l - 7 * m + 114;
            }
            else
            {
                long d = (19 * (Year % 19) + 15) % 30;
                long e = (2 * (Year % 4) + 4 * (Year % 7) - d + 34) % 7;
                n = d + e + 114;
            }
            return new EasterDetails { Month = n / 31, Day = n % 31 + 1 };
        }

        /// <summary>
        /// Julian day of the Orthodox (Julian computus) Easter, to be read in the Gregorian calendar.
        /// </summary>
        public static double DateOfOrthodoxEasterForNewCalendar(long Year)
        {
            EasterDetails details = Calculate(Year, false);
            return new AADate(Year, details.Month, details.Day, false).Julian();
        }
    }
}
