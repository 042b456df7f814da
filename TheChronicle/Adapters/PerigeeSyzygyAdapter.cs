/*
 * Turns a list of year-header and supermoon rows into Android list views, inflating each row from
 * the apogee-syzygy layouts on every call. Header rows get their text and lose clickability.
 * Content rows get a phase-based background, an optional caption and colour chosen from three
 * flags by priority, a closest-of-year label, times and distance. The row list is the same object
 * handed to the base adapter, so the caller's changes show up after NotifyDataSetChanged. Any
 * exception while binding is reported in a long toast instead of propagating.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using static TheChronicle.Models.PerigeeSyzygyInfoView;
using AndroidX.Core.Content.Resources;

namespace TheChronicle.Adapters
{
    using System;
    using static TheChronicle.Models.PerigeeSyzygyInfoView;
    
    /// <summary>
    /// List adapter for the perigee-syzygy (supermoon) screen. It reuses the apogee-syzygy row
    /// layouts.
    /// </summary>
    public class PerigeeSyzygyAdapter : ArrayAdapter<IMenuItemsType>
    {
        private Context context;
        /// <summary>
        /// Same list instance passed to base, read directly by Count and GetView.
        /// </summary>
        private List<IMenuItemsType> items;
        /// <summary>
        /// When true, every ordinary supermoon row gets a caption. The closest and ultimate
        /// captions are shown regardless.
        /// </summary>
        private bool bNewMoonAndFullMoon;
        /// <summary>
        /// Obtained once in the constructor from the layout inflater system service and reused for
        /// every row.
        /// </summary>
        private LayoutInflater inflater;
    
        /// <summary>
        /// The resource id passed to base is 0 because GetView always inflates its own layouts and
        /// never uses the base adapter's default row view.
        /// </summary>
        public PerigeeSyzygyAdapter(Context context, List<IMenuItemsType> items, bool bNewMoonAndFullMoon) : base(context, 0, items)
        {
            this.context = context;
            this.items = items;
            this.bNewMoonAndFullMoon = bNewMoonAndFullMoon;
            this.inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }
        
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The id is just the position, so ids shift when rows are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A new view is inflated on every call, so no state carries over from a recycled row.
        /// convertView is returned only if neither branch runs or an exception occurs.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            try {
                // An out-of-range position throws here. The catch below then returns convertView,
                // which can be null.
                IMenuItemsType currentRow = items[position];
                // The branch is chosen from the row's type code, not from its class. A row
                // matching neither constant gets no new view.
                if (currentRow.GetMenuItemsType() == Models.PerigeeSyzygyInfoView.TYPE_HEADER)
                {
                    MenuHeaderItem item = (MenuHeaderItem)currentRow;
                    // The null parent means the header layout's root layout parameters are not
                    // applied.
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuHeaderRow, null);
                    view.Clickable = false;
                    view.LongClickable = false;
                    TextView itemId = view.FindViewById<TextView>(Resource.Id.menu_header);
                    itemId.Text = item.HeaderText;
                }
                else if (currentRow.GetMenuItemsType() == Models.PerigeeSyzygyInfoView.TYPE_CONTENT)
                {
                    // This cast relies on the type code matching the concrete class. A mismatch
                    // throws InvalidCastException, which ends as a toast.
                    MenuContentItem item = (MenuContentItem)currentRow;
                    view = inflater.Inflate(TheChronicle.Resource.Layout.ApogeeSyzygyInfoViewMenuContentRow, null);

                    TextView txtItemDate = view.FindViewById<TextView>(Resource.Id.textViewDate);
                    TextView txtItemTime = view.FindViewById<TextView>(Resource.Id.textViewTime);
                    TextView txtItemTDT = view.FindViewById<TextView>(Resource.Id.textViewTDT);
                    LinearLayout layoutTitle = view.FindViewById<LinearLayout>(Resource.Id.claimFrequencyLayout);
                    TextView txtClaimFrequency = view.FindViewById<TextView>(Resource.Id.textViewClaimFrequency);
                    TextView txtGeocentricDistanceEarthMoon = view.FindViewById<TextView>(Resource.Id.textViewGeocentricDistanceEarthMoon);
                    // The layout's "further apogee" text view is reused here to show the
                    // closest-perigee-of-year label.
                    TextView txtIsClosestPerigeeOfTheYear = view.FindViewById<TextView>(Resource.Id.textViewIsFurtherApogeeOfTheYear);
                    LinearLayout layoutDetails = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetails);
                    LinearLayout layoutTitleMargin = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutTitleMarginLayout);
                    LinearLayout layoutDetailsMargin = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutDetailsMarginLayout);

                    // New-moon rows are blue and full-moon rows grey. All three layouts are
                    // painted so the title margin, details and details margin form one coloured
                    // card.
                    if (item.IsPerigeeInNewMoon)
                    {
                        layoutDetails.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        layoutTitleMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        layoutDetailsMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepSkyBlue, null)));
                        // Caption priority is ultimate first, then closest, then plain supermoon.
                        // The "!Ultimate" tests keep a row that has both flags from getting the
                        // closest caption.
                        if (this.bNewMoonAndFullMoon && !item.IsClosestPerigeeSyzygy && !item.IsUltimatePerigeeSyzygy)
                        {
                            // Example: with the flag true, closest true and ultimate false, this
                            // test fails on !closest and the next one passes, giving the closest
                            // caption. With every flag false, no branch runs and the caption keeps
                            // the layout's text.
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygySuperMoonNew);
                        } else if (item.IsClosestPerigeeSyzygy && !item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygySuperSuperMoonNew);
                        }
                        else if (item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygyUltimateSuperMoonNew);
                        }
                    }
                    else
                    {
                        // The full-moon branch mirrors the new-moon one, with grey and the
                        // full-moon captions.
                        layoutDetails.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        layoutTitleMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        layoutDetailsMargin.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorPureLightGrey, null)));
                        if (this.bNewMoonAndFullMoon && !item.IsClosestPerigeeSyzygy && !item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygySuperMoonFull);
                        } else if (item.IsClosestPerigeeSyzygy && !item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygySuperSuperMoonFull);
                        }
                        else if (item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeSyzygyUltimateSuperMoonFull);
                        }

                    }

                    // The caption row is shown only when some caption applies. Gold marks closest
                    // and orange marks ultimate. Plain captions keep the layout's colour.
                    if (bNewMoonAndFullMoon || item.IsClosestPerigeeSyzygy || item.IsUltimatePerigeeSyzygy)
                    {
                        // Example: with bNewMoonAndFullMoon false and only closest true, the row
                        // is still revealed and its caption is coloured gold below.
                        layoutTitle.Visibility = ViewStates.Visible;

                        // The colour tests follow the same priority as the captions, so a row
                        // flagged both closest and ultimate gets orange, matching its ultimate
                        // caption.
                        if (item.IsClosestPerigeeSyzygy && !item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorGold, null)));
                        } 
                        else if (item.IsUltimatePerigeeSyzygy)
                        {
                            txtClaimFrequency.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorOrange, null)));
                        }
                    }

                    // GetSupermoonsByFredEspenak sets this flag on one row per local year. Rows
                    // without it keep the label as the layout defines it.
                    if (item.IsClosestPerigeeSyzygyOfTheYear)
                    {
                        txtIsClosestPerigeeOfTheYear.Text = this.context.GetString(TheChronicle.Resource.String.PerigeeApogeeListClosestApogeePerigeOfTheYear);
                        txtIsClosestPerigeeOfTheYear.SetTextColor(new Android.Graphics.Color(ResourcesCompat.GetColor(this.Context.Resources, TheChronicle.Resource.Color.colorDeepOrange, null)));

                        txtIsClosestPerigeeOfTheYear.Visibility = ViewStates.Visible;
                    }

                    // These strings arrive already formatted by the list builder, so no date or
                    // number formatting happens here.
                    txtItemDate.Text = item.DateOfPerigeeSyzygy;
                    // A null local time means the year is before 1900. UT takes the main slot and
                    // the second slot is hidden.
                    if (item.StandardTimeOfPerigeeSyzygy != null)
                    {
                        // Local standard time takes the main slot and UT the second.
                        txtItemTime.Text = item.StandardTimeOfPerigeeSyzygy;
                        txtItemTDT.Text          = item.UniversalTimeOfPerigeeSyzygy;
                    }
                    else
                    {
                        txtItemTime.Text = item.UniversalTimeOfPerigeeSyzygy;
                        // Gone rather than Invisible, so the empty slot takes no space in the row.
                        txtItemTDT.Visibility = ViewStates.Gone;
                    }
                    txtGeocentricDistanceEarthMoon.Text = item.GeocentricDistanceEarthMoon;
                }
            }
            catch (Exception e)
            {
                // If the exception comes after inflation, view already holds the partly bound new
                // row and that is what is returned. Before inflation, convertView is returned.
                Android.Widget.Toast.MakeText(context, e.Message, Android.Widget.ToastLength.Long).Show();
            }

            return view;
        }
    }
}
