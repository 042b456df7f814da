/*
 * Offers a small menu for one Chinese-calendar year and opens the screen the user picks.
 * NewInstance puts the year in the fragment arguments, and OnCreateDialog reads it back, builds an
 * AlertDialog from a custom layout and wires each button. The lunisolar handler passes the year to
 * its activity as the "SelectedYear" extra. Each handler dismisses the dialog after acting, and
 * OnActivityCreated lets a touch outside close it.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System;
using TheChronicle.Activities;

namespace TheChronicle.DialogFragments
{
    public class DialogChineseCalendarMenuOfYear : AppCompatDialogFragment
    {
        public static readonly string TAG = typeof(DialogChineseCalendarMenuOfYear).Name.ToUpper();
        /// <summary>
        /// Filled from the arguments in OnCreateDialog, so it holds the year only once the dialog
        /// has been created.
        /// </summary>
        private int selectedYear;
        

        public static DialogChineseCalendarMenuOfYear NewInstance(int selectedYear)
        {
            var fragment = new DialogChineseCalendarMenuOfYear();
            var args = new Bundle();
            // Kept in the arguments bundle so the year survives the fragment being recreated by
            // the system.
            args.PutInt("SelectedYear", selectedYear);
            fragment.Arguments = args;
            return fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            selectedYear = Arguments.GetInt("SelectedYear");
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.dlg_chinese_calendar_menu_of_year, null);
            builder.SetView(view);

            Button btnSolarMoths = (Button)view.FindViewById(Resource.Id.btnSolarMoths);
            Button btnLunarMonth = (Button)view.FindViewById(Resource.Id.btnLunisolarMonth);
            Button btnYearInfo = (Button)view.FindViewById(Resource.Id.btnYearInfo);
            // Looks up the same id as btnSolarMoths, so both variables refer to one button.
            Button btnLunarMonthDetails = view.FindViewById<Button>(Resource.Id.btnSolarMoths);

            //установка картинок по краям кнопки
            var drawableSolarMoths = AndroidX.Core.Content.Resources.ResourcesCompat.GetDrawable(Resources, Resource.Drawable.aut_calendar, null);
            drawableSolarMoths.SetBounds(0, 0, 0, 0);
            var drawabreCalendarArrow = AndroidX.Core.Content.Resources.ResourcesCompat.GetDrawable(Resources, Resource.Drawable.calendar_arrow, null);
            drawabreCalendarArrow.SetBounds(0, 0, 0, 0);
            // The WithIntrinsicBounds variant sizes each drawable to its own intrinsic size. It
            // puts the calendar icon at the start of the button and the arrow at the end.
            btnLunarMonthDetails.SetCompoundDrawablesWithIntrinsicBounds(drawableSolarMoths, null, drawabreCalendarArrow, null);

            // This button does not open a year screen. It shows the full-version dialog through
            // the activity's fragment manager, then closes this menu.
            btnSolarMoths.Click += (s,ev)
                => {
                DialogGetFullVersion.NewInstance().Show(Activity.SupportFragmentManager, DialogGetFullVersion.TAG);
                    Dismiss();//закрываем диалог
            };

            btnLunarMonth.Click += LunarMonthClicked;

            btnYearInfo.Click += YearInfoClicked;

            var dlg = builder.Create();
            dlg.Show();
            return dlg;
        }

        private void SolarMothsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(ChineseCalendarSolarYearActivity));
            intent.PutExtra("SelectedYear", selectedYear);
            StartActivity(intent);
            Dismiss();//закрываем диалог
        }

        private void LunarMonthClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(ChineseCalendarLunisolarYearActivity));
            // The key matches the one used for the arguments, so the activity receives the year
            // under "SelectedYear".
            intent.PutExtra("SelectedYear", selectedYear);
            StartActivity(intent);
            Dismiss();//закрываем диалог
        }

        private void YearInfoClicked(object sender, EventArgs e)
        {
            // No year extra is attached for this activity.
            Intent intent = new Intent(Activity, typeof(ChineseNewYearActivity));            
            StartActivity(intent);
            Dismiss();//закрываем диалог
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }
        
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // A touch outside the dialog cancels it, which also dismisses it.
            Dialog.SetCanceledOnTouchOutside(true);
        }
    }
}
