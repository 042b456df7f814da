using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Interfaces
{
    /// <summary>
    /// Методы расчета китайских солнечных данных.
    /// </summary>
    public interface IChineseSolarCalculateMethods
    {
        /// <summary>
        /// Takes a Gregorian year number and returns the 24 solar terms for that year.
        /// </summary>
        SolarTermYear CalculateSolarYearOf24SolarTerms(int gregorianYear);

        /// <summary>
        /// Not IDisposable, so callers call Dispose explicitly.
        /// </summary>
        void Dispose();
    }
}
