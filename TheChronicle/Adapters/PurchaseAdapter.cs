/*
 * Shows a list of in-app billing purchases, one product id per row, in the platform's single-line
 * list item layout. The indexer, Count and Items all read the list reference passed at
 * construction, so changes to that list appear the next time rows are bound.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using Xamarin.InAppBilling;

namespace TheChronicle.Adapters
{
    public class PurchaseAdapter : BaseAdapter<Purchase>
    {
        Activity _context;
        IList<Purchase> _purchases;
        
        public override Purchase this[int position] 
        { 
            get 
            { 
                return _purchases[position]; 
            } 
        }

        public IList<Purchase> Items { get { return _purchases; }}

        public override int Count { 
            get { return _purchases.Count; } 

        }
        
        public PurchaseAdapter(Activity context, IList<Purchase> purchases)
        {
            _context = context;
            _purchases = purchases;
        }
        
        /// <summary>
        /// The position doubles as the item id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            // Recycled and newly inflated rows alike get the purchase's product id written into
            // the built-in text1 view.
            view.FindViewById<TextView> (Android.Resource.Id.Text1).Text = _purchases [position].ProductId;
            return view;
        }
    }
}
