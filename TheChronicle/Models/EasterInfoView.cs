/*
 * Holds one year's Easter dates as formatted text for the Jewish, Julian, Gregorian and New Julian
 * reckonings. It also holds flags for when two of them coincide and for kyriopascha in each
 * calendar. All values are fixed at construction.
 */
namespace TheChronicle.Models
{
    public class EasterInfoView
    {
        public int EasterYear { get; private set; }

        public string JewishEasterDate { get; private set; }
        public string JulianEasterDate { get; private set; }
        public string GregorianEasterDate { get; private set; }
        public string NewJulianEasterDate { get; private set; }

        /// <summary>
        /// JewishAndCatholic and CatholicAndOrthodox are stored as given; this class never compares
        /// the date strings itself.
        /// </summary>
        public bool JewishAndCatholic { get; private set; }

        public bool CatholicAndOrthodox { get; private set; }

        public bool IsJulianKyriopascha { get; private set; }

        public bool IsCatholicKyriopascha { get; private set; }

        public bool IsOrthodoxKyriopascha { get; private set; }

        /// <summary>
        /// Five bools follow four date strings in a fixed order, and the compiler cannot catch two
        /// swapped arguments of the same type.
        /// </summary>
        public EasterInfoView(int EasterYear, string JewishEasterDate, string JulianEasterDate, string GregorianEasterDate, 
            string NewJulianEasterDate, bool JewishAndCatholic, bool CatholicAndOrthodox, bool IsJulianKyriopascha, bool IsCatholicKyriopascha,
            bool IsOrthodoxKyriopascha)
        {
            this.EasterYear = EasterYear;
            this.JewishEasterDate = JewishEasterDate;
            this.JulianEasterDate = JulianEasterDate;
            this.GregorianEasterDate = GregorianEasterDate;
            this.NewJulianEasterDate = NewJulianEasterDate;
            this.JewishAndCatholic = JewishAndCatholic;
            this.CatholicAndOrthodox = CatholicAndOrthodox;
            this.IsJulianKyriopascha = IsJulianKyriopascha;
            this.IsCatholicKyriopascha = IsCatholicKyriopascha;
            this.IsOrthodoxKyriopascha = IsOrthodoxKyriopascha;
        }
    }
}
