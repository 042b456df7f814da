/*
 * Defines the row models for a list of lunar perigees and apogees: a header row with text only,
 * and a content row. The content row holds a perigee-or-apogee flag, the date, times, distance,
 * parallax and apparent diameter as text, and flags for yearly and overall extremes. Both
 * implement the nested IMenuItemsType, so one list can hold them and pick a layout per row.
 */
namespace TheChronicle.Models
{
    /// <summary>
    /// Perigee and apogee list rows; headers report TYPE_HEADER (0) and content rows report
    /// TYPE_CONTENT (1).
    /// </summary>
    public class PerigeeApogeeInfoView
    {
        /// <summary>
        /// Static fields that both row types share; GetMenuItemsType reads them on each call.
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
            public bool IsPerigee { get; private set; }

            public string Date { get; private set; }

            public string UniversalTime { get; private set; }

            public string StandardTime { get; private set; }

            public string GeocentricDistanceEarthMoon { get; private set; }

            public string EquatorialHorizontalParallax { get; private set; }

            /// <summary>
            /// The two yearly-extreme flags have public setters, so they can be set after the rows
            /// exist. IsExtremePerigeeApogee, by contrast, is fixed at construction.
            /// </summary>
            public bool IsClosestPerigeeApogeeOfTheYear { get; set; }

            public bool IsFurtherPerigeeApogeeOfTheYear { get; set; }

            public bool IsExtremePerigeeApogee { get; private set; }

            public string ApparentDiameter { get; private set; }

            public int GetMenuItemsType()
            {
                return TYPE_CONTENT;
            }

            /// <summary>
            /// The parameter order differs from the property order: ApparentDiameter comes after
            /// the two yearly flags and before IsExtremePerigeeApogee. A call written in property
            /// order would therefore fail to compile.
            /// </summary>
            public MenuContentItem(
                bool IsPerigee,
                string Date,
                string UniversalTime,
                string StandardTime,
                string GeocentricDistanceEarthMoon,
                string EquatorialHorizontalParallax,
                bool IsClosestPerigeeApogeeOfTheYear,
                bool IsFurtherPerigeeApogeeOfTheYear,
                string ApparentDiameter,
                bool IsExtremePerigeeApogee)
            {
                this.IsPerigee = IsPerigee;
                this.Date = Date;
                this.UniversalTime = UniversalTime;
                this.StandardTime = StandardTime;
                this.GeocentricDistanceEarthMoon = GeocentricDistanceEarthMoon;
                this.EquatorialHorizontalParallax = EquatorialHorizontalParallax;
                this.IsClosestPerigeeApogeeOfTheYear = IsClosestPerigeeApogeeOfTheYear;
                this.IsFurtherPerigeeApogeeOfTheYear = IsFurtherPerigeeApogeeOfTheYear;
                this.ApparentDiameter = ApparentDiameter;
                this.IsExtremePerigeeApogee = IsExtremePerigeeApogee;
            }
        }

        public interface IMenuItemsType
        {
            int GetMenuItemsType();
        }
    }
}
