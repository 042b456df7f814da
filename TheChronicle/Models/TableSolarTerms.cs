/*
 * Holds one row of a solar terms table as nine groups of cell values: date, sun longitude, term
 * designation, term name, meaning, celestial stem, solar month, LuoPan direction and astrological
 * sign. Each group is a get-only property created with the row, and callers fill the group's
 * settable fields in place.
 */
namespace TheChronicle.Models
{
    public sealed class TableSolarTerms
    {
        public Cell_Date CellDate { get; }
        public Cell_SunLongitude CellSunLongitude { get; }
        public Cell_SolarTermDesignation CellSolarTermDesignation { get; }
        public Cell_SolarTerm CellSolarTerm { get; }
        public Cell_Meaning CellMeaning { get; }
        public Cell_CelestialStem CellCelestialStem { get; }
        public Cell_SolarMonth CellSolarMonth { get; }
        public Cell_LuoPanDirection CellLuoPanDirection { get; }
        public Cell_AstrologicalSign CellAstrologicalSign { get; }

        /// <summary>
        /// Every group is created here, so none of the nine properties is ever null.
        /// </summary>
        public TableSolarTerms()
        {
            CellDate = new Cell_Date();
            CellSunLongitude = new Cell_SunLongitude();
            CellSolarTermDesignation = new Cell_SolarTermDesignation();
            CellSolarTerm = new Cell_SolarTerm();
            CellMeaning = new Cell_Meaning();
            CellCelestialStem = new Cell_CelestialStem();
            CellSolarMonth = new Cell_SolarMonth();
            CellLuoPanDirection = new Cell_LuoPanDirection();
            CellAstrologicalSign = new Cell_AstrologicalSign();
        }

        public class Cell_Date
        {
            public string GregorianDate { get; set; }
            public string GregorianTime { get; set; }
        }

        public class Cell_SunLongitude
        {
            public string Longitude { get; set; }
        }

        public class Cell_SolarTermDesignation
        {
            public string SolarTermDesignation { get; set; }
        }

        public class Cell_SolarTerm
        {
            public string ChineseName { get; set; }
            public string ChineseMarker { get; set; }
        }

        public class Cell_Meaning
        {
            public string Meaning { get; set; }
            public string Interpretation { get; set; }
        }

        /// <summary>
        /// This is a separate type from TableLunisolarMonths.Cell_CelestialStem despite the shared
        /// name, and it has no Direction property, so values cannot be assigned across the two.
        /// </summary>
        public class Cell_CelestialStem
        {
            public int Id { get; set; }
            public string Stem { get; set; }
            public string ChineseMarker { get; set; }
            public string Polarity { get; set; }
            public string Element { get; set; }
            public string ElementName { get; set; }
            public string CelestialStemHEXColor { get; set; }
        }

        public class Cell_SolarMonth
        {
            public int Id { get; set; }
            public int TerrestrialBranchId { get; set; }
            public string MonthName { get; set; }
        }

        public class Cell_LuoPanDirection
        {
            public string EightDirections { get; set; }
            /// <summary>
            /// Azimuth is the only numeric field in this group, a float; the direction name and the
            /// colour stay text.
            /// </summary>
            public float Azimuth { get; set; }
            public bool IsCardinalDirection { get; set; }
            public string MountainHEXColor { get; set; }
        }

        public class Cell_AstrologicalSign
        {
            /// <summary>
            /// Id is a byte, so it holds 0 to 255; an int value from a caller needs an explicit
            /// cast.
            /// </summary>
            public byte Id { get; set; }
            public string Sign { get; set; }
            public string HEXColor { get; set; }
        }
    }
}
