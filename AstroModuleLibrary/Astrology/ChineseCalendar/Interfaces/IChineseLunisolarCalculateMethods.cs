/*
 * Computes a LunisolarYear for a given Gregorian year, and declares Dispose so callers can have an
 * implementation release whatever it holds.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces
{
    /// <summary>
    /// Методы расчета китайских лунных данных.
    /// </summary>
    public interface IChineseLunisolarCalculateMethods
    {
        LunisolarYear CalculateLuninsolarYear(int gregorianYear);

        void Dispose();
    }
}
