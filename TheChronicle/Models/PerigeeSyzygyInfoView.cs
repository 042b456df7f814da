/*
 * Holds the row models for a list that mixes header rows and content rows. Both row kinds
 * implement IMenuItemsType, whose method hands back the static TYPE_HEADER or TYPE_CONTENT value,
 * so one list of IMenuItemsType can hold both kinds and a consumer can tell them apart per item.
 * Header rows carry only a text; content rows carry one event's values as preformatted strings
 * plus several booleans, all set through the constructor. Of the row properties, only HeaderText
 * and IsClosestPerigeeSyzygyOfTheYear can be changed after construction.
 */
namespace TheChronicle.Models
{
    /// <summary>
    /// List items for the perigee syzygy screen, built the same way as SuperMoonsInfoView, but each
    /// row also carries DeltaPerigee and the closest and ultimate flags.
    /// </summary>
    public class PerigeeSyzygyInfoView
    {
        public PerigeeSyzygyInfoView() { }

        /// <summary>
        /// Static and mutable; adapters switch on these values.
        /// </summary>
        public static int TYPE_HEADER = 0;
        /// <summary>
        /// If this equalled TYPE_HEADER, both row kinds would report the same type and could not be
        /// told apart.
        /// </summary>
        public static int TYPE_CONTENT = 1;

        /// <summary>
        /// Shared by both row classes so a single collection can hold headers and content together.
        /// </summary>
        public interface IMenuItemsType
        {
            int GetMenuItemsType();
        }

        public class MenuHeaderItem : IMenuItemsType
        {
            public string HeaderText { get; set; }

            /// <summary>
            /// Header rows return 0.
            /// </summary>
            public int GetMenuItemsType()
            {
                // The static field is read at call time, so this returns whatever TYPE_HEADER
                // holds when called, not a value fixed when the item was made.
                return TYPE_HEADER;
            }
            public MenuHeaderItem(string _headerText)
            {
                HeaderText = _headerText;
            }
        }

        /// <summary>
        /// Every display value arrives as an already formatted string, so this class does no
        /// formatting or calculation of its own.
        /// </summary>
        public class MenuContentItem : IMenuItemsType
        {
            public bool IsPerigeeInNewMoon { get; private set; }
            public string DateOfPerigeeSyzygy { get; private set; }
            public string DateOfPerigee { get; private set; }
            public string UniversalTimeOfPerigeeSyzygy { get; private set; }
            public string UniversalTimeOfPerigee { get; private set; }
            public string StandardTimeOfPerigeeSyzygy { get; private set; }
            public string StandardTimeOfPerigee { get; private set; }
            public string GeocentricDistanceEarthMoon { get; private set; }
            public string GeocentricDistanceEarthMoonAtPerigee { get; private set; }
            public string GeocentricApparentDiameterOfTheMoon { get; private set; }
            public string RelativeDistance { get; private set; }
            /// <summary>
            /// Display string for the difference at perigee.
            /// </summary>
            public string DeltaPerigee { get; private set; }
            /// <summary>
            /// Publicly settable so it can be flagged after the yearly minimum has been found.
            /// </summary>
            public bool IsClosestPerigeeSyzygyOfTheYear { get; set; }
            /// <summary>
            /// Unlike the yearly flag, this and the next flag are fixed once the constructor has
            /// run.
            /// </summary>
            public bool IsClosestPerigeeSyzygy { get; private set; }
            public bool IsUltimatePerigeeSyzygy { get; private set; }

            /// <summary>
            /// Content rows return 1.
            /// </summary>
            public int GetMenuItemsType()
            {
                // Like the header row, this reads the static field on each call.
                return TYPE_CONTENT;
            }
            /// <summary>
            /// Eleven arguments are strings in a fixed order, so swapping two of them at a call
            /// site still compiles and only shows up as wrong text in the list.
            /// </summary>
            public MenuContentItem(
                bool IsPerigeeInNewMoon,
                string DateOfPerigeeSyzygy,
                string DateOfPerigee,
                string UniversalTimeOfPerigeeSyzygy,
                string UniversalTimeOfPerigee,
                string StandardTimeOfPerigeeSyzygy,
                string StandardTimeOfPerigee,
                string GeocentricDistanceEarthMoon,
                string GeocentricDistanceEarthMoonAtPerigee,
                string GeocentricApparentDiameterOfTheMoon,
                string RelativeDistance,
                string DeltaPerigee,
                bool IsClosestPerigeeSyzygyOfTheYear,
                bool IsClosestPerigeeSyzygy,
                bool IsUltimatePerigeeSyzygy)
            {
                // The parameters share the property names, so the this qualifier is needed;
                // without it each line would assign the parameter to itself and leave the property
                // at its default.
                this.IsPerigeeInNewMoon = IsPerigeeInNewMoon;
                this.DateOfPerigeeSyzygy = DateOfPerigeeSyzygy;
                this.DateOfPerigee = DateOfPerigee;
                this.UniversalTimeOfPerigeeSyzygy = UniversalTimeOfPerigeeSyzygy;
                this.UniversalTimeOfPerigee = UniversalTimeOfPerigee;
                this.StandardTimeOfPerigeeSyzygy = StandardTimeOfPerigeeSyzygy;
                this.StandardTimeOfPerigee = StandardTimeOfPerigee;
                this.GeocentricDistanceEarthMoon = GeocentricDistanceEarthMoon;
                this.GeocentricDistanceEarthMoonAtPerigee = GeocentricDistanceEarthMoonAtPerigee;
                this.GeocentricApparentDiameterOfTheMoon = GeocentricApparentDiameterOfTheMoon;
                this.RelativeDistance = RelativeDistance;
                this.DeltaPerigee = DeltaPerigee;
                // Only the starting value; the public setter lets it be changed after the row is
                // built.
                this.IsClosestPerigeeSyzygyOfTheYear = IsClosestPerigeeSyzygyOfTheYear;
                this.IsClosestPerigeeSyzygy = IsClosestPerigeeSyzygy;
                this.IsUltimatePerigeeSyzygy = IsUltimatePerigeeSyzygy;
            }
        }
    }
}
