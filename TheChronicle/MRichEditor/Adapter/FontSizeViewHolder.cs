/*
 * Holds the text view of one font-size row and reports taps on it. The holder registers itself as
 * the row's click listener and raises OnItemClick with its current adapter position, which the
 * adapter passes on.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;

namespace TheChronicle.MRichEditor.Adapter
{
    public class FontSizeViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public TextView Size { get; private set; }

        public event EventHandler<int> OnItemClick;

        public FontSizeViewHolder(View itemView) : base(itemView)
        {
            Size = itemView.FindViewById<TextView>(Resource.Id.tv_container);
            itemView.SetOnClickListener(this);
        }

        public FontSizeViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void OnClick(View v)
        {
            // The position is read at click time rather than stored at bind time, so it reflects
            // the holder's current place in the adapter. It is -1 (NoPosition) if the holder is no
            // longer bound.
            OnItemClick?.Invoke(this, BindingAdapterPosition);

        }
    }
}
