/*
 * Describes the rows of a supermoon list. Each row is either a header holding a title or a content
 * item holding one perigee's preformatted dates, times and distances. Both kinds implement
 * IMenuItemsType, so one list can hold them together and report each row's kind. The outer class
 * holds only the two type codes and has no state of its own.
 */
namespace TheChronicle.Models
{
    public class SuperMoonsInfoView
    {
        public SuperMoonsInfoView() { }

        /// <summary>
        /// These are public static fields, not constants, so they can be reassigned. Each
        /// GetMenuItemsType call reads the current value, so a change here changes what every item
        /// reports.
        /// </summary>
        public static int TYPE_HEADER = 0;
        public static int TYPE_CONTENT = 1;

        /// <summary>
        /// Returns a code equal to one of the type fields above, so a caller can branch on a row's
        /// kind without checking its class.
        /// </summary>
        public interface IMenuItemsType
        {
            int GetMenuItemsType();
        }

        public class MenuHeaderItem : IMenuItemsType
        {
            public string HeaderText { get; set; }

            /// <summary>
            /// Headers report TYPE_HEADER (0); the adapter must map its view types with the same
            /// values.
            /// </summary>
            public int GetMenuItemsType()
            {
                return TYPE_HEADER;
            }
            /// <summary>
            /// The header text is stored as given, null included, and HeaderText stays settable
            /// afterwards.
            /// </summary>
            public MenuHeaderItem(string _headerText)
            {
                HeaderText = _headerText;
            }
        }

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
            /// This is the only content property with a public setter, so it can change after
            /// construction; every other property is fixed once the constructor runs.
            /// </summary>
            public bool IsClosestPerigeeSyzygyOfTheYear { get; set; }
            public bool IsExtremePerigeeSyzygy { get; private set; }

            /// <summary>
            /// Content rows report TYPE_CONTENT (1).
            /// </summary>
            public int GetMenuItemsType()
            {
                return TYPE_CONTENT;
            }
            /// <summary>
            /// The parameters carry the same names as the properties, which is why each assignment
            /// needs this. to reach the property rather than the parameter.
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
                bool IsClosestPerigeeSyzygyOfTheYear,
                bool IsExtremePerigeeSyzygy)
            {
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
                this.IsClosestPerigeeSyzygyOfTheYear = IsClosestPerigeeSyzygyOfTheYear;
                this.IsExtremePerigeeSyzygy = IsExtremePerigeeSyzygy;
            }
        }
    }
}
