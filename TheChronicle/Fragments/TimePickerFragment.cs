/*
 * Shows a time picker starting at the time given to NewInstance and passes the chosen hour and
 * minute, as a TimeSpan with zero seconds, to the handler set there. A third button hands off to
 * MainFragment.btnSetCurrentDate_Click instead.
 */
using System;

using Android.App;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Widget;
using Android.Text.Format;

using TheChronicle;
using TheChronicle.Helpers;

namespace TheChronicle.Fragments
{
    public class TimePickerFragment : AndroidX.Fragment.App.DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static readonly string TAG = "TimePickerFragment" + typeof(TimePickerFragment).Name.ToUpper();
        public static TimePickerFragment NewInstance(Action<TimeSpan> onTimeSelected, DateTime currently)
        {
            // Retained, so a rotation keeps the handler, which a fragment rebuilt by the system
            // would lose.
            TimePickerFragment frag = new TimePickerFragment { RetainInstance = true };
            frag._timeSelectedHandler = onTimeSelected;
            currentTime = currently;
            return frag;
        }

        /// <summary>
        /// The empty delegate makes OnTimeSet a no-op until NewInstance sets a handler.
        /// </summary>
        private Action<TimeSpan> _timeSelectedHandler = delegate { };
        /// <summary>
        /// Static, so the last NewInstance call sets the start time for every instance.
        /// </summary>
        private static DateTime currentTime;
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Is24HourFormat follows the device's 12/24-hour setting.
            TimePickerDialog dialog =
                new TimePickerDialog(Activity, this, currentTime.Hour, currentTime.Minute, DateFormat.Is24HourFormat(Activity));
            // The neutral button skips OnTimeSet, so the handler is not called for it.
            dialog.SetButton3(GetString(Resource.String.btnCurrent),
                (sender, e) =>
                {
                    MainFragment.btnSetCurrentDate_Click(sender, e);
                }
            );            



            return dialog;
        }

        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            var time = new TimeSpan(hourOfDay, minute, 0);
            _timeSelectedHandler(time);
        }
    }
}
