/*
 * Shows a modal alert dialog built from an inflated layout, with a text view filled from an HTML
 * string resource and an OK button that dismisses the fragment. OnCreateDialog builds and shows
 * the dialog. OnActivityCreated runs after that, so the Dialog it changes already exists.
 */
using System;
using Android;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;

using AndroidX.Fragment.App;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

using TheChronicle.Helpers;

namespace TheChronicle.DialogFragments
{
    public class DialogAboutMoonInfo : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        /// <summary>
        /// The tag joins a fixed prefix with the upper-cased class name, so it ends in
        /// "DIALOGABOUTMOONINFO".
        /// </summary>
        public static readonly string TAG = "About_Moon_Info" + typeof(DialogAboutMoonInfo).Name.ToUpper();

        public static DialogAboutMoonInfo NewInstance()
        {
            DialogAboutMoonInfo frag = new DialogAboutMoonInfo();

            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new AlertDialog.Builder(this.Activity);
            View dialogLayout = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.DialogAboutMoonInfo, null);

            dialog.SetView(dialogLayout);

            TextView txt_Moon_Info = dialogLayout.FindViewById<TextView>(Resource.Id.txt_Moon_Info);

            Button buttonOk = dialogLayout.FindViewById<Button>(Resource.Id.buttonOk);
            buttonOk.Click += OkClicked;
            AlertDialog _dialog = dialog.Create();
            _dialog.Show();

            // The string resource holds HTML markup, and the FromHtml extension turns it into
            // formatted text for the view.
            txt_Moon_Info.TextFormatted = GetString(Resource.String.Moon_Info).FromHtml();

            return _dialog;
        }

        void OkClicked(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            
            // This keeps taps outside the window from closing the dialog, so the OK button is the
            // intended way out.
            this.Dialog.SetCanceledOnTouchOutside(false);
        }
    }
}
