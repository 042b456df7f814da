using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Even.Mricheditor;
using TheChronicle.MRichEditor.Adapter;
using TheChronicle.MRichEditor.Interfaces;

namespace TheChronicle.MRichEditor.Fragments
{
    /// <summary>
    /// 底部汇总: the bottom panel of the editor; picking a font size sends it to the editor, and
    /// the size at the cursor is shown above the list.
    /// </summary>
    public class EditorMenuFragment : AndroidX.Fragment.App.Fragment
    {
        private static readonly List<string> FontSizes = new List<string> { "10", "12", "14", "16", "18", "20", "24", "28", "32", "36" };

        private IOnActionPerformListener mActionClickListener;
        private TextView tvFontSize;
        private string mFontSize = "";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_editor_menu, container, false);
            tvFontSize = view.FindViewById<TextView>(Resource.Id.tv_font_size);
            tvFontSize.Text = mFontSize;

            var fontSettingsAdapter = new FontSettingsAdapter(FontSizes);
            fontSettingsAdapter.ItemClick += (s, position) =>
            {
                // -1 comes while a row is being rebound
                if (position >= 0)
                    mActionClickListener?.OnActionPerform(ActionType.Size, fontSettingsAdapter.Item(position));
            };
            var rvFontSize = view.FindViewById<RecyclerView>(Resource.Id.rv_font_size);
            rvFontSize.SetLayoutManager(new LinearLayoutManager(Context));
            rvFontSize.SetAdapter(fontSettingsAdapter);
            return view;
        }

        public void SetActionClickListener(IOnActionPerformListener listener)
        {
            mActionClickListener = listener;
        }

        /// <summary>
        /// Called from the page whenever the style at the cursor changes.
        /// </summary>
        public void UpdateActionStates(ActionType type, string value)
        {
            if (type != ActionType.Size)
                return;
            mFontSize = value;
            if (tvFontSize != null)
                tvFontSize.Text = value;
        }
    }
}
