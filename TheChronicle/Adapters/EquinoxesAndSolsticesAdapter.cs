/*
 * Binds each EquinoxesAndSolsticesInfoView to one row showing the dates, standard times and
 * universal times of the two equinoxes and two solstices, plus the four season lengths. The
 * adapter keeps the list and context it is given and a LayoutInflater fetched once in the
 * constructor. The list view pulls rows through the indexer, Count and GetView. For
 * southern-hemisphere items, GetView recolors the four columns and relabels their headers, while
 * the data stay in March, June, September, December order.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using System;
using System.Collections.Generic;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    public class EquinoxesAndSolsticesAdapter : BaseAdapter<EquinoxesAndSolsticesInfoView>
    {
        readonly Context context;
        /// <summary>
        /// The caller's list is held by reference, so later changes to it change what Count and the
        /// indexer return.
        /// </summary>
        readonly List<EquinoxesAndSolsticesInfoView> items;
        readonly LayoutInflater inflater;

        public EquinoxesAndSolsticesAdapter(Context context, List<EquinoxesAndSolsticesInfoView> items)
        {
            this.context = context;
            this.items = items;

            // Fetched once here so that GetView does not look it up again for every row.
            inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }

        public override EquinoxesAndSolsticesInfoView this[int position] => items[position];

        public override int Count => items.Count;

        /// <summary>
        /// The row id is just the position, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Starts as convertView only so that the incoming view, which may be null, is returned
            // if an exception is thrown before inflation; on success it is replaced by a freshly
            // inflated row.
            View view = convertView;

            try
            {
                EquinoxesAndSolsticesInfoView EASinfoView = items[position];

                // Inflated with no parent, so a new row view is built on every call instead of
                // reusing convertView.
                view = inflater.Inflate(Resource.Layout.equinoxes_solstices_row_layout, null);

                TextView year = view.FindViewById<TextView>(Resource.Id.date);

                TextView headerLayout1 = view.FindViewById<TextView>(Resource.Id.header_layout);
                TextView btn_24HCivil = view.FindViewById<TextView>(Resource.Id.btn_1);
                TextView txtv1 = view.FindViewById<TextView>(Resource.Id.txt_11);
                TextView txtv2 = view.FindViewById<TextView>(Resource.Id.txt_12);

                TextView headerLayout2 = view.FindViewById<TextView>(Resource.Id.txt_1);
                TextView txtv5 = view.FindViewById<TextView>(Resource.Id.txt_21);
                TextView txtv6 = view.FindViewById<TextView>(Resource.Id.txt_22);
                TextView txtv7 = view.FindViewById<TextView>(Resource.Id.txt_23);

                TextView headerLayout3 = view.FindViewById<TextView>(Resource.Id.txt_2);
                TextView txtv9 = view.FindViewById<TextView>(Resource.Id.txt_31);
                TextView txtv10 = view.FindViewById<TextView>(Resource.Id.txt_32);
                TextView txtv11 = view.FindViewById<TextView>(Resource.Id.txt_33);

                TextView headerLayout4 = view.FindViewById<TextView>(Resource.Id.btn_2);
                TextView txtv13 = view.FindViewById<TextView>(Resource.Id.txt_41);
                TextView txtv14 = view.FindViewById<TextView>(Resource.Id.txt_42);
                TextView txtv15 = view.FindViewById<TextView>(Resource.Id.txt_43);

                TextView season1 = view.FindViewById<TextView>(Resource.Id.season1);
                TextView season2 = view.FindViewById<TextView>(Resource.Id.season2);
                TextView season3 = view.FindViewById<TextView>(Resource.Id.season3);
                TextView season4 = view.FindViewById<TextView>(Resource.Id.season4);

                year.Text = EASinfoView.YearOfEquinoxesAndSolstices;

                // Each column takes a date, a standard time and a universal time, in that order;
                // btn_1 carries the March equinox date.
                btn_24HCivil.Text = EASinfoView.DateOfMarchEquinox;
                txtv1.Text = EASinfoView.StandardTimeOfOfMarchEquinox;
                txtv2.Text = EASinfoView.UniversalTimeOfOfMarchEquinox;

                txtv5.Text = EASinfoView.DateOfJuneSolstice;
                txtv6.Text = EASinfoView.StandardTimeOfOfJuneSolstice;
                txtv7.Text = EASinfoView.UniversalTimeOfOfJuneSolstice;

                txtv9.Text = EASinfoView.DateOfSeptemberEquinox;
                txtv10.Text = EASinfoView.StandardTimeOfOfSeptemberEquinox;
                txtv11.Text = EASinfoView.UniversalTimeOfOfSeptemberEquinox;

                txtv13.Text = EASinfoView.DateOfDecemberSolstice;
                txtv14.Text = EASinfoView.StandardTimeOfOfDecemberSolstice;
                txtv15.Text = EASinfoView.UniversalTimeOfOfDecemberSolstice;

                season1.Text = EASinfoView.DurationOfSpring;
                season2.Text = EASinfoView.DurationOfSummer;
                season3.Text = EASinfoView.DurationOfAutumn_Fall;
                season4.Text = EASinfoView.DurationOfWinter;

                // Only the southern case is styled here; northern rows keep whatever colors and
                // header texts the layout defines.
                if (!EASinfoView.IsNorthernHemisphere)
                {
                    // Each column, its header and its three cells, gets one of the _old colors;
                    // the color is resolved again for every view rather than cached.
                    headerLayout1.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.vernalEquinox_old, null)));
                    btn_24HCivil.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.vernalEquinox_old, null)));
                    txtv1.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.vernalEquinox_old, null)));
                    txtv2.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.vernalEquinox_old, null)));

                    headerLayout2.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.summerSolstice_old, null)));
                    txtv5.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.summerSolstice_old, null)));
                    txtv6.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.summerSolstice_old, null)));
                    txtv7.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.summerSolstice_old, null)));

                    headerLayout3.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.autumnalEquinox_old, null)));
                    txtv9.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.autumnalEquinox_old, null)));
                    txtv10.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.autumnalEquinox_old, null)));
                    txtv11.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.autumnalEquinox_old, null)));

                    headerLayout4.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.winterSolstice_old, null)));
                    txtv13.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.winterSolstice_old, null)));
                    txtv14.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.winterSolstice_old, null)));
                    txtv15.SetBackgroundColor(new Color(ResourcesCompat.GetColor(context.Resources, Resource.Color.winterSolstice_old, null)));

                    // Headers are relabeled for southern seasons: the March column reads autumnal
                    // equinox, June reads winter solstice, September reads vernal equinox and
                    // December reads summer solstice.
                    headerLayout1.Text = context.GetString(Resource.String.autumnal_equinox_tv);
                    headerLayout2.Text = context.GetString(Resource.String.winter_solstice_tv);
                    headerLayout3.Text = context.GetString(Resource.String.vernal_equinox_tv);
                    headerLayout4.Text = context.GetString(Resource.String.summer_solstice_tv);
                }
            }
            catch (Exception e)
            {
                // Any failure while binding is shown as a long toast with the exception message
                // instead of being thrown, and a view is still returned.
                Toast.MakeText(context, e.Message, ToastLength.Long).Show();
            }

            return view;
        }
    }
}
