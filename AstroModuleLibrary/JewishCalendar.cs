using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Jewish calendar (Meeus ch. 9).
    /// </summary>
    public static class JewishCalendar
    {
        /// <summary>
        /// Date of Pesach (15 Nisan) of the given Christian year, in the Gregorian or the Julian
        /// calendar; Meeus's method, valid from year 1 on (and back to -442 in the Julian calendar).
        /// </summary>
        public static CalendarDate DateOfPesach(long Year, bool bGregorianCalendar)
        {
            long C = Year / 100;
            long S = bGregorianCalendar ? (3 * C - 5) / 4 : 0;
            long a = ((12 * Year + 12) % 19 + 19) % 19;
            long b = ((Year % 4) + 4) % 4;
            double Q = -1.904412361576 + 1.554241796621 * a + 0.25 * b - 0.003177794022 * Year + S;
            double intQ = Math.Floor(Q);
            long j = (((long)intQ + 3 * Year + 5 * b + 2 - S) % 7 + 7) % 7;
            double r = Q - intQ;
            long D;
            if (j == 2 || j == 4 || j == 6)
                D = (long)intQ + 23;
            else if (j == 1 && a > 6 && r >= 0.632870370)
                D = (long)intQ + 24;
            else if (j == 0 && a > 11 && r >= 0.897723765)
                D = (long)intQ + 23;
            else
                D = (long)intQ + 22;
            return D > 31 ? new CalendarDate { Year = Year, Month = 4, Day = D - 31 } : new CalendarDate { Year = Year, Month = 3, Day = D };
        }
    }
}
