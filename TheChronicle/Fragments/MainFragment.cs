/*
 * Shows moon and sun data for a chosen moment and the current global location, in views kept in
 * static fields so that static callers can reach them. OnCreateView inflates a header into the
 * activity's toolbar and a widget layout, caches every view and builds a one-second timer.
 * OnResume starts the timer when live mode is on and redraws. Each tick resets the shown moment to
 * now, while date and time pickers and day steps go through UpdateUIDataAndSetCurrentDTime, which
 * either freezes a moment or returns to live mode. OnCreateView must run before any static method,
 * since they all dereference activity, aTimer or the cached views.
 */
using System;
using System.Threading.Tasks;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Android.Util;

using TheChronicle.Activities;
using TheChronicle.Adapters;
using TheChronicle.DialogFragments;
using TheChronicle.Helpers;
using Android.Locations;
using Android;

namespace TheChronicle.Fragments
{
    /// <summary>
    /// Acts as the click listener for the toolbar location button, the two day-step buttons and the
    /// twilight and moon-info widgets.
    /// </summary>
    public class MainFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener
    {
        /// <summary>
        /// Bundle key under which isUpdateDataThroughInterval survives instance-state saving.
        /// </summary>
        private static String KEY_REQUESTING_TO_UPDATE_DATA = "requesting-data-updates";

        AndroidX.AppCompat.Widget.Toolbar mToolbar;

        /// <summary>
        /// Set in each OnCreateView and used by the static methods for RunOnUiThread, resources and
        /// the support fragment manager.
        /// </summary>
        private static AppCompatActivity activity;
        public GestureDetector? mGestureDetector;

        private static LinearLayout? llMoonContainer;

        private static LinearLayout? sab_linearLayout;
        private static LinearLayout? sab_currenLocation_btn;
        private static TextView? sab_txtRegion;
        private static TextView? sab_txtLatLong;

        /// <summary>
        /// The moment on display; DateTime.MinValue means it was never set in this process.
        /// </summary>
        private static DateTime localDateTime;
        private static TextView? txtDatePicker;
        private static TextView? txtTimePicker;
        private static Button? btnAddDay;
        private static Button? btnSubtractDay;

        private static LinearLayout? moonImage;
        private static TextView? dayNumber;
        private static TextView? dayStartEnd;
        private static TextView? moonAge;
        private static TextView? illumination;

        private static TextView? moonPhase;
        private static TextView? moonPhaseDTime;

        private static TextView? txtSunRise;
        private static TextView? txtSunSet;
        private static ImageView? imgSunZSign;
        private static TextView? txtSunZSignName;

        private static TextView? txtMoonRise;
        private static TextView? txtMoonSet;
        private static ImageView? imgMoonZSign;
        private static TextView? txtMoonZSignName;

        /// <summary>
        /// True in live mode, where the timer should tick and the display follows the clock; false
        /// while a picked or stepped moment is frozen on screen.
        /// </summary>
        private static Boolean isUpdateDataThroughInterval = true;
        /// <summary>
        /// Raised by btnSetCurrentDate_Click so that a date or time picker result arriving
        /// afterwards is ignored; cleared whenever a picker is opened.
        /// </summary>
        private static Boolean setCurrentDate = false;

        private static LinearLayout? wdgTwilightInfo;
        private static LinearLayout? wdgAboutMoonInfo;

        public static DateTime GetCurrentTime => localDateTime;

        /// <summary>
        /// Static, so each OnCreateView replaces the previous instance with a new one.
        /// </summary>
        private static System.Timers.Timer aTimer;


        public MainFragment()
        {
            // Retain this fragment across configuration changes.
            RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            activity = (AppCompatActivity)Activity;

            var layout = Resource.Layout.toolbar;
            // The toolbar layout is inflated with this toolbar as parent only for layout
            // parameters, because attachToRoot is false.
            var parent = (ViewGroup)Activity.FindViewById(Resource.Id.main_toolbar);

            var view = Activity.LayoutInflater.Inflate(layout, parent, false);
            // The new view is not yet a child, so IndexOfChild returns -1, and AddView with -1
            // places it after the existing children.
            var index = parent.IndexOfChild(view);
            parent.AddView(view, index); // attaches loaded content to the toolbar at the prior index

            // The sab_ views below are looked up through the activity because they live in the
            // toolbar content just added, not in this fragment's layout.
            mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.main_toolbar);
            mToolbar.SetBackgroundColor(Color.Transparent);
            sab_linearLayout = Activity.FindViewById<LinearLayout>(Resource.Id.sab_linearLayout);
            sab_linearLayout.Visibility = ViewStates.Visible;
            sab_currenLocation_btn = Activity.FindViewById<LinearLayout>(Resource.Id.sab_currenLocation_btn);
            // Stays invisible until UpdateUIData has filled the views once, which then shows it.
            sab_currenLocation_btn.Visibility = ViewStates.Invisible;
            sab_currenLocation_btn.SetOnClickListener(this);

            sab_txtRegion = Activity.FindViewById<TextView>(Resource.Id.sab_txtRegion);
            sab_txtLatLong = Activity.FindViewById<TextView>(Resource.Id.sab_txtLatLong);

            // Inflated without attaching; the container adds it as this fragment's view once it is
            // returned.
            View view2 = inflater.Inflate(Resource.Layout.wdg_header, container, false);
            txtDatePicker = view2.FindViewById<TextView>(Resource.Id.txtDatePicker);
            txtDatePicker.Click += DateSelect_OnClick;
            txtTimePicker = view2.FindViewById<TextView>(Resource.Id.txtTimePicker);
            txtTimePicker.Click += TimeSelect_OnClick;
            btnAddDay = view2.FindViewById<Button>(Resource.Id.btnAddDay);
            btnAddDay.SetOnClickListener(this);
            btnSubtractDay = view2.FindViewById<Button>(Resource.Id.btnSubtractDay);
            btnSubtractDay.SetOnClickListener(this);

            // A fresh start takes the current time. On restore, the static localDateTime keeps
            // the moment that was shown before, unless it was lost with the process and is unset.
            if (savedInstanceState == null || localDateTime == DateTime.MinValue)
            {
                localDateTime = DateTime.Now;
            }

            // wdg Moon            
            moonImage = view2.FindViewById<LinearLayout>(Resource.Id.moonImage);
            dayNumber = view2.FindViewById<TextView>(Resource.Id.txtDayNumber);
            dayStartEnd = view2.FindViewById<TextView>(Resource.Id.txtLunarPeriodDuration);
            moonAge = view2.FindViewById<TextView>(Resource.Id.txtMoonAge);
            illumination = view2.FindViewById<TextView>(Resource.Id.txtIlluminatedFractionK);

            moonPhase = view2.FindViewById<TextView>(Resource.Id.txtMoonPhase);
            moonPhaseDTime = view2.FindViewById<TextView>(Resource.Id.txtMoonPhaseDTime);

            txtSunRise = view2.FindViewById<TextView>(Resource.Id.txtSunRise);
            txtSunSet = view2.FindViewById<TextView>(Resource.Id.txtSunSet);
            imgSunZSign = view2.FindViewById<ImageView>(Resource.Id.imgSunZSign);
            txtSunZSignName = view2.FindViewById<TextView>(Resource.Id.txtSunZSignName);
            wdgTwilightInfo = view2.FindViewById<LinearLayout>(Resource.Id.wdgTwilightInfo);
            wdgTwilightInfo.SetOnClickListener(this);            

            wdgAboutMoonInfo = view2.FindViewById<LinearLayout>(Resource.Id.wdgAboutMoonInfo);
            wdgAboutMoonInfo.SetOnClickListener(this);

            txtMoonRise = view2.FindViewById<TextView>(Resource.Id.txtMoonRise);
            txtMoonSet = view2.FindViewById<TextView>(Resource.Id.txtMoonSet);
            imgMoonZSign = view2.FindViewById<ImageView>(Resource.Id.imgMoonZSign);
            txtMoonZSignName = view2.FindViewById<TextView>(Resource.Id.txtMoonZSignName);            

            // MyGestureListener receives this fragment; moonWdg_Touch feeds it touches from the
            // moon container.
            mGestureDetector = new GestureDetector(Activity, new Helpers.MyGestureListener(this));
            llMoonContainer = view2.FindViewById<LinearLayout>(Resource.Id.llMoonContainer);
            llMoonContainer.Touch += moonWdg_Touch;

            // Restores whether the display was live or frozen, so OnResume knows whether to start
            // the timer.
            if (savedInstanceState != null)
            {
                if (savedInstanceState.KeySet().Contains(KEY_REQUESTING_TO_UPDATE_DATA))
                {
                    isUpdateDataThroughInterval = savedInstanceState.GetBoolean(KEY_REQUESTING_TO_UPDATE_DATA);
                }
            }

            // SetTimer enables the timer, so it is stopped at once; OnResume alone decides whether
            // ticking begins.
            SetTimer(1000);
            aTimer.Stop();

            return view2;
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.sab_currenLocation_btn:
                    {
                        DialogChooseLocation dialog = new DialogChooseLocation();
                        AndroidX.Fragment.App.FragmentTransaction ft = ChildFragmentManager.BeginTransaction();
                        // Puts the dialog's transaction on the child back stack, so a back press
                        // removes the dialog through that entry.
                        ft.AddToBackStack(null);
                        dialog.Show(ft, "DialogChooseLocation");
                        break;
                    }
                case Resource.Id.btnAddDay:
                    {
                        AddDay_OnSwipeRight();
                        break;
                    }
                case Resource.Id.btnSubtractDay:
                    {
                        SubtractDay_OnSwipeLeft();
                        break;
                    }
                case Resource.Id.wdgTwilightInfo:
                    {
                        ((MainActivity)Activity).SwitchingFragments(FragmentCreator.FragmentEnumType.EquinoxesAndSolstices);
                        break;
                    }
                case Resource.Id.wdgAboutMoonInfo:
                    {
                        ShowDialogAboutMoonInfo_OnClick();
                        break;
                    }
            }
        }

        /// <summary>
        /// Decides between frozen and live mode. isOtherDay compares the requested date with
        /// today's date, and isSameHourAndMinute compares the requested time with the time on
        /// display. A different day, or today with a different hour or minute, freezes the display.
        /// Today with the same hour and minute returns to live mode at the current time. Example:
        /// frozen at 14:30 yesterday, AddDay gives 14:30 today, so isOtherDay is false and the hour
        /// and minute match; the timer starts and the display jumps to now.
        /// </summary>
        public static void UpdateUIDataAndSetCurrentDTime(DateTime setlocaleDate)
        {
            DateTime cTime = DateTime.Now;

            Boolean isOtherDay = (setlocaleDate.Year != cTime.Year) || (setlocaleDate.Month != cTime.Month) || (setlocaleDate.Day != cTime.Day);
            Boolean isSameHourAndMinute = (setlocaleDate.Hour == localDateTime.Hour) && (setlocaleDate.Minute == localDateTime.Minute);

            if (isOtherDay || (!isOtherDay && !isSameHourAndMinute))
            {
                if (aTimer.Enabled) aTimer.Stop();
                isUpdateDataThroughInterval = false;
                // Another day at the same hour and minute keeps the displayed time of day, seconds
                // included. A day step always lands here, because AddDays leaves the time
                // unchanged.
                if (isOtherDay && isSameHourAndMinute)
                {
                    localDateTime = new DateTime(setlocaleDate.Year, setlocaleDate.Month, setlocaleDate.Day,
                        localDateTime.Hour, localDateTime.Minute, localDateTime.Second);
                }
                else
                {
                    localDateTime = new DateTime(setlocaleDate.Year, setlocaleDate.Month, setlocaleDate.Day,
                        setlocaleDate.Hour, setlocaleDate.Minute, setlocaleDate.Second);
                }

            }
            else
            {
                if (!aTimer.Enabled) aTimer.Start();
                isUpdateDataThroughInterval = true;
                localDateTime = cTime;
            }

            // Callers include Task.Run threads from the day steps, so the redraw is posted to the
            // UI thread. localDateTime is read when the posted action runs.
            activity.RunOnUiThread(() =>
            {
                UpdateUIData(localDateTime);
            });
        }

        /// <summary>
        /// Reads the location from GlobalLocation, computes the moon and sun digests for mDTime,
        /// and writes them into every cached view. The single return gives true.
        /// </summary>
        public static Boolean UpdateUIData(DateTime mDTime)
        {
            String locality = global::AstroModuleLibrary.Astrology.GlobalLocation.LocalityName;
            double cLatitude = global::AstroModuleLibrary.Astrology.GlobalLocation.Latitude;
            double cLongitude = global::AstroModuleLibrary.Astrology.GlobalLocation.Longitude;
            double cTimeZone = global::AstroModuleLibrary.Astrology.GlobalLocation.TimeZoneOffset;

            // Zero latitude counts as N and zero longitude counts as E; the sign only picks the
            // letter. GlobalLocation keeps the longitude west-positive, so east is the negative side.
            String geoLocation = TheChronicle.Helpers.ExtMethods.LocationToString(cLatitude) + (cLatitude >= 0.0 ? "N" : "S") + ", " +
                TheChronicle.Helpers.ExtMethods.LocationToString(cLongitude) + (cLongitude <= 0.0 ? "E" : "W") + " GMT " +
                cTimeZone.UTC_To_String();

            // GetDimension yields pixels; dividing by display density and truncating gives the
            // size passed as sp. For example, 42 px at density 3 gives 14.
            int sp = (int)(activity.Resources.GetDimension(Resource.Dimension.sab_region_textSize) /
                activity.Resources.DisplayMetrics.Density);

            if (!String.IsNullOrEmpty(locality))
            {
                sab_txtRegion.SetTextSize(ComplexUnitType.Sp, sp);
                sab_txtRegion.Text = locality;
            }
            else
            {
                // A zero size hides the region line while keeping the view in the layout; the
                // previous text stays set.
                sab_txtRegion.TextSize = 0;
            }
            
            sab_txtLatLong.SetTextSize(ComplexUnitType.Sp, sp);
            sab_txtLatLong.Text = geoLocation;

            txtDatePicker.Text = MyDateTime.GetStringDate(mDTime);
            txtTimePicker.Text = MyDateTime.GetStringTime(mDTime, true);
            
            // The moon digest uses the time zone, longitude and latitude, while the solar digest
            // call is given only the activity and the moment.
            Models.MoonDigest mMoonDigest = MoonDigestAdapter.GetCurrentMoonDayInfo(activity, mDTime, cTimeZone, cLongitude, cLatitude);
            moonImage.SetBackgroundResource(mMoonDigest.MoonImage);
            dayNumber.Text = mMoonDigest.DayNumber;
            dayStartEnd.Text = mMoonDigest.DayStartEnd;
            moonAge.Text = mMoonDigest.MoonAge;
            moonPhase.Text = mMoonDigest.MoonPhase;
            moonPhaseDTime.Text = mMoonDigest.MoonPhaseDTime;
            illumination.Text = mMoonDigest.IlluminatedFractionK;
            txtMoonRise.Text = mMoonDigest.TimeRise;
            txtMoonSet.Text = mMoonDigest.TimeSet;
            imgMoonZSign.SetBackgroundResource(mMoonDigest.TropicalZodiaImage);
            txtMoonZSignName.Text = mMoonDigest.TropicalZodiacName;

            Models.SunDigest mSunDigest = MoonDigestAdapter.GetCurrentSolarDayInfo(activity, mDTime);
            txtSunRise.Text = mSunDigest.TimeRise;
            txtSunSet.Text = mSunDigest.TimeSet;
            imgSunZSign.SetBackgroundResource(mSunDigest.TropicalZodiaImage);
            txtSunZSignName.Text = mSunDigest.TropicalZodiacName;           

            // Reveals the location button hidden in OnCreateView, now that location text is
            // present.
            sab_currenLocation_btn.Visibility = ViewStates.Visible;

            return true;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Only the ticking stops; isUpdateDataThroughInterval stays as it was, so OnResume
            // restarts the timer in live mode.
            if (aTimer.Enabled) aTimer.Stop();
        }

        public override void OnResume()
        {
            base.OnResume();
            // In live mode the redraw below shows the last stored moment, and the first tick a
            // second later moves it to now.
            if (isUpdateDataThroughInterval)
            {
                aTimer.Start();
            }
            activity.RunOnUiThread(() =>
            { 
                UpdateUIData(localDateTime);
            });
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean(KEY_REQUESTING_TO_UPDATE_DATA, isUpdateDataThroughInterval);
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Releases the timer built in OnCreateView; the next OnCreateView makes a new one
            // through SetTimer.
            aTimer.Dispose();
            base.OnDestroy();
        }

        private static void SetTimer(int interval)
        {
            // Create a timer with the given interval.
            aTimer = new System.Timers.Timer(interval);
            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += OnTimedEvent;
            // With AutoReset the timer raises Elapsed every interval until stopped; setting
            // Enabled starts it immediately.
            aTimer.AutoReset = true;
            aTimer.Enabled = true;
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, so the update is posted to the UI thread,
        /// where the views may be touched and the timer is stopped.
        /// </summary>
        private static void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            Task.Run(() =>
            {
                activity.RunOnUiThread(()  =>
                { 
                    // A tick still on its way when the timer was stopped is dropped here, on the UI
                    // thread where it is stopped.
                    if (!((System.Timers.Timer)source).Enabled) return;
                    // Live mode always shows the present moment, taken fresh on each tick.
                    localDateTime = DateTime.Now;
                    UpdateUIData(localDateTime);
                });
            });
        }

        /// <summary>
        /// Raises setCurrentDate first, so that a picker whose result is still pending cannot
        /// overwrite the return to live mode.
        /// </summary>
        public static void btnSetCurrentDate_Click(object sender, EventArgs e)
        {
            setCurrentDate = true;
            SetCurrentDate();
        }

        /// <summary>
        /// The picker opens on the shown moment, and the chosen value goes through
        /// UpdateUIDataAndSetCurrentDTime, whose hour and minute comparison picks frozen or live
        /// mode.
        /// </summary>
        private void DateSelect_OnClick(object sender, EventArgs eventArgs)
        {
            setCurrentDate = false;
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime date)
            {
                if (setCurrentDate) 
                    return;

                UpdateUIDataAndSetCurrentDTime(date);
            }, localDateTime);

            frag.Show(activity.SupportFragmentManager, DatePickerFragment.TAG);
        }

        private void TimeSelect_OnClick(object sender, EventArgs eventArgs)
        {
            setCurrentDate = false;
            TimePickerFragment frag = TimePickerFragment.NewInstance(delegate (TimeSpan time)
            {
                if (setCurrentDate)
                    return;

                // Combines the shown date, the picked hour and minute, and the shown seconds.
                // Picking the time already on screen for today therefore resumes live mode.
                UpdateUIDataAndSetCurrentDTime(new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day,
                       time.Hours, time.Minutes, localDateTime.Second));
            }, localDateTime);
            frag.Show(activity.SupportFragmentManager, TimePickerFragment.TAG);
        }

        private void moonWdg_Touch(object sender, View.TouchEventArgs e)
        {
            // Passes every touch on the moon container to the gesture detector built in
            // OnCreateView.
            mGestureDetector.OnTouchEvent(e.Event);
        }

        public static void SetCurrentDate()
        {
            // A running timer means live mode is already on, so nothing is done.
            if (aTimer.Enabled) return;

            aTimer.Start();
            isUpdateDataThroughInterval = true;

            // The moment is taken on a worker task, and the redraw is posted back to the UI
            // thread.
            Task.Run(() =>
            {                
                localDateTime = DateTime.Now;
                activity.RunOnUiThread(() =>
                {
                    UpdateUIData(localDateTime);
                });
            });
        }

        /// <summary>
        /// Shared by the add-day button and the swipe listener. It steps the shown moment forward
        /// one day, then lets UpdateUIDataAndSetCurrentDTime choose frozen or live mode.
        /// </summary>
        public static void AddDay_OnSwipeRight()
        {
            Task.Run(() =>
            {
                UpdateUIDataAndSetCurrentDTime(localDateTime.AddDays(1));
            });
        }

        /// <summary>
        /// Steps back one day in the same way as AddDay_OnSwipeRight. For example, frozen tomorrow
        /// at the current hour and minute, stepping back lands on today and resumes live mode.
        /// </summary>
        public static void SubtractDay_OnSwipeLeft()
        {
            Task.Run(() =>
            {
                UpdateUIDataAndSetCurrentDTime(localDateTime.AddDays(-1));
            });
        }

        public static void ShowDialogLunarDayInfo_OnClick()
        {
            // The dialog is built for the moment currently on display, frozen or live.
            DialogLunarDayInfo newDialogFragment = DialogLunarDayInfo.NewInstance(localDateTime);
            newDialogFragment.Show(activity.SupportFragmentManager, DialogLunarDayInfo.TAG);
        }

        public static void StartLunarDayInfoActivity_OnClick()
        {
        }

        private static void ShowDialogAboutMoonInfo_OnClick()
        {
            // Shown through the activity's support fragment manager rather than this fragment's
            // child manager.
            DialogAboutMoonInfo newDialogFragment = DialogAboutMoonInfo.NewInstance();
            newDialogFragment.Show(activity.SupportFragmentManager, DialogAboutMoonInfo.TAG);
        }
    }
}
