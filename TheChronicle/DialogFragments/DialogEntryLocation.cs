/*
 * Collects a latitude and longitude typed into an alert dialog and reports them through the
 * DialogClosed event when the fragment is dismissed. The OK handler checks the text and dismisses
 * only when both fields are filled and in range. Cancel dismisses with the flag cleared. OnDismiss
 * raises the event every time, carrying the flag and the last parsed numbers, so subscribers must
 * check IsExistValues before using the coordinates.
 */
using System;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;

using AndroidX.AppCompat.App;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

using TheChronicle.Helpers;

using static TheChronicle.Resource.Layout;

namespace TheChronicle.DialogFragments
{
    public class DialogEntryLocationEventArgs : EventArgs
    {
        /// <summary>
        /// True only when OK passed every check; otherwise the coordinates carry no meaning.
        /// </summary>
        public bool IsExistValues { get; set; }

        public double ReturnValueOfLatitude{ get; private set; }
        public double ReturnValueOfLongitude { get; private set; }

        // Переопределение конструктора класса
        public DialogEntryLocationEventArgs(bool isExistValues, double latitude, double longitude) : base()
        {
            this.IsExistValues = isExistValues;
            this.ReturnValueOfLatitude = latitude;
            this.ReturnValueOfLongitude = longitude;
        }
    }

    public class DialogEntryLocation : DialogFragment
    {
        bool isExistValues = false;

        TextView mShowError;
        EditText mGetLatitude;
        EditText mGetLongitude;

        /// <summary>
        /// These keep the last parsed numbers, even from a rejected attempt, and are passed on in
        /// the event whatever the flag says.
        /// </summary>
        double latitude, longitude;

        // Событие видимости формы для MainActivity, позволяя при закрытии формы обновлять информацию для ноаой позиции
        public event EventHandler<DialogEntryLocationEventArgs> DialogClosed = delegate { };

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(this.Activity, Android.App.AlertDialog.ThemeHoloLight);

            View dialogLayout = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.dialog_location, null);

            // Определяем компоненты диалогового окна
            mShowError = (TextView)dialogLayout.FindViewById(Resource.Id.txtShowError);
            mGetLatitude = (EditText)dialogLayout.FindViewById(Resource.Id.latitude);
            mGetLongitude = (EditText)dialogLayout.FindViewById(Resource.Id.longitude);

            builder.SetTitle(Resource.String.LocationEntry);
            builder.SetView(dialogLayout);
            builder.SetPositiveButton(Android.Resource.String.Ok, (EventHandler<DialogClickEventArgs>)null); //null в качестве обработчика - потому что позже сделаем тоже самое ручным способом
            builder.SetNegativeButton(Android.Resource.String.Cancel, CancelClicked);

            AlertDialog dialog = builder.Create();
            // GetButton only returns the button once Show has built the dialog's views, so the
            // handler is attached after this call.
            dialog.Show();

            // переопределяем событие OkClicked, тем самым запрещаем закрытие формы пока не исправим некорректный ввод данных
            dialog.GetButton((int)DialogButtonType.Positive).Click += OkClicked; 

            return dialog;
        }
        
        private void OkClicked(object sender, EventArgs e)
        {
            string _latitude = mGetLatitude.Text;
            string _longitude = mGetLongitude.Text;
            // Only empty or null text is caught here; any other text goes on to
            // ConvertStringToDouble.
            if (string.IsNullOrEmpty(_latitude) || string.IsNullOrEmpty(_longitude))
            {
                mShowError.Visibility = Android.Views.ViewStates.Visible;
                return;
            }

            latitude = _latitude.ConvertStringToDouble();
            longitude = _longitude.ConvertStringToDouble();

            // For example, entering -95 gives an absolute value of 95, which is over 90. The field
            // is rewritten to "90" and the dialog stays open. Exactly 90 or -90 passes.
            if (Math.Abs(latitude) > 90)
            {
                mGetLatitude.Text = "90";
                mShowError.Visibility = Android.Views.ViewStates.Visible;
                return;
            }

            // The same rule applies with a limit of 180, and the boundary values pass.
            if (Math.Abs(longitude) > 180)
            {
                mGetLongitude.Text = "180";
                mShowError.Visibility = Android.Views.ViewStates.Visible;
                return;
            }

            // The flag must be set before Dismiss, because Dismiss leads to OnDismiss, which reads
            // it.
            isExistValues = true;
            Dismiss();
        }

        void CancelClicked(object sender, DialogClickEventArgs e)
        {
            // Cancel reports no values, even if an earlier rejected OK left parsed numbers in the
            // fields.
            isExistValues = false;
            Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // DialogClosed starts with an empty delegate, so raising it with no subscribers does
            // nothing.
            DialogClosed(this, new DialogEntryLocationEventArgs(isExistValues, latitude, longitude));
        }
    }
}
