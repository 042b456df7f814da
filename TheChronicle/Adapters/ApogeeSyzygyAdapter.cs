/*
 * Fills a list with moon-event rows from a list of IMenuItemsType entries, choosing one of two row
 * layouts by each entry's GetMenuItemsType value. Header entries become rows that ignore taps and
 * show only their text. Content entries become rows whose background colour, label text and
 * visible lines depend on the entry's flags and on the bNewMoonAndFullMoon switch given at
 * construction. Count and GetView both read the items field, which holds the same list reference
 * passed to the base ArrayAdapter.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using static TheChronicle.Models.ApogeSyzygyInfoView;
using AndroidX.Core.Content.Resources;

namespace TheChronicle.Adapters
{
    using System;
    using static TheChronicle.Models.ApogeSyzygyInfoView;
    
    /// <summary>
    /// Keeps its own reference to the list given to the base ArrayAdapter, and Count and GetView
    /// read that field rather than any storage in the base adapter.
    /// </summary>
    public class ApogeeSyzygyAdapter : ArrayAdapter<IMenuItemsType>
    {
        private Context context;
        private List<IMenuItemsType> items;
        /// <summary>
        /// When true, every content row shows its title line, with the micromoon label unless the
        /// entry is extreme; when false, only extreme entries make that line visible.
        /// </summary>
        private bool bNewMoonAndFullMoon;
        private LayoutInflater inflater;
    
        public ApogeeSyzygyAdapter(Context context, List<IMenuItemsType> items, bool bNewMoonAndFullMoon) : base(context, 0, items)
        {
            this.context = context;
            this.items = items;
            this.bNewMoonAndFullMoon = bNewMoonAndFullMoon;
            // The inflater is fetched once from the context's system services and reused by every
            // GetView call.
            this.inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }
        
        public override int Count
        {
            get { return items.Count; }
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the row id.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Starts as convertView, so an entry of neither known type, or an exception thrown
            // before a row is inflated, returns the recycled view unchanged, which may be null.
            View view = convertView;

            try {
                IMenuItemsType currentRow = items[position];
                if (currentRow.GetMenuItemsType() == Models.ApogeSyzygyInfoView.TYPE_HEADER)
                {
                    MenuHeaderItem item = (MenuHeaderItem)currentRow;
                    // A new row is inflated on every call rather than reusing convertView; with a
                    // null root the inflated view gets no layout parameters from parent.
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuHeaderRow, null);
                    // Header rows ignore both taps and long presses.
                    view.Clickable = false;
                    view.LongClickable = false;
                    TextView itemId = view.FindViewById<TextView>(Resource.Id.menu_header);
                    itemId.Text = item.HeaderText;
                }
                else if (currentRow.GetMenuItemsType() == Models.ApogeSyzygyInfoView.TYPE_CONTENT)
                {
                    MenuContentItem item = (MenuContentItem)currentRow;
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuContentRow, null);
                    TextView txtItemDate = view.FindViewById<TextView>(Resource.Id.textViewDate);
                    TextView txtItemTime = view.FindViewById<TextView>(Resource.Id.textViewTime);
                    TextView txtItemTDT = view.FindViewById<TextView>(Resource.Id.textViewTDT);
                    LinearLayout layoutTitle = view.FindViewById<LinearLayout>(Resource.Id.claimFrequencyLayout);
                    TextView txtClaimFrequency = view.FindViewById<TextView>(Resource.Id.textViewClaimFrequency);
                    TextView txtGeocentricDistanceEarthMoon = view.FindViewById<TextView>(Resource.Id.textViewGeocentricDistanceEarthMoon);
                    TextView txtIsFurtherApogeeOfTheYear = view.FindViewById<TextView>(Resource.Id.textViewIsFurtherApogeeOfTheYear);
                    LinearLayout layoutDetails = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetails);
                    LinearLayout layoutTitleMargin = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutTitleMarginLayout);
                    LinearLayout layoutDetailsMargin = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetailsMarginLayout);

                    // New-moon entries get the deep sky blue background on the details block and
                    // on both margin blocks; all other entries get light grey on the same three
                    // blocks.
                    if (item.IsApogeeInNewMoon)
                    {
                        layoutDetails.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        layoutTitleMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        layoutDetailsMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        // With bNewMoonAndFullMoon set, a non-extreme entry gets the micromoon
                        // text for its phase. An extreme entry gets the extreme text whether the
                        // switch is on or off. A non-extreme entry with the switch off keeps
                        // whatever label text the layout sets.
                        if (this.bNewMoonAndFullMoon && !item.IsExtremeApogeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.ApogeeSyzygyMicroMoonNew);
                        }
                        else if (item.IsExtremeApogeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygyExtremeNew);
                        }
                    }
                    else
                    {                                               
                        layoutDetails.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        layoutTitleMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        layoutDetailsMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        if (this.bNewMoonAndFullMoon && !item.IsExtremeApogeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.ApogeeSyzygyMicroMoonFull);
                        }
                        else if (item.IsExtremeApogeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygyExtremeFull);
                        }
                    }
                    // The title line is shown under the same condition that set a label above, and
                    // only extreme entries have that label coloured orange.
                    if (bNewMoonAndFullMoon || item.IsExtremeApogeeSyzygy)
                    {
                        layoutTitle.Visibility = ViewStates.Visible;


                        if (item.IsExtremeApogeeSyzygy)
                        {
                            txtClaimFrequency.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorOrange, null)));
                        }
                    }

                    // Only entries flagged as the year's furthest get the orange note made
                    // visible; every other row keeps the note as the layout defines it.
                    if (item.IsFurtherApogeeSyzygyOfTheYear)
                    {
                        txtIsFurtherApogeeOfTheYear.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeApogeeListFurthestApogeePerigeOfTheYear);
                        txtIsFurtherApogeeOfTheYear.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorOrange, null)));

                        txtIsFurtherApogeeOfTheYear.Visibility = ViewStates.Visible;
                    }

                    txtItemDate.Text = item.DateOfApogeeSyzygy;
                    // With a standard time present, the first time field shows it and the second
                    // shows universal time. Without one, universal time moves to the first field
                    // and the second is set to Gone, so it takes no space in the row.
                    if (item.StandardTimeOfApogeeSyzygy != null)
                    {
                        txtItemTime.Text = item.StandardTimeOfApogeeSyzygy;
                        txtItemTDT.Text = item.UniversalTimeOfApogeeSyzygy;
                    }
                    else
                    {
                        txtItemTime.Text = item.UniversalTimeOfApogeeSyzygy;
                        txtItemTDT.Visibility = ViewStates.Gone;
                    }
                    txtGeocentricDistanceEarthMoon.Text = item.GeocentricDistanceEarthMoon;
                }
            }
            catch (Exception e)
            {
                // Any failure while binding shows the exception message as a long toast and still
                // returns the view, which may be a partly filled row.
                Android.Widget.Toast.MakeText(context, e.Message, Android.Widget.ToastLength.Long).Show();
            }

            return view;
        }
    }
}
