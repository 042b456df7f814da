/*
 * Defines the row models for a list of apogee-near-syzygy events: a header row that carries only
 * text, and a content row that carries dates, times, distances and diameters as preformatted
 * strings, plus flags. Both implement the nested IMenuItemsType, so one list can hold them
 * together and branch on GetMenuItemsType. Every value is fixed at construction except
 * IsFurtherApogeeSyzygyOfTheYear, which has a public setter.
 */
namespace TheChronicle.Models
{
    /// <summary>
    /// Apogee-near-syzygy list rows; headers report TYPE_HEADER (0) and content rows report
    /// TYPE_CONTENT (1).
    /// </summary>
    public class ApogeSyzygyInfoView
    {
        /// <summary>
        /// These are static fields, not constants, and both row types share them. GetMenuItemsType
        /// reads them on every call, so each row reports whatever value they hold at that moment.
        /// </summary>
        public static int TYPE_HEADER = 0;
        public static int TYPE_CONTENT = 1;

        public class MenuHeaderItem : IMenuItemsType
        {
            public string HeaderText { get; set; }

            public int GetMenuItemsType()
            {
                return TYPE_HEADER;
            }

            public MenuHeaderItem(string _headerText)
            {
                HeaderText = _headerText;
            }
        }

        public class MenuContentItem : IMenuItemsType
        {
            /// <summary>
            /// This flag is the only field that tells which syzygy the row is about; every other
            /// value is text.
            /// </summary>
            public bool IsApogeeInNewMoon { get; private set; }

            /// <summary>
            /// Every measured value is kept as formatted text, so nothing in this class can sort or
            /// compare the values numerically.
            /// </summary>
            public string DateOfApogeeSyzygy { get; private set; }

            public string DateOfApogee { get; private set; }

            public string UniversalTimeOfApogeeSyzygy { get; private set; }

            public string UniversalTimeOfApogee { get; private set; }

            public string StandardTimeOfApogeeSyzygy { get; private set; }

            public string StandardTimeOfApogee { get; private set; }

            public string GeocentricDistanceEarthMoon { get; private set; }

            public string GeocentricDistanceEarthMoonAtApogee { get; private set; }

            public string GeocentricApparentDiameterOfTheMoon { get; private set; }

            public string RelativeDistance { get; private set; }

            public string DeltaApogee { get; private set; }

            /// <summary>
            /// Unlike the other properties, this one has a public setter, so the flag can be set
            /// after the rows for a year have been built and compared.
            /// </summary>
            public bool IsFurtherApogeeSyzygyOfTheYear { get; set; }

            public bool IsExtremeApogeeSyzygy { get; private set; }

            public int GetMenuItemsType()
            {
                return TYPE_CONTENT;
            }

            /// <summary>
            /// Arguments are positional: eleven of them are strings and three are bools. Swapping
            /// two of the same type still compiles, and the mistake only shows on screen.
            /// </summary>
            public MenuContentItem(
                bool IsApogeeInNewMoon,
                string DateOfApogeeSyzygy,
                string DateOfApogee,
                string UniversalTimeOfApogeeSyzygy,
                string UniversalTimeOfApogee,
                string StandardTimeOfApogeeSyzygy,
                string StandardTimeOfApogee,
                string GeocentricDistanceEarthMoon,
                string GeocentricDistanceEarthMoonAtApogee,
                string GeocentricApparentDiameterOfTheMoon,
                string RelativeDistance,
                string DeltaApogee,
                bool IsFurtherApogeeSyzygyOfTheYear,
                bool IsExtremeApogeeSyzygy)
            {
                this.IsApogeeInNewMoon = IsApogeeInNewMoon;
                this.DateOfApogeeSyzygy = DateOfApogeeSyzygy;
                this.DateOfApogee = DateOfApogee;
                this.UniversalTimeOfApogeeSyzygy = UniversalTimeOfApogeeSyzygy;
                this.UniversalTimeOfApogee = UniversalTimeOfApogee;
                this.StandardTimeOfApogeeSyzygy = StandardTimeOfApogeeSyzygy;
                this.StandardTimeOfApogee = StandardTimeOfApogee;
                this.GeocentricDistanceEarthMoon = GeocentricDistanceEarthMoon;
                this.GeocentricDistanceEarthMoonAtApogee = GeocentricDistanceEarthMoonAtApogee;
                this.GeocentricApparentDiameterOfTheMoon = GeocentricApparentDiameterOfTheMoon;
                this.RelativeDistance = RelativeDistance;
                this.DeltaApogee = DeltaApogee;
                this.IsFurtherApogeeSyzygyOfTheYear = IsFurtherApogeeSyzygyOfTheYear;
                this.IsExtremeApogeeSyzygy = IsExtremeApogeeSyzygy;
            }
        }

        /// <summary>
        /// Lets header and content rows share one list, so an adapter can choose its view type from
        /// the returned 0 or 1.
        /// </summary>
        public interface IMenuItemsType
        {
            int GetMenuItemsType();
        }
    }
}
