/*
 * Shows sunrise, sunset, twilight, golden-hour and blue-hour times for one date, either live for
 * today or for a date the user picks. It adds a date toolbar to the host activity and hides the
 * activity's background image, and OnDestroy undoes both. The views, the date and the mode flag
 * are static, so timer ticks, background tasks and static click handlers can reach them. Every
 * path goes through UpdateTableDataAndLocaleDate, which picks the mode, drives the one-minute
 * timer and fills the table on the UI thread. OnCreateView creates the timer stopped, OnResume
 * starts it only in live mode, OnPause stops it and OnDestroy disposes it.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.Fragment.App;
using TheChronicle.Adapters;
using TheChronicle.DialogFragments;
using TheChronicle.Helpers;
using TheChronicle.Models;
using Timer = System.Timers.Timer;

namespace TheChronicle.Fragments
{
  public class TwilightFragment : Fragment
  {
    /// <summary>
    /// Kept statically so the static update methods can reach the host for resources, strings and
    /// RunOnUiThread; it is replaced each time a view is created.
    /// </summary>
    static AppCompatActivity activity;
    AndroidX.AppCompat.Widget.Toolbar mToolbar;
    ImageView bg;
    /// <summary>
    /// Set by the current-date button and cleared when the date picker opens; while it is true, a
    /// date picked in an already open picker is ignored.
    /// </summary>
    static bool setCurrentDate = false;
    /// <summary>
    /// Live mode flag: true means the table follows today and the current time, refreshed by the
    /// timer; false means a fixed other date is shown and the timer is stopped.
    /// </summary>
    static bool isUpdateTwilightThroughInterval = true;
    /// <summary>
    /// The date shown in the table; when the user moves to another day, its time of day is carried
    /// over to the new date.
    /// </summary>
    static DateTime localDate;
    /// <summary>
    /// These three date controls belong to the toolbar layout added to the activity, not to this
    /// fragment's own layout.
    /// </summary>
    static TextView sab_twilight_txtDTime;
    static ImageView imgSubtractDay;
    static ImageView imgAddDay;

    /// <summary>
    /// One shared timer; SetTimer replaces it on every view creation, so the static handlers always
    /// act on the latest instance.
    /// </summary>
    static Timer twilightTimer;

    /// <summary>
    /// Holds the current-light row, which is meaningful only in live mode; its visibility tells
    /// FillTwilightData whether to refresh it.
    /// </summary>
    static LinearLayout currentLightContainer;
    static LinearLayout twilightIndicator;
    static TextView currentLightName;
    static TextView dayLength;
    static TextView nightLength;

    static ImageView question;

    static TextView astronomicalTRStarts;
    static TextView astronomicalTREnds;
    static TextView astronomicalTRDuration;

    static TextView nauticalTRStarts;
    static TextView nauticalTREnds;
    static TextView nauticalTRDuration;

    static TextView civilTRStarts;
    static TextView civilTREnds;
    static TextView civilTRDuration;
    
    static TextView blueHRStarts;
    static TextView blueHREnds;
    static TextView blueHRDuration;

    static TextView morningGHStarts;
    static TextView morningGHEnds;
    static TextView morningGHDuration;

    static TextView sunrise;

    static TextView morningStarts;
    static TextView morningEnds;
    static TextView morningDuration;

    static TextView solarNoon;

    static TextView afternoonStarts;
    static TextView afternoonEnds;
    static TextView afternoonDuration;

    static TextView afternoonGHStarts;
    static TextView afternoonGHEnds;
    static TextView afternoonGHDuration;

    static TextView sunset;

    static TextView blueHSStarts;
    static TextView blueHSEnds;
    static TextView blueHSDuration;

    static TextView civilTSStarts;
    static TextView civilTSEnds;
    static TextView civilTSDuration;

    static TextView nauticalTSStarts;
    static TextView nauticalTSEnds;
    static TextView nauticalTSDuration;

    static TextView astronomicalTSStarts;
    static TextView astronomicalTSEnds;
    static TextView astronomicalTSDuration;

    static TextView fullDarknessStarts;
    static TextView fullDarknessEnds;
    static TextView fullDarknessDuration;

    static TextView midnight;


    /// <summary>
    /// Bundle key under which the live mode flag survives recreation.
    /// </summary>
    static string KEY_REQUESTING_TO_UPDATE_DATA = "requesting-data-updates";

    /// <summary>
    /// Retaining the instance keeps this object across configuration changes, while the static
    /// fields hold state across instances.
    /// </summary>
    public TwilightFragment() => RetainInstance = true;

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // Inflated with no parent, so the layout root's own layout parameters are not resolved
      // against a container.
      View rootView = inflater.Inflate(Resource.Layout.fragment_layout_twilight, null);
      // Cached as AppCompatActivity for the static methods, which use it for resources and for
      // SupportFragmentManager.
      activity = (AppCompatActivity)Activity;

      //add toolbar with buttons
      var rootViewGr = (ViewGroup)Activity.FindViewById(Resource.Id.fl_title);
      int id = Resource.Layout.toolbar_with_time_btn;
      View view = Activity.LayoutInflater.Inflate(id, rootViewGr, false);
      // The new view has no parent yet, so IndexOfChild returns -1, and AddView with -1 appends it
      // as the last child.
      int index = rootViewGr.IndexOfChild(view);
      rootViewGr.AddView(view, index);

      // The same title container is looked up again, this time typed as a Toolbar, so its
      // background can be recoloured to match this screen.
      mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.fl_title);
      mToolbar.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(Context.Resources, Resource.Color.background_fragment, null)));

      // The activity's background image is hidden while this screen is shown; OnDestroy makes it
      // visible again.
      bg = Activity.FindViewById<ImageView>(Resource.Id.imageView);
      bg.Visibility = ViewStates.Invisible;

      RelativeLayout rl_home_container = Activity.FindViewById<RelativeLayout>(Resource.Id.rl_home_container);
      rl_home_container.SetBackgroundResource(Resource.Drawable.side_nav_bar);

      // On a fresh start the date comes from the main fragment. On recreation the static value
      // already held is kept, or today if it was lost with the process and is unset.
      if (savedInstanceState == null) localDate = MainFragment.GetCurrentTime;
      else if (localDate == DateTime.MinValue) localDate = DateTime.Now;

      // The date text and the day arrows are looked up on the activity because they came in with
      // the toolbar layout added above.
      sab_twilight_txtDTime = activity.FindViewById<TextView>(Resource.Id.sab_twilight__txtDTime);
      imgSubtractDay = activity.FindViewById<ImageView>(Resource.Id.imgSubtractDay);
      imgAddDay = activity.FindViewById<ImageView>(Resource.Id.imgAddDay);


      // Each table cell is cached in a static field so that FillTwilightData can write to it from
      // any caller.
      currentLightContainer = rootView.FindViewById<LinearLayout>(Resource.Id.current_light_container);
      twilightIndicator = rootView.FindViewById<LinearLayout>(Resource.Id.twilight_indicator);
      currentLightName = rootView.FindViewById<TextView>(Resource.Id.current_light_name);
      dayLength = rootView.FindViewById<TextView>(Resource.Id.day_length);
      nightLength = rootView.FindViewById<TextView>(Resource.Id.night_length);
      question = rootView.FindViewById<ImageView>(Resource.Id.question);

      astronomicalTRStarts = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_starts_morning);
      astronomicalTREnds = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_ends_morning);
      astronomicalTRDuration = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_duration_morning);
      
      nauticalTRStarts = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_starts_morning);
      nauticalTREnds = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_ends_morning);
      nauticalTRDuration = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_duration_morning);
      
      civilTRStarts = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_starts_morning);
      civilTREnds = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_ends_morning);
      civilTRDuration = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_duration_morning);

      
      blueHRStarts = rootView.FindViewById<TextView>(Resource.Id.blue_hour_starts_morning);
      blueHREnds = rootView.FindViewById<TextView>(Resource.Id.blue_hour_ends_morning);
      blueHRDuration = rootView.FindViewById<TextView>(Resource.Id.blue_hour_duration_morning);

      morningGHStarts = rootView.FindViewById<TextView>(Resource.Id.golden_hour_starts_morning);
      morningGHEnds = rootView.FindViewById<TextView>(Resource.Id.golden_hour_ends_morning);
      morningGHDuration = rootView.FindViewById<TextView>(Resource.Id.golden_hour_duration_morning);

      sunrise = rootView.FindViewById<TextView>(Resource.Id.sunrise);

      morningStarts = rootView.FindViewById<TextView>(Resource.Id.morning_starts);
      morningEnds = rootView.FindViewById<TextView>(Resource.Id.morning_ends);
      morningDuration = rootView.FindViewById<TextView>(Resource.Id.morning_duration);
      solarNoon = rootView.FindViewById<TextView>(Resource.Id.solar_noon);

      afternoonStarts = rootView.FindViewById<TextView>(Resource.Id.afternoon_starts);
      afternoonEnds = rootView.FindViewById<TextView>(Resource.Id.afternoon_ends);
      afternoonDuration = rootView.FindViewById<TextView>(Resource.Id.afternoon_duration);

      afternoonGHStarts = rootView.FindViewById<TextView>(Resource.Id.golden_hour_starts_afternoon);
      afternoonGHEnds = rootView.FindViewById<TextView>(Resource.Id.golden_hour_ends_afternoon);
      afternoonGHDuration = rootView.FindViewById<TextView>(Resource.Id.golden_hour_duration_afternoon);

      sunset = rootView.FindViewById<TextView>(Resource.Id.sunset);

      blueHSStarts = rootView.FindViewById<TextView>(Resource.Id.blue_hour_starts_afternoon);
      blueHSEnds = rootView.FindViewById<TextView>(Resource.Id.blue_hour_ends_afternoon);
      blueHSDuration = rootView.FindViewById<TextView>(Resource.Id.blue_hour_duration_afternoon);

      civilTSStarts = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_starts_afternoon);
      civilTSEnds = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_ends_afternoon);
      civilTSDuration = rootView.FindViewById<TextView>(Resource.Id.civil_twilight_duration_afternoon);
      
      nauticalTSStarts = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_starts_afternoon);
      nauticalTSEnds = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_ends_afternoon);
      nauticalTSDuration = rootView.FindViewById<TextView>(Resource.Id.nautical_twilight_duration_afternoon);

      astronomicalTSStarts = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_starts_afternoon);
      astronomicalTSEnds = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_ends_afternoon);
      astronomicalTSDuration = rootView.FindViewById<TextView>(Resource.Id.astronomical_twilight_duration_afternoon);

      fullDarknessStarts = rootView.FindViewById<TextView>(Resource.Id.full_darkness_starts);
      fullDarknessEnds = rootView.FindViewById<TextView>(Resource.Id.full_darkness_ends);
      fullDarknessDuration = rootView.FindViewById<TextView>(Resource.Id.full_darkness_duration);

      midnight = rootView.FindViewById<TextView>(Resource.Id.midnight);


      /* Click on date, choose date from calendar */
      sab_twilight_txtDTime.Click += DateSelect_OnClick;

      /* Add and subtract day from date */
      imgSubtractDay.Click += SubtractDay_OnClick;
      // The day arrows start background tasks, so the date arithmetic and mode decision run off
      // the UI thread and only the view writes are marshalled back.
      imgAddDay.Click += AddDay_OnClick;


      // The saved flag is read only when the key is present, so a bundle without it leaves the
      // current static value in place.
      if (savedInstanceState != null && savedInstanceState.KeySet().Contains(KEY_REQUESTING_TO_UPDATE_DATA))
        isUpdateTwilightThroughInterval = savedInstanceState.GetBoolean(KEY_REQUESTING_TO_UPDATE_DATA);


      //create timer and stop it. it is started in OnResume()
      SetTimer(60000);
      // SetTimer enables the timer as it builds it, so without this stop it would tick from view
      // creation even when the screen is not resumed or not in live mode. The 60000 ms interval
      // gives one refresh per minute.
      twilightTimer.Stop();

      return rootView;
    }


    /// <summary>
    /// Builds the digest for the given moment and copies its preformatted strings into the table;
    /// it touches views, so callers must be on the UI thread, as UpdateTableDataAndLocaleDate
    /// arranges.
    /// </summary>
    static void FillTwilightData(DateTime localTime)
    {
      var twilightDigest = TwilightAdapter.GetTwilightDigest(activity, localTime);

      sab_twilight_txtDTime.Text = MyDateTime.GetStringDate(localTime);

      // The colour indicator and the light name with the current time are updated only in live
      // mode; the caller sets this visibility just before, so a past or future date leaves the
      // hidden row untouched.
      if (currentLightContainer.Visibility == ViewStates.Visible)
      {
        twilightIndicator.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(activity, twilightDigest.ColorIndicator)));

        currentLightName.Text = activity.GetString(twilightDigest.CurrentLightName) + ", " + MyDateTime.GetStringTime(localTime, false);
      }
      // Day and night lengths and all of the period rows below are filled in both modes.
      dayLength.Text = twilightDigest.DaylightDuration;
      nightLength.Text = twilightDigest.NightDuration;

      astronomicalTRStarts.Text = twilightDigest.AstronomicalTRStarts;
      astronomicalTREnds.Text = twilightDigest.AstronomicalTREnds;
      astronomicalTRDuration.Text = twilightDigest.AstronomicalTRDuration;
      
      nauticalTRStarts.Text = twilightDigest.NauticalTRStarts;
      nauticalTREnds.Text = twilightDigest.NauticalTREnds;
      nauticalTRDuration.Text = twilightDigest.NauticalTRDuration;
      
      civilTRStarts.Text = twilightDigest.CivilTRStarts;
      civilTREnds.Text = twilightDigest.CivilTREnds;
      civilTRDuration.Text = twilightDigest.CivilTRDuration;

      blueHRStarts.Text = twilightDigest.BlueHRStarts;
      blueHREnds.Text = twilightDigest.BlueHREnds;
      blueHRDuration.Text = twilightDigest.BlueHRDuration;
      
      morningGHStarts.Text = twilightDigest.GoldenHRStarts;
      morningGHEnds.Text = twilightDigest.GoldenHREnds;
      morningGHDuration.Text= twilightDigest.GoldenHRDuration;

      sunrise.Text = twilightDigest.Sunrise;

      morningStarts.Text = twilightDigest.MorningStarts;
      morningEnds.Text = twilightDigest.MorningEnds;
      morningDuration.Text = twilightDigest.MorningDuration;

      solarNoon.Text = twilightDigest.SolarNoon;

      afternoonStarts.Text = twilightDigest.AfternoonStarts;
      afternoonEnds.Text = twilightDigest.AfternoonEnds;
      afternoonDuration.Text = twilightDigest.AfternoonDuration;

      afternoonGHStarts.Text = twilightDigest.GoldenHSStarts;
      afternoonGHEnds.Text = twilightDigest.GoldenHSEnds;
      afternoonGHDuration.Text = twilightDigest.GoldenHSDuration;

      sunset.Text = twilightDigest.Sunset;

      blueHSStarts.Text = twilightDigest.BlueHSStarts;
      blueHSEnds.Text = twilightDigest.BlueHSEnds;
      blueHSDuration.Text = twilightDigest.BlueHSDuration;

      civilTSStarts.Text = twilightDigest.CivilTSStarts;
      civilTSEnds.Text = twilightDigest.CivilTSEnds;
      civilTSDuration.Text = twilightDigest.CivilTSDuration;

      nauticalTSStarts.Text = twilightDigest.NauticalTSStarts;
      nauticalTSEnds.Text = twilightDigest.NauticalTSEnds;
      nauticalTSDuration.Text = twilightDigest.NauticalTSDuration;

      astronomicalTSStarts.Text = twilightDigest.AstronomicalTSStarts;
      astronomicalTSEnds.Text = twilightDigest.AstronomicalTSEnds;
      astronomicalTSDuration.Text = twilightDigest.AstronomicalTSDuration;

      fullDarknessStarts.Text = twilightDigest.FullDarknessStarts;
      fullDarknessEnds.Text = twilightDigest.FullDarknessEnds;
      fullDarknessDuration.Text = twilightDigest.FullDarknessDuration;

      midnight.Text = twilightDigest.Midnight;
    }



    /* Lifecycle methods */
    public override void OnPause()
    {
      base.OnPause();

      // Stopping here means no tick reaches the views while the screen is in the background;
      // OnResume decides whether to start it again.
      if (twilightTimer.Enabled)
      {
        twilightTimer.Stop();
      }
    }

    public override void OnResume()
    {
      base.OnResume();

      // The timer restarts only in live mode, so a fixed date chosen before pausing stays fixed
      // after resuming.
      if (isUpdateTwilightThroughInterval)
      {
        twilightTimer.Start();
      }

      // In live mode the table jumps to the present time, which may be a new day after a long
      // pause. Otherwise the stored date is redrawn, which also sets the timer and the visibility
      // of the current-light row.
      UpdateTableDataAndLocaleDate(isUpdateTwilightThroughInterval ? DateTime.Now : localDate);
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      // Only the live mode flag is saved; the date itself survives recreation through the static
      // field.
      outState.PutBoolean(KEY_REQUESTING_TO_UPDATE_DATA, isUpdateTwilightThroughInterval);
      base.OnSaveInstanceState(outState);
    }
    public override void OnDestroy()
    {
      // Undoes the changes made to the activity in OnCreateView: the background image reappears
      // and the wrapper found by id is removed from the title container.
      bg.Visibility = ViewStates.Visible;

      var rootViewGr = (ViewGroup)Activity.FindViewById(Resource.Id.fl_title);
      LinearLayout anchor_btn_wrapper = Activity.FindViewById<LinearLayout>(Resource.Id.anchor_btn_wrapper);
      rootViewGr.RemoveView(anchor_btn_wrapper);
      // Disposed here because SetTimer builds a new timer on every view creation.
      twilightTimer.Dispose();

      base.OnDestroy();
    }

    private static void SetTimer(int interval)
    {
      // AutoReset keeps the timer firing every interval instead of once, and setting Enabled
      // starts it at once, which is why OnCreateView stops it right after.
      twilightTimer = new Timer(interval);
      twilightTimer.Elapsed += OnTimedEvent;
      twilightTimer.AutoReset = true;
      twilightTimer.Enabled = true;
    }
    /// <summary>
    /// Raised on a thread-pool thread by System.Timers.Timer, so it only triggers the update path,
    /// which posts the view changes to the UI thread.
    /// </summary>
    static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
    {
      SetCurrentDate();
    }

    /// <summary>
    /// Setting the flag first means a date picker that is still open will drop its result rather
    /// than overwrite the jump to now.
    /// </summary>
    public static void btnSetCurrentDate_Click(object sender, EventArgs e)
    {
      setCurrentDate = true;
      SetCurrentDate();
    }
    
    /// <summary>
    /// Passing DateTime.Now always matches today's date, so the update path switches to live mode
    /// and starts the timer.
    /// </summary>
    static void SetCurrentDate() => Task.Run(() => UpdateTableDataAndLocaleDate(DateTime.Now));

    /// <summary>
    /// The flag is cleared before the picker opens, so only a later press of the current-date
    /// button can cancel this pick.
    /// </summary>
    void DateSelect_OnClick(object sender, EventArgs eventArgs)
    {
      setCurrentDate = false;
      // The picker starts on the date shown now, and its callback runs the same update path as the
      // other controls.
      DatePickerTwilightFragment.NewInstance(delegate (DateTime date)
      {
        if (setCurrentDate) return;

        UpdateTableDataAndLocaleDate(date);
      }, localDate).Show(activity.SupportFragmentManager, DatePickerTwilightFragment.TAG);
    }

    /// <summary>
    /// Both arrows work from the date shown, not from today; for example, from the last day of a
    /// month AddDays(1) gives the first of the next. If the result is today, the update switches
    /// back to live mode.
    /// </summary>
    public static void AddDay_OnClick(object sender, EventArgs e) => Task.Run(() => UpdateTableDataAndLocaleDate(localDate.AddDays(1)));
    public static void SubtractDay_OnClick(object sender, EventArgs e) => Task.Run(() => UpdateTableDataAndLocaleDate(localDate.AddDays(-1)));

    
    /// <summary>
    /// Decides the mode by comparing calendar dates only, then updates the shared state and the
    /// timer, and redraws on the UI thread. All callers come through here: picker, arrows, timer,
    /// button and OnResume.
    /// </summary>
    static void UpdateTableDataAndLocaleDate(DateTime setlocaleDate)
    {
      DateTime nowDate = DateTime.Now;
      // Year, month and day are compared separately, so any time on today's date counts as today
      // and turns live mode on.
      if (setlocaleDate.Year != nowDate.Year || setlocaleDate.Month != nowDate.Month || setlocaleDate.Day != nowDate.Day)
      {
        if (twilightTimer.Enabled)
        {
          twilightTimer.Stop();
        }

        // The new date keeps the previous time of day. For example, with 14:30:05 shown for today,
        // tapping add day gives tomorrow at 14:30:05, stops the timer and hides the current-light
        // row.
        localDate = new DateTime(setlocaleDate.Year, setlocaleDate.Month, setlocaleDate.Day, localDate.Hour, localDate.Minute, localDate.Second);
        isUpdateTwilightThroughInterval = false;
      }
      else
      {
        // Coming back to today, for example by tapping subtract day after the example above,
        // replaces the carried time with the current moment and restarts the minute timer.
        isUpdateTwilightThroughInterval = true;
        if (!twilightTimer.Enabled)
        {
          twilightTimer.Start();
        }
        localDate = nowDate;
      }

      // The views must be changed on the UI thread, and this method is mostly called from
      // background tasks or timer threads.
      activity.RunOnUiThread(() => {

        //show the current time indication
        if (!isUpdateTwilightThroughInterval)
        {
          currentLightContainer.Visibility = ViewStates.Gone;
        }
        else currentLightContainer.Visibility = ViewStates.Visible;

        // Filling runs after the visibility change, because FillTwilightData uses that visibility
        // to decide whether to refresh the current-light row.
        FillTwilightData(localDate);
      });
    }

  }
}
