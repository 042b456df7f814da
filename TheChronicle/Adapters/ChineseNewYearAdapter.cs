/*
 * Feeds a list view with rows for Chinese new-year entries. Each row shows the Gregorian year, a
 * Chinese year number, the start date, the weekday, a zodiac image and the year name. Row
 * backgrounds alternate between two colours by position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    internal class ChineseNewYearAdapter : BaseAdapter<ChineseNewYearInSui>
    {
        Context context;
        List<ChineseNewYearInSui> items;
        LayoutInflater inflater;
        /// <summary>
        /// Colours are stored as plain 0xRRGGBB values with a zero alpha byte; GetColorFromInteger
        /// rebuilds them as opaque colours.
        /// </summary>
        int[] mAlternatingColors;

        public override ChineseNewYearInSui this[int position]
        {
            get { return items[position]; }
        }

        public ChineseNewYearAdapter(Context context, List<ChineseNewYearInSui> items)
        {
            this.context = context;
            this.items = items;
            this.inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);

            this.mAlternatingColors = new int[] { 0xFFFFFF, 0x90CAF9 };
        }

        public override int Count => items.Count;

        /// <summary>
        /// The row position doubles as its id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Each call inflates a new row layout rather than filling convertView. If any step throws,
        /// the message goes to a toast and the view assigned by then is returned: either
        /// convertView or the partly filled new row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            try
            {
                ChineseNewYearInSui selectedItem = items[position];

                view = inflater.Inflate(Resource.Layout.layout_liste_chinese_new_year_sui_row, null);

                var backgroundLL1 = view.FindViewById<LinearLayout>(Resource.Id.cn_year_list_element_LL_1);
                var backgroundLL2 = view.FindViewById<LinearLayout>(Resource.Id.cn_year_list_element_LL_2);
                var backgroundLL3 = view.FindViewById<LinearLayout>(Resource.Id.cn_year_list_element_LL_3);

                var textview_Left_LL = view.FindViewById<TextView>(Resource.Id.cn_CE_year);
                var textview_Middle_LL = view.FindViewById<TextView>(Resource.Id.cn_year);
                var dataAndTime = view.FindViewById<TextView>(Resource.Id.cn_year_DateAndTime);
                var dayOfWeek = view.FindViewById<TextView>(Resource.Id.cn_year_weekday);
                var zodiacAnimal = view.FindViewById<ImageView>(Resource.Id.cn_year_image_zodiacAnimal);
                var textview_Under_items = view.FindViewById<TextView>(Resource.Id.cn_year_Title);

                // position % 2 picks the colour for all three layouts of the row: even rows get
                // 0xFFFFFF and odd rows 0x90CAF9.
                backgroundLL1.SetBackgroundColor(GetColorFromInteger(mAlternatingColors[position % this.mAlternatingColors.Length]));
                backgroundLL2.SetBackgroundColor(GetColorFromInteger(mAlternatingColors[position % this.mAlternatingColors.Length]));
                backgroundLL3.SetBackgroundColor(GetColorFromInteger(mAlternatingColors[position % this.mAlternatingColors.Length]));

                textview_Left_LL.Text = selectedItem.GregorianYear.ToString() ?? "";
                // The displayed Chinese year is the stored value plus 60, so 4660 shows as 4720.
                textview_Middle_LL.Text = (selectedItem.ChineseYear + 60).ToString() ?? "";
                dataAndTime.Text = selectedItem.StartingDate;
                dayOfWeek.Text = selectedItem.DayOfWeek;
                zodiacAnimal.SetImageResource(selectedItem.ZodiacAnimalImage);
                textview_Under_items.Text = selectedItem.NameOfYear;
            }
            catch (Exception e)
            {
                Toast.MakeText(context, e.Message, ToastLength.Long);
            }

            return view;
        }

        /// <summary>
        /// Color.Rgb takes only the red, green and blue parts, so the result is fully opaque
        /// whatever the alpha byte of the input.
        /// </summary>
        private Color GetColorFromInteger(int color)
        {
            return Color.Rgb(Color.GetRedComponent(color), Color.GetGreenComponent(color), Color.GetBlueComponent(color));
        }
    }
}
