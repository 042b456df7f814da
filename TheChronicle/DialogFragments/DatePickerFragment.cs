/*
 * Shows a date picker that opens on a given date and passes the date the user confirms to a
 * callback supplied by the caller. NewInstance keeps the callback on the instance and the opening
 * date in a static field. OnCreateDialog builds the platform dialog from that date, with this
 * fragment as its listener. OnDateSet turns the picker's values back into a DateTime for the
 * callback.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;
using TheChronicle.Fragments;

namespace TheChronicle.DialogFragments
{
    public class DatePickerFragment : AppCompatDialogFragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Evaluates to "DatePickerFragment" followed by the upper-cased class name,
        /// "DATEPICKERFRAGMENT".
        /// </summary>
        public static readonly string TAG = "DatePickerFragment" + typeof(DatePickerFragment).Name.ToUpper();

        // То, что будет вызывать наш обработчик.
        Action<DateTime> _dateSelectedHandler = delegate { };
        /// <summary>
        /// Static, so every instance shares it; the latest NewInstance call sets the date the next
        /// dialog opens on.
        /// </summary>
        static DateTime currentDate;
        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected, DateTime currently)
        {
            // Retained, so a rotation keeps the handler, which a fragment rebuilt by the system
            // would lose.
            var frag = new DatePickerFragment { RetainInstance = true };
            frag._dateSelectedHandler = onDateSelected;
            currentDate = currently;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // DatePickerDialog counts months from 0 while DateTime counts from 1, so March (3) is
            // passed as 2.
            DatePickerDialog dialog = new DatePickerDialog(Activity, this, currentDate.Year, currentDate.Month - 1, currentDate.Day);
            // The neutral button, labelled with the Today string, sends its click to
            // MainFragment's static handler rather than to the date callback.
            dialog.SetButton((int)DialogButtonType.Neutral, GetString(Resource.String.Today),
                (sender, e) => MainFragment.btnSetCurrentDate_Click(sender, e));
            
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            //month is base zero!!!

            // Обратная связь от диалога DatePicker активити.
            DateTime selectedDate = new DateTime(year, (monthOfYear + 1), dayOfMonth);
            _dateSelectedHandler(selectedDate);
        }
    }
}
