/*
 * Turns a mixed list of year headers and supermoon entries into Android list rows. GetView picks a
 * header or content layout from each item's type and inflates a fresh view for it. It then colours
 * and labels content rows from the item's new-moon, extreme and closest-of-year flags. The
 * constructor flag for showing both new and full moons decides whether ordinary entries get a
 * phase label and a visible time row. The list passed in is kept by reference, so Count and
 * GetView read the same list object the caller holds.
 */
using System;
using System.Collections.Generic;

using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

using TheChronicle.Models;
using TheChronicle.Helpers;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using static AstroModuleLibrary.MoonPerigeeSyzygy;
using AndroidX.Core.Content.Resources;

using static AstroModuleLibrary.Astrology.SuperMoonsRNolle;
using static TheChronicle.Models.SuperMoonsInfoView;

namespace TheChronicle.Adapters
{
    class SuperMoonAdapter : ArrayAdapter<IMenuItemsType>
    {
        private Context context;
        private List<IMenuItemsType> items;
        /// <summary>
        /// When true, every content row gets its phase label and time row; when false, only entries
        /// flagged extreme get them.
        /// </summary>
        private bool bNewMoonAndFullMoon;

        /// <summary>
        /// Fetched once in the constructor and reused by every GetView call.
        /// </summary>
        private LayoutInflater inflater = null;

        public SuperMoonAdapter(Context context, List<IMenuItemsType> items, bool bNewMoonAndFullMoon) : base(context, 0, items)
        {
            this.context = context;
            this.items = items;
            this.bNewMoonAndFullMoon = bNewMoonAndFullMoon;
            inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The position itself is the id, so an id names a slot in the list, not a particular
        /// supermoon.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// convertView is returned unchanged only when the item is neither a header nor content;
        /// otherwise a new view is inflated on every call. Any exception is caught, and the view is
        /// returned in whatever state it reached.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View vi = convertView;

            try
            {
                IMenuItemsType item = items[position];

                /****** Menu Header  ******/
                if (item.GetMenuItemsType() == TYPE_HEADER)
                {
                    MenuHeaderItem menuHeaderItem = (MenuHeaderItem)item;

                    vi = inflater.Inflate(Resource.Layout.supermoon_header_item, null);
                    vi.Clickable = false;
                    vi.LongClickable = false;

                    TextView objTxt = vi.FindViewById<TextView>(Resource.Id.txtHeaderMenuItem);
                    objTxt.Text = menuHeaderItem.HeaderText;
                }
                /****** Menu Content ******/
                else if (item.GetMenuItemsType() == TYPE_CONTENT)
                {
                    MenuContentItem menuContentItem = (MenuContentItem)item;

                    vi = inflater.Inflate(Resource.Layout.supermoon_content_item, null);

                    TextView objTxtMenuItemDateOfPerigeeSyzygy = vi.FindViewById<TextView>(Resource.Id.txtMenuItemDateOfPerigeeSyzygy);
                    TextView objTxtMenuItemUniversalTimeOfPerigeeSyzygy = vi.FindViewById<TextView>(Resource.Id.txtMenuItemUniversalTimeOfPerigeeSyzygy);
                    TextView objTxtMenuItemStandardTimeOfPerigeeSyzygy = vi.FindViewById<TextView>(Resource.Id.txtMenuItemStandardTimeOfPerigeeSyzygy);
                    LinearLayout objMenuTimeContainer = vi.FindViewById<LinearLayout>(Resource.Id.MenuTimeContainer);
                    TextView objMenuItemTextSpecial = vi.FindViewById<TextView>(Resource.Id.txtMenuItemTextSpecial);
                    TextView objTxtMenuItemGeocentricDistanceEarthMoon = vi.FindViewById<TextView>(Resource.Id.txtMenuItemGeocentricDistanceEarthMoon);
                    TextView objTxtMenuItemTextBestestPerigeeSyzygy = vi.FindViewById<TextView>(Resource.Id.txtMenuItemTextBestestPerigeeSyzygy);

                    LinearLayout objMenuItemDataContainer = vi.FindViewById<LinearLayout>(Resource.Id.MenuItemDataContainer);
                    LinearLayout linearLayoutMenuItemData2 = vi.FindViewById<LinearLayout>(Resource.Id.LinearLayoutMenuItemData2);
                    LinearLayout linearLayoutMenuItemData3 = vi.FindViewById<LinearLayout>(Resource.Id.LinearLayoutMenuItemData3);

                    // New-moon entries get the dark supermoon colour on all three containers, and
                    // full-moon entries get the normal one. The label then depends on two flags.
                    // For example, with the adapter flag false and the entry not extreme, neither
                    // branch runs and the label text keeps its layout value.
                    if (menuContentItem.IsPerigeeInNewMoon == true)
                    {
                        objMenuItemDataContainer.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoondark, null)));
                        linearLayoutMenuItemData2.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoondark, null)));
                        linearLayoutMenuItemData3.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoondark, null)));

                        if (bNewMoonAndFullMoon == true && menuContentItem.IsExtremePerigeeSyzygy == false )
                        {
                            objMenuItemTextSpecial.Text = context.GetString(Resource.String.my_supermoon_terms_newmoon); // NEW MOON
                        }
                        else if ( menuContentItem.IsExtremePerigeeSyzygy == true) 
                        {
                            objMenuItemTextSpecial.Text = context.GetString(Resource.String.my_supermoon_terms_extremenewmoon); // EXTREME NEW MOON
                        }
                    }
                    else
                    {
                        objMenuItemDataContainer.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoon, null)));
                        linearLayoutMenuItemData2.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoon, null)));
                        linearLayoutMenuItemData3.SetBackgroundColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorsupermoon, null)));

                        if (bNewMoonAndFullMoon == true && menuContentItem.IsExtremePerigeeSyzygy == false)
                        {
                            objMenuItemTextSpecial.Text = context.GetString(Resource.String.my_supermoon_terms_fullmoon); // FULL MOON
                        }
                        else if ( menuContentItem.IsExtremePerigeeSyzygy == true) 
                        {
                            objMenuItemTextSpecial.Text = context.GetString(Resource.String.my_supermoon_terms_extremefullmoon); // EXTREME FULL MOON
                        }
                    }
                    /* SuperNewMoon |SuperFullMoon */
                    if ( bNewMoonAndFullMoon == true || menuContentItem.IsExtremePerigeeSyzygy == true)
                    {
                        objMenuTimeContainer.Visibility = ViewStates.Visible;
                        if (menuContentItem.IsExtremePerigeeSyzygy == true)
                        {
                            objMenuItemTextSpecial.SetTextColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorskyred, null)));
                        }
                    }
                    // The flag is false when items are built and is set afterwards by
                    // GetSupermoonsByRichardNolle on one entry per year. Only that entry has this
                    // text set and made visible here.
                    if (menuContentItem.IsClosestPerigeeSyzygyOfTheYear == true)
                    {
                        objTxtMenuItemTextBestestPerigeeSyzygy.Text = context.GetString(Resource.String.my_supermoon_title_bestest); // THE BESTEST SUPERMOON OF THIS YEAR
                        objTxtMenuItemTextBestestPerigeeSyzygy.SetTextColor(new Color(ResourcesCompat.GetColor(this.Context.Resources, Resource.Color.fabcolorblueflowerdark, null)));
                        objTxtMenuItemTextBestestPerigeeSyzygy.Visibility = ViewStates.Visible;
                    }
                    objTxtMenuItemDateOfPerigeeSyzygy.Text = menuContentItem.DateOfPerigeeSyzygy;

                    // GetSupermoonsByRichardNolle leaves the standard time null for years before
                    // 1900. Those rows keep just the universal time, and the second time view is
                    // removed from the layout with Gone.
                    if (menuContentItem.StandardTimeOfPerigeeSyzygy != null)
                    {
                        objTxtMenuItemUniversalTimeOfPerigeeSyzygy.Text = menuContentItem.StandardTimeOfPerigeeSyzygy;
                        objTxtMenuItemStandardTimeOfPerigeeSyzygy.Text = menuContentItem.UniversalTimeOfPerigeeSyzygy;
                    }
                    else
                    {
                        objTxtMenuItemUniversalTimeOfPerigeeSyzygy.Text = menuContentItem.UniversalTimeOfPerigeeSyzygy;
                        objTxtMenuItemStandardTimeOfPerigeeSyzygy.Visibility = ViewStates.Gone;
                    }
                    objTxtMenuItemGeocentricDistanceEarthMoon.Text = menuContentItem.GeocentricDistanceEarthMoon;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Long);
            }
            return vi;
        }
    }
}
