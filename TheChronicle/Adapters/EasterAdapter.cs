/*
 * Turns a list of EasterInfoView records into Android list rows, one per item. The constructor
 * keeps the list and gets a LayoutInflater from the context. Count, the indexer and GetItemId all
 * address items by position, and the position also serves as the id. GetView formats the year and
 * picks a layout from the year's range and the record's agreement flags. It then fills only that
 * layout's text views and makes it visible, and any exception while building a row is shown as a
 * toast rather than thrown.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    /// <summary>
    /// Shows one Easter row per year. Each row reveals just one of four layouts, chosen by the
    /// year's era and by which reckonings give the same date.
    /// </summary>
    public class EasterAdapter : BaseAdapter<EasterInfoView>
    {
        /// <summary>
        /// GetView uses the context both for the inflater and for looking up string resources.
        /// </summary>
        readonly Context context;
        /// <summary>
        /// The caller's list is stored by reference, so later changes to it show up in Count and in
        /// the rows.
        /// </summary>
        readonly List<EasterInfoView> items;
        readonly LayoutInflater inflater;

        public EasterAdapter(Context context, List<EasterInfoView> items)
        {
            this.context = context;
            this.items = items;

            inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }

        /// <summary>
        /// A position outside the list makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public override EasterInfoView this[int position] => items[position];

        public override int Count => items.Count;

        /// <summary>
        /// Ids are plain positions, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            try
            {
                EasterInfoView EP = items[position];

                // A fresh view is inflated every time and convertView is never reused. This means
                // hidden layouts start in their inflated state and never carry visibility over
                // from another row.
                view = inflater.Inflate(Resource.Layout.easter_row_layout, null);

                // GetView changes Visibility only on l2 to l6, and it makes exactly one of them
                // visible per row.
                LinearLayout l1 = view.FindViewById<LinearLayout>(Resource.Id.list_title);
                LinearLayout l2 = view.FindViewById<LinearLayout>(Resource.Id.base_layout_1);
                LinearLayout l3 = view.FindViewById<LinearLayout>(Resource.Id.base_layout_2);
                LinearLayout l4 = view.FindViewById<LinearLayout>(Resource.Id.header_layout);
                LinearLayout l5 = view.FindViewById<LinearLayout>(Resource.Id.header_layout_2);
                LinearLayout l6 = view.FindViewById<LinearLayout>(Resource.Id.header_layout_3);

                // Base layout 1
                TextView txtv1 = view.FindViewById<TextView>(Resource.Id.txt_year);
                TextView txtv2 = view.FindViewById<TextView>(Resource.Id.txt_jew_date);
                TextView txtv3 = view.FindViewById<TextView>(Resource.Id.txt_greg_date);
                TextView txtv4 = view.FindViewById<TextView>(Resource.Id.txt_new_julian_date);
                TextView txtv5 = view.FindViewById<TextView>(Resource.Id.txt_julian_date);

                // Base layout 2
                TextView txtv6 = view.FindViewById<TextView>(Resource.Id.txt_year_jc);
                TextView txtv7 = view.FindViewById<TextView>(Resource.Id.txt_jew_date_jc);
                TextView txtv8 = view.FindViewById<TextView>(Resource.Id.txt_greg_nj_date);
                TextView txtv9 = view.FindViewById<TextView>(Resource.Id.txt_julian_date_jc);

                // Header layout
                TextView txtv10 = view.FindViewById<TextView>(Resource.Id.year_date);
                TextView txtv11 = view.FindViewById<TextView>(Resource.Id.txt_jew_date_header);
                TextView txtv12 = view.FindViewById<TextView>(Resource.Id.txt_greg_date_header);
                TextView txtv13 = view.FindViewById<TextView>(Resource.Id.txt_new_julian_date_header);

                // Header layout 2
                TextView txtv15 = view.FindViewById<TextView>(Resource.Id.year_date2);
                TextView txtv16 = view.FindViewById<TextView>(Resource.Id.txt_jew_date_header2);
                TextView txtv17 = view.FindViewById<TextView>(Resource.Id.txt_julian_date_header2);

                // Header layout 3
                TextView txtv18 = view.FindViewById<TextView>(Resource.Id.year_date3);
                TextView txtv19 = view.FindViewById<TextView>(Resource.Id.txt_jew_date_header3);

                // At most one of the three holders below receives this marker text and the others
                // stay null. Adding a null string to a date adds nothing, so "date" + null shows
                // the date alone.
                string strKyriopascha = context.GetString(Resource.String.easter_date);
                string catholicKyriopascha = null;
                string orthodoxKyriopascha = null;
                string julianKyriopascha = null;

                int year = EP.EasterYear;
                string strYear = null;

                // Year 0 and negative years are shown as BCE with 1 added. Example: year -1
                // becomes "2 BCE". Years 1 to 50 get a suffix so they are not read as bare
                // numbers.
                if (year > 0)
                {
                    // Example: 50 becomes "50 " plus the suffix, while 51 becomes just "51".
                    if (year <= 50)
                    {
                        string temp = context.GetString(Resource.String.year_midium);
                        strYear = year + " " + temp;     // eg. 50 year
                    }
                    else
                    {
                        strYear = year.ToString();
                    }
                }
                else    // year <= 0
                {
                    string temp = context.GetString(Resource.String.year_bce);
                    // Example: year 0 becomes "1 BCE".
                    strYear = (Math.Abs(year) + 1) + " " + temp;     // BCE
                }

                // Gregorian year
                if (year > 1582)
                {
                    // The checks run in order, so if several flags are true only the first one
                    // gets the marker: Catholic, then Orthodox, then Julian.
                    if (EP.IsCatholicKyriopascha) catholicKyriopascha = strKyriopascha;
                    else if (EP.IsOrthodoxKyriopascha) orthodoxKyriopascha = strKyriopascha;
                    else if (EP.IsJulianKyriopascha) julianKyriopascha = strKyriopascha;

                    // In this layout the Gregorian date is not shown. The columns show the Jewish,
                    // Revised Julian and Julian dates, and the Catholic marker is attached to the
                    // Jewish date.
                    if (EP.JewishAndCatholic)
                    {
                        txtv10.Text = strYear;
                        txtv11.Text = EP.JewishEasterDate + catholicKyriopascha;
                        txtv12.Text = EP.NewJulianEasterDate + orthodoxKyriopascha;
                        txtv13.Text = EP.JulianEasterDate + julianKyriopascha;
                        l4.Visibility = ViewStates.Visible;          // Header layout
                    }
                    else if (EP.CatholicAndOrthodox)
                    {
                        // The Gregorian and Revised Julian dates share one column here, so the
                        // Catholic and Orthodox markers are both appended to NewJulianEasterDate.
                        // At most one of them is non-null because of the chain above.
                        txtv6.Text = strYear;
                        txtv7.Text = EP.JewishEasterDate;
                        txtv8.Text = EP.NewJulianEasterDate + catholicKyriopascha + orthodoxKyriopascha;
                        txtv9.Text = EP.JulianEasterDate + julianKyriopascha;
                        l3.Visibility = ViewStates.Visible;            // Base layout 2
                    }
                    else
                    {
                        // In the default layout for years after 1582, all four reckonings get
                        // their own column, each with its own marker.
                        txtv1.Text = strYear;
                        txtv2.Text = EP.JewishEasterDate;
                        txtv3.Text = EP.GregorianEasterDate + catholicKyriopascha;
                        txtv4.Text = EP.NewJulianEasterDate + orthodoxKyriopascha;
                        txtv5.Text = EP.JulianEasterDate + julianKyriopascha;
                        l2.Visibility = ViewStates.Visible;          // Base layout1
                    }
                }
                // Transitional years
                else if (year > 325)
                {
                    // This branch covers years 326 to 1582; for example, 1582 lands here and 1583
                    // goes to the branch above. Only the Jewish and Julian dates are shown, and
                    // only the Julian marker can apply.
                    if (EP.IsJulianKyriopascha) julianKyriopascha = strKyriopascha;

                    txtv15.Text = strYear;
                    txtv16.Text = EP.JewishEasterDate;
                    txtv17.Text = EP.JulianEasterDate + julianKyriopascha;
                    l5.Visibility = ViewStates.Visible;                // Header layout 2
                }
                else
                {
                    // For year 325 and earlier, including every BCE year, only the Jewish date is
                    // shown and no marker is set.
                    txtv18.Text = strYear;
                    txtv19.Text = EP.JewishEasterDate;
                    l6.Visibility = ViewStates.Visible; //Header3
                }
            }
            catch (Exception e)
            {
                // The error is shown as a toast and not rethrown, so the list keeps drawing. The
                // row returned may be only partly filled.
                Toast.MakeText(context, e.Message, ToastLength.Long).Show();
            }

            // If inflation threw, view still holds convertView, which may be null.
            return view;
        }
    }
}
