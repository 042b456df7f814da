/*
 * Defines the row models for an eclipse list: a header row with text only, and a content row for
 * one eclipse. The content row holds a solar flag, the eclipse type, shadow track, date and two
 * times as text, an icon value and a detail object. Both implement the nested IMenuItemsType, so
 * one list can mix them and pick a layout per row.
 */
using System;

namespace TheChronicle.Models
{
    /// <summary>
    /// Eclipse list rows: header items report TYPE_HEADER (0) and content items report TYPE_CONTENT
    /// (1), so an adapter using these view types must map 0 to headers.
    /// </summary>
    public class EclipsesInfoView
    {
        /// <summary>
        /// GetMenuItemsType reads these on each call. They are static fields, not constants, so
        /// both row types report whatever value the fields hold at that time.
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
            public bool IsSunEclipse { get; private set; }

            public string EclipseType { get; private set; }

            public string ShadowTrackType { get; private set; }

            public string Date { get; private set; }

            public string StandardTime { get; private set; }

            public string TerrestrialDynamicalTime { get; private set; }

            public int IconImage { get; private set; }

            /// <summary>
            /// Typed as Object, so readers must cast it back to whatever type was passed in.
            /// Nothing in this class records that type.
            /// </summary>
            public Object EclipseDetail { get; private set; }

            public int GetMenuItemsType()
            {
                return TYPE_CONTENT;
            }

            public MenuContentItem(bool _isSunEclipse, string _eclipseType, string _shadowTrackType, string _date,
                string _standardTime, string _terrestrialDynamicalTime, int _iconImage, Object _eclipseDetail)
            {
                IsSunEclipse = _isSunEclipse;
                EclipseType = _eclipseType;
                ShadowTrackType = _shadowTrackType;
                Date = _date;
                StandardTime = _standardTime;
                TerrestrialDynamicalTime = _terrestrialDynamicalTime;
                IconImage = _iconImage;
                EclipseDetail = _eclipseDetail;
            }
        }

        public interface IMenuItemsType
        {
            int GetMenuItemsType();
        }
    }
}
