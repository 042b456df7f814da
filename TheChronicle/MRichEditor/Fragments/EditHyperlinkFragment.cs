/*
 * Shows a panel with an address field, a display-text field and OK and Cancel buttons. OK reads
 * both fields at click time and hands them to the listener given by SetOnHyperlinkListener,
 * address first; with no listener set it only closes. Either button then removes the fragment.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace TheChronicle.MRichEditor.Fragments
{
    /// <summary>
    /// 超链接编辑弹窗: asks for a link's address and text; OK hands both to the listener, and
    /// either button closes the panel.
    /// </summary>
    public class EditHyperlinkFragment : AndroidX.Fragment.App.Fragment
    {
        public interface IOnHyperlinkListener
        {
            void OnHyperlinkOK(string address, string text);
        }

        private IOnHyperlinkListener mOnHyperlinkListener;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.fragment_edit_hyperlink, container, false);
            EditText etAddress = view.FindViewById<EditText>(Resource.Id.et_address);
            EditText etText = view.FindViewById<EditText>(Resource.Id.et_display_text);
            view.FindViewById<Button>(Resource.Id.btn_ok).Click += (s, e) =>
            {
                mOnHyperlinkListener?.OnHyperlinkOK(etAddress.Text, etText.Text);
                Close();
            };
            view.FindViewById<Button>(Resource.Id.btn_cancel).Click += (s, e) => Close();
            return view;
        }

        public void SetOnHyperlinkListener(IOnHyperlinkListener listener)
        {
            mOnHyperlinkListener = listener;
        }

        private void Close()
        {
            // This goes through the host activity's fragment manager, so it works only while the
            // fragment is attached and Activity is not null.
            Activity.SupportFragmentManager.BeginTransaction().Remove(this).Commit();
        }
    }
}
