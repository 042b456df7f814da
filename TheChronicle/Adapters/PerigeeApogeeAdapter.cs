/*
 * Turns a mixed list of year headers and perigee/apogee events into row views. Each call inflates
 * a new row of the matching layout. A header gets only its text, and an event row gets its card
 * colour, caption, year-extreme mark, times and distance figures from the item. Any exception
 * while a row is built is shown as a toast, and the view built so far is returned.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using static TheChronicle.Models.PerigeeApogeeInfoView;
using AndroidX.Core.Content.Resources;

namespace TheChronicle.Adapters
{
    using System;

    /// <summary>
    /// List adapter for the perigee/apogee screen: year headers and event rows. It reuses the
    /// apogee-syzygy row layouts, perigees on the blue card and apogees on the grey one.
    /// </summary>
    public class PerigeeApogeeAdapter : ArrayAdapter<IMenuItemsType>
    {
        /// <summary>
        /// Kept for strings and toasts, beside the same list handed to the base adapter, which
        /// GetView indexes directly.
        /// </summary>
        private Context context;
        private List<IMenuItemsType> items;
        private LayoutInflater inflater;

        /// <summary>
        /// The base gets resource id 0 because GetView inflates its own layouts and never uses the
        /// base's.
        /// </summary>
        public PerigeeApogeeAdapter(Context context, List<IMenuItemsType> items) : base(context, 0, items)
        {
            this.context = context;
            this.items = items;
            this.inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is not reused: each row inflates a fresh view, so colours and visibility
            // set for one item never carry over to another, and the conditional setters below need
            // no reset branch. An item of neither type gets convertView back unchanged.
            View view = convertView;

            try {
                IMenuItemsType currentRow = items[position];
                if (currentRow.GetMenuItemsType() == TYPE_HEADER)
                {
                    MenuHeaderItem item = (MenuHeaderItem)currentRow;
                    // Inflated without a parent, so the row root's layout parameters are not
                    // resolved against the list.
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuHeaderRow, null);
                    view.Clickable = false;
                    view.LongClickable = false;
                    view.FindViewById<TextView>(Resource.Id.menu_header).Text = item.HeaderText;
                }
                else if (currentRow.GetMenuItemsType() == TYPE_CONTENT)
                {
                    MenuContentItem item = (MenuContentItem)currentRow;
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuContentRow, null);
                    TextView txtItemDate = view.FindViewById<TextView>(Resource.Id.textViewDate);
                    TextView txtItemTime = view.FindViewById<TextView>(Resource.Id.textViewTime);
                    TextView txtItemTDT = view.FindViewById<TextView>(Resource.Id.textViewTDT);
                    LinearLayout layoutTitle = view.FindViewById<LinearLayout>(Resource.Id.claimFrequencyLayout);
                    TextView txtClaimFrequency = view.FindViewById<TextView>(Resource.Id.textViewClaimFrequency);
                    TextView txtGeocentricDistanceEarthMoon = view.FindViewById<TextView>(Resource.Id.textViewGeocentricDistanceEarthMoon);
                    TextView txtExtremeOfTheYear = view.FindViewById<TextView>(Resource.Id.textViewIsFurtherApogeeOfTheYear);

                    // One colour fills the details block and both margin layouts, so the whole
                    // card shares it.
                    Android.Graphics.Color cardColor = new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources,
                        item.IsPerigee ? TheChronicle.Resource.Color.colorDeepSkyBlue : TheChronicle.Resource.Color.colorPureLightGrey, null));
                    view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetails).SetBackgroundColor(cardColor);
                    view.FindViewById<LinearLayout>(Resource.Id.linearLayoutTitleMarginLayout).SetBackgroundColor(cardColor);
                    view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetailsMarginLayout).SetBackgroundColor(cardColor);

                    // The caption names the event; an extreme event is marked in orange.
                    txtClaimFrequency.Text = this.context.GetString(item.IsPerigee ? TheChronicle.Resource.String.PerigeeApogeeListPerigee : TheChronicle.Resource.String.PerigeeApogeeListApogee);
                    layoutTitle.Visibility = ViewStates.Visible;
                    // Only an extreme event recolours the caption; the others keep the layout's
                    // colour.
                    if (item.IsExtremePerigeeApogee)
                    {
                        txtClaimFrequency.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorOrange, null)));
                    }

                    // When both year flags are set, the closest one wins: its text and deep-orange
                    // colour are used, while the furthest alone gets plain orange.
                    if (item.IsClosestPerigeeApogeeOfTheYear || item.IsFurtherPerigeeApogeeOfTheYear)
                    {
                        txtExtremeOfTheYear.Text = this.context.GetString(item.IsClosestPerigeeApogeeOfTheYear ?
                            TheChronicle.Resource.String.PerigeeApogeeListClosestApogeePerigeOfTheYear : TheChronicle.Resource.String.PerigeeApogeeListFurthestApogeePerigeOfTheYear);
                        txtExtremeOfTheYear.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources,
                            item.IsClosestPerigeeApogeeOfTheYear ? TheChronicle.Resource.Color.colorDeepOrange : TheChronicle.Resource.Color.colorOrange, null)));
                        txtExtremeOfTheYear.Visibility = ViewStates.Visible;
                    }

                    txtItemDate.Text = item.Date;
                    // Before 1900 there is no local time: UT takes the main slot.
                    if (item.StandardTime != null)
                    {
                        txtItemTime.Text = item.StandardTime;
                        txtItemTDT.Text = item.UniversalTime;
                    }
                    else
                    {
                        txtItemTime.Text = item.UniversalTime;
                        txtItemTDT.Visibility = ViewStates.Gone;
                    }
                    // Distance, equatorial horizontal parallax (π) and apparent diameter appear as
                    // the item's values turn into text.
                    txtGeocentricDistanceEarthMoon.Text = $"{item.GeocentricDistanceEarthMoon}  π {item.EquatorialHorizontalParallax}  ⌀ {item.ApparentDiameter}";
                }
            }
            catch (Exception e)
            {
                // The message is shown, and the partly filled view, or convertView if inflation
                // itself failed, is still returned.
                Android.Widget.Toast.MakeText(context, e.Message, Android.Widget.ToastLength.Long).Show();
            }

            return view;
        }
    }
}
