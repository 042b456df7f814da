/*
 * Shows a mixed list of eclipse section headers and eclipse entries, picking a different row
 * layout for each by the item's type code. Entry rows take their background colour and type label
 * from whether the eclipse is solar or lunar, and only solar entries fill the shadow track text.
 * The list passed in goes to the base adapter and is also kept in a field, and Count reads the
 * field.
 */
using System.Collections.Generic;
using TheChronicle.Models;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.Core.Graphics.Drawable;
using System;

namespace TheChronicle.Adapters
{
    public class EclipsesAdapter : ArrayAdapter<EclipsesInfoView.IMenuItemsType>
    {

        private List<EclipsesInfoView.IMenuItemsType> items;
        Context context;
        LayoutInflater inflater;

        public EclipsesAdapter(Context context, List<EclipsesInfoView.IMenuItemsType> items) : base(context, 0, items)
        {
            this.context = context;
            this.items = items;
            this.inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count => items.Count;

   
        /// <summary>
        /// Ids are simply positions.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A new row is inflated on every call. An item whose type code matches neither constant
        /// leaves convertView as the result, and that may be null.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            try
            {
                EclipsesInfoView.IMenuItemsType item = items[position];

                // TYPE_HEADER is matched with header rows; the cast below fails for any other class.
                if (item.GetMenuItemsType() == EclipsesInfoView.TYPE_HEADER)
                {
                    EclipsesInfoView.MenuHeaderItem headerItem = (EclipsesInfoView.MenuHeaderItem)item;

                    view = inflater.Inflate(Resource.Layout.layout_eclipse_list_header, null);

                    view.Clickable = false;
                    view.LongClickable = false;

                    TextView headerDate = view.FindViewById<TextView>(Resource.Id.header_eclipse_location);
                    headerDate.Text = headerItem.HeaderText;
                }
                else if (item.GetMenuItemsType() == EclipsesInfoView.TYPE_CONTENT)
                {
                    EclipsesInfoView.MenuContentItem contentItem = (EclipsesInfoView.MenuContentItem)item;

                    view = inflater.Inflate(Resource.Layout.layout_eclipses_content_item, null);

                    TextView type = view.FindViewById<TextView>(Resource.Id.eclipse_type);
                    TextView date = view.FindViewById<TextView>(Resource.Id.eclipse_date);
                    TextView standardTime = view.FindViewById<TextView>(Resource.Id.eclipse_standard_time);
                    TextView TD = view.FindViewById<TextView>(Resource.Id.eclipse_TD);

                    ImageView image = view.FindViewById<ImageView>(Resource.Id.eclipse_image);
                    TextView eclipseType = view.FindViewById<TextView>(Resource.Id.eclipse_type_is);
                    TextView shadowTrack = view.FindViewById<TextView>(Resource.Id.eclipse_shadow_track);

                    LinearLayout background = view.FindViewById<LinearLayout>(Resource.Id.eclipse_content_LL_1);
                    LinearLayout background1 = view.FindViewById<LinearLayout>(Resource.Id.eclipse_content_LL_2);

                    // Solar rows use the sun row colour for both backgrounds and show the shadow
                    // track. Lunar rows use the lunar row colour and leave the shadow track text
                    // as it was inflated from the layout.
                    if (contentItem.IsSunEclipse)
                    {
                        // ResourcesCompat.GetColor with a null theme returns the packed colour
                        // int, which is wrapped in a Color for SetBackgroundColor.
                        background.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.sun_eclipse_row, null)));
                        background1.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.sun_eclipse_row, null)));

                        type.Text = context.GetString(Resource.String.SunType);
                        shadowTrack.Text = contentItem.ShadowTrackType;
                    }
                    else
                    {
                        background.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.lunar_eclipse_row, null)));
                        background1.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.lunar_eclipse_row, null)));

                        type.Text = context.GetString(Resource.String.LunarType);
                    }

                    eclipseType.Text = contentItem.EclipseType;
                    date.Text = contentItem.Date;
                    standardTime.Text = contentItem.StandardTime;
                    TD.Text = contentItem.TerrestrialDynamicalTime;
                    // The icon is set as the image view's background, not as its image source.
                    image.SetBackgroundResource(contentItem.IconImage);

                }
            }
            catch (Exception e)
            {
                // A failure while building the row is reported by its message in a toast, and the
                // view assigned up to that point is still returned.
                Toast.MakeText(context, e.Message, ToastLength.Long);
            }

            return view;
        }


    }
}
