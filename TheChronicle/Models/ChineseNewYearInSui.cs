/*
 * Holds one row of a Chinese new-year listing. It stores the Gregorian and Chinese year numbers,
 * the starting date and weekday as text, the year's name, a leap-year flag, the cycle and year
 * within it, and stem, branch and marriage-augury values from the astrology library's enums.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;

namespace TheChronicle.Models
{
    public class ChineseNewYearInSui
    {
        public int GregorianYear { get; private set; }

        public int ChineseYear { get; private set; }

        public string StartingDate { get; private set; }

        public string DayOfWeek { get; private set; }

        /// <summary>
        /// ZodiacAnimalImage, IsALeapYear, Cycle and YearOfCycle have public setters and can be
        /// changed after construction. The other properties are fixed once the constructor runs.
        /// </summary>
        public int ZodiacAnimalImage { get; set; }

        public string NameOfYear { get; private set; }

        public bool IsALeapYear { get; set; }

        public int Cycle { get; set; }

        public int YearOfCycle { get; set; }

        public CelestialStemFlags Stem { get; private set; }

        public TerrestrialBranchesFlags Branch { get; private set; }

        public MarriageAuguryFlags MarriageAuguryType { get; private set; }

        public ChineseNewYearInSui(int GregorianYear, int ChineseYear,
            string StartingDate,
            string DayOfWeek, int ZodiacAnimalImage,
            string NameOfYear, bool IsALeapYear, int Cycle, int YearOfCycle,
            CelestialStemFlags Stem, TerrestrialBranchesFlags Branch,
            MarriageAuguryFlags MarriageAuguryType)
        {
            this.GregorianYear = GregorianYear;
            this.ChineseYear = ChineseYear;
            this.StartingDate = StartingDate;
            this.DayOfWeek = DayOfWeek;
            this.ZodiacAnimalImage = ZodiacAnimalImage;
            this.NameOfYear = NameOfYear;
            this.IsALeapYear = IsALeapYear;
            this.Cycle = Cycle;
            this.YearOfCycle = YearOfCycle;
            this.Stem = Stem;
            this.Branch = Branch;
            this.MarriageAuguryType = MarriageAuguryType;
        }
    }
}
