/*
 * Binds a list of strings to a RecyclerView, one inflated item_font_size row per entry, and turns
 * a tap on a row into an ItemClick event with that row's position. Callers map the position back
 * to its text through Item.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace TheChronicle.MRichEditor.Adapter
{
    public class FontSettingsAdapter : RecyclerView.Adapter
    {

        public string Item(int id) => _data[id];

        public override int ItemCount => _data.Count;

        private List<string> _data;

        public event EventHandler<int> ItemClick;

        public FontSettingsAdapter(List<string> data)
        {
            _data = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new FontSizeViewHolder(LayoutInflater.From(parent.Context)
                                .Inflate(Resource.Layout.item_font_size,parent,false));
        }

        /// <summary>
        /// Holders are recycled, so the handler is removed before it is added again. Without the
        /// removal, each rebind would add another subscription and one tap would raise ItemClick
        /// several times.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as FontSizeViewHolder).OnItemClick -= OnItemClick;
            (holder as FontSizeViewHolder).OnItemClick += OnItemClick;
            (holder as FontSizeViewHolder).Size.Text = _data[position];
        }
        void OnItemClick(object sender, int position) => ItemClick?.Invoke(this, position);
    }
}
