/*
 * Inflates the table layout, reads both fields when OK is tapped and then removes itself through
 * the hosting activity's fragment manager; the host calls SetOnTableListener before the tap for
 * the sizes to reach it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace TheChronicle.MRichEditor.Fragments
{
    /// <summary>
    /// 插入表格弹窗: asks for the rows and columns of a new table; OK hands them to the listener
    /// when both are positive numbers, and either button closes the panel.
    /// </summary>
    public class EditTableFragment : AndroidX.Fragment.App.Fragment
    {
        public interface IOnTableListener
        {
            void OnTableOK(int rows, int cols);
        }

        /// <summary>
        /// Stays null until SetOnTableListener is called; OK then only closes the panel.
        /// </summary>
        private IOnTableListener mOnTableListener;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_edit_table, container, false);
            EditText etRows = view.FindViewById<EditText>(Resource.Id.et_rows);
            EditText etCols = view.FindViewById<EditText>(Resource.Id.et_cols);
            view.FindViewById<Button>(Resource.Id.btn_ok).Click += (s, e) =>
            {
                // Each TryParse runs only if the one before it passed: rows "3" with cols "abc"
                // fails at the second parse, so no call is made.
                if (int.TryParse(etRows.Text, out int rows) && int.TryParse(etCols.Text, out int cols) && rows > 0 && cols > 0)
                {
                    mOnTableListener?.OnTableOK(rows, cols);
                }
                Close();
            };
            view.FindViewById<Button>(Resource.Id.btn_cancel).Click += (s, e) => Close();
            return view;
        }

        public void SetOnTableListener(IOnTableListener listener)
        {
            mOnTableListener = listener;
        }

        private void Close()
        {
            // Commit schedules the removal rather than doing it at once.
            Activity.SupportFragmentManager.BeginTransaction().Remove(this).Commit();
        }
    }
}
