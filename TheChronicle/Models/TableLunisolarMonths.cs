/*
 * Holds one row of a lunisolar months table as three groups of cell values: date text, a celestial
 * stem and a lunar month. The groups are exposed through get-only properties, so a row keeps the
 * same three objects, while their own properties are settable and are filled in place.
 */
namespace TheChronicle.Models
{
    public sealed class TableLunisolarMonths
    {
        public Cell_Date CellDate { get; }
        public Cell_CelestialStem CellCelestialStem { get; }
        public Cell_LunarMonth CellLunarMonth { get; }

        /// <summary>
        /// All three cell objects are created here, so CellDate, CellCelestialStem and
        /// CellLunarMonth are never null and callers only set their properties.
        /// </summary>
        public TableLunisolarMonths()
        {
            CellDate = new Cell_Date();
            CellCelestialStem = new Cell_CelestialStem();
            CellLunarMonth = new Cell_LunarMonth();
        }

        public class Cell_Date
        {
            public string GregorianDate { get; set; }
            public string GregorianTime { get; set; }
        }

        public class Cell_CelestialStem
        {
            public int Id { get; set; }
            public string Stem { get; set; }
            public string ChineseMarker { get; set; }
            public string Polarity { get; set; }
            public string Element { get; set; }
            public string ElementName { get; set; }
            public string Direction { get; set; }
            /// <summary>
            /// The colour is kept as text; nothing here checks its format.
            /// </summary>
            public string CelestialStemHEXColor { get; set; }
        }

        public class Cell_LunarMonth
        {
            public int MonthNumber { get; set; }
            /// <summary>
            /// IsLeapMonth and LeapMonthName are set separately; nothing here keeps them
            /// consistent.
            /// </summary>
            public bool IsLeapMonth { get; set; }
            public string ChineseName { get; set; }
            public string Name { get; set; }
            public string LeapMonthName { get; set; }  //Название високосного месяца
            public string EarlyBranchName { get; set; }
            public string PhenologicalName { get; set; }
            public string CellestianStemChineseName { get; set; } //Китайское название Небесного Ствола
            public string TerrestrialBranchChineseName { get; set; } //Китайское название Земной Ветви
            public int TotalDays { get; set; }
        }
    }
}
