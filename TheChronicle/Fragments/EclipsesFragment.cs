/*
 * Shows a list of eclipses for a span of years that starts at currentYear. It adds a year bar to
 * the activity's top panel: its label opens a year dialog and its arrows step by the span. A
 * settings panel slides out under the list to pick the eclipse type and span. Every change goes
 * through UpdateEclipseListView, which relabels the bar and header, checks the matching radio
 * button and rebuilds the adapter. Year moves keep currentYear between restrictYearMin and
 * restrictYearMax and shorten the span near the upper bound. Type and span are kept in shared
 * preferences and static fields, while the year and the panel's open state go into the saved
 * instance bundle.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Graphics;
using Android.Content;
using Android.Views;
using Android.App;
using Android.Widget;

using AndroidX.Core.Content.Resources;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using TheChronicle.Adapters;
using TheChronicle.DialogFragments;
using TheChronicle.Helpers;
using TheChronicle.Models;

namespace TheChronicle.Fragments
{
    public class EclipsesFragment : AndroidX.Fragment.App.Fragment,
        ViewTreeObserver.IOnPreDrawListener
    {
        /// <summary>
        /// Opens the private preferences file on each access. RestoreCurrentSettingsForEclipses and
        /// SaveCurrentSettingsForEclipses share it through the keys below.
        /// </summary>
        static ISharedPreferences GetUserPreferences
            => Android.App.Application.Context.GetSharedPreferences(
                "UserInfo_Eclipses", FileCreationMode.Private);

        /// <summary>
        /// The year bounds are used inclusively. A year can reach either bound, but navigation
        /// never moves it past one.
        /// </summary>
        int restrictYearMax = 3000;
        int restrictYearMin = -1999;

        protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";

        protected const string KEY_CURRENT_YEAR = "Current_year";

        /// <summary>
        /// Under this key the stored value is one of the three ShowXxx key strings, not the enum
        /// value, so a restore compares against those strings.
        /// </summary>
        protected const string KEY_ECLIPSES_SETTINGS = "Eclipses_settings";

        protected const string KEY_ALL_ECLIPSES = "ShowAllEclipses";

        protected const string KEY_SOLAR_ECLIPSES = "ShowSolarEclipses";

        protected const string KEY_LUNAR_ECLIPSES = "ShowLunarEclipses";

        protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";

        /// <summary>
        /// The static view fields are shared by every instance and are reassigned in each
        /// OnCreateView, so they always point at the views from the latest inflation.
        /// </summary>
        static AppCompatActivity activity;

        AndroidX.AppCompat.Widget.Toolbar mToolbar;
        Android.Widget.ListView mListView;
        View header;
        static TextView txtTableHeader;
        LinearLayout eclipsesListContainer;

        static TextView txtEclisesYears;
        static ImageView imgBackYears;
        static ImageView imgForwardYears;

        RadioGroup mSettingsRadioGroup;
        RadioButton radioBtnAllE;
        RadioButton radioBtnSE;
        RadioButton radioBtnLE;
        static LinearLayout settingsContainer;

        /// <summary>
        /// True while the settings panel is open or opening. ExpandSettingsBlock flips it on each
        /// toggle and OnSaveInstanceState stores it.
        /// </summary>
        bool mAnimatedDown = false;
        /// <summary>
        /// Set by the animation start handlers and cleared by the end handlers. While it is true,
        /// ExpandSettingsBlock ignores toggle requests.
        /// </summary>
        bool mIsAnimating = false;
        static EclipsesListAdapter.EclipsesType showEclipsesType
            = EclipsesListAdapter.EclipsesType.AllEclipses;

        /// <summary>
        /// Holds the panel's radio choice until OK is pressed, when Settings_OnBtnClick copies it
        /// into showEclipsesType.
        /// </summary>
        static EclipsesListAdapter.EclipsesType tmpShowEclipsesType;

        static Spinner mSpinner;
        static ArrayAdapter mSpinnerAdapter;
        /// <summary>
        /// These entries must parse as integers for OnSpinnerItemSelected. rangeOfYears must equal
        /// one of them as text for ExpandSettingsBlock to find its spinner position.
        /// </summary>
        string[] spinnerRangeOfYears = new string[] {"1", "5", "10", "20", "50"};

        static int rangeOfYears = 5;
        /// <summary>
        /// Holds the spinner's choice until OK applies it. It stays 0 until the spinner reports a
        /// selection.
        /// </summary>
        static int tmpRangeOfYears = 0;

        static Button mSettingsBtnOk;

        List<Models.EclipsesInfoView.IMenuItemsType> mEclipsesItem = new List<Models.EclipsesInfoView.IMenuItemsType>();

        private int currentYear;

        private bool isExpandSettingsBlock = false;

        /// <summary>
        /// With RetainInstance the fragment object outlives a configuration change, so non-static
        /// fields such as currentYear survive rotation alongside the bundle.
        /// </summary>
        public EclipsesFragment() { RetainInstance = true; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(
            LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_eclipses, null);

            activity = (AppCompatActivity)Activity;
            HasOptionsMenu = true;

            // The top panel container belongs to the activity. The year bar is added there rather
            // than to this fragment's view, and OnDestroy takes it out again.
            var rootView = (ViewGroup)Activity.FindViewById(Resource.Id.top_panel_container);
            var childView = Activity.LayoutInflater.Inflate(Resource.Layout.generalblocktpy_top_layout, rootView, false);
            // The child has not been added yet, so IndexOfChild returns -1, and AddView with -1
            // appends the bar at the end of the container.
            var index = rootView.IndexOfChild(childView);
            rootView.AddView(childView, index);
            mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.top_panel_container);
            mToolbar.SetBackgroundColor(new Color((ResourcesCompat.GetColor(Resources, Resource.Color.colorPrimary, null))));

            header = Activity.LayoutInflater.Inflate(Resource.Layout.tablelayout_eclipse_header, null);
            txtTableHeader = header.FindViewById<TextView>(Resource.Id.txtTableHeader);

            mListView = view.FindViewById<Android.Widget.ListView>(Resource.Id.mListView);
            eclipsesListContainer = view.FindViewById<LinearLayout>(Resource.Id.eclipsesListContainer);
            settingsContainer = view.FindViewById<LinearLayout>(Resource.Id.settingsContainer);

            // The year label and arrows are looked up in the activity because they belong to the
            // bar just added to the top panel, not to the fragment's layout.
            txtEclisesYears = Activity.FindViewById<TextView>(Resource.Id.txtCalendarYears);
            imgBackYears = Activity.FindViewById<ImageView>(Resource.Id.imgCalendarYearsBack);
            imgForwardYears = Activity.FindViewById<ImageView>(Resource.Id.imgCalendarYearsForward);

            mSettingsRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.settings_radioGroup);
            radioBtnAllE = view.FindViewById<RadioButton>(Resource.Id.settings_radioBtn_AllEclipses);
            radioBtnSE = view.FindViewById<RadioButton>(Resource.Id.settings_radioBtn_SolarEclipses);
            radioBtnLE = view.FindViewById<RadioButton>(Resource.Id.settings_radioBtn_LunarEclipses);

            mSpinner = view.FindViewById<Spinner>(Resource.Id.settings_range_spinner);
            mSettingsBtnOk = view.FindViewById<Button>(Resource.Id.settings_btn_Ok);

            txtEclisesYears.Click += YearPicker_Click;
            imgBackYears.Click += BackInYears_Click;
            imgForwardYears.Click += ForwardInYears_Click;
            mSettingsBtnOk.Click += Settings_OnBtnClick;
            mSettingsRadioGroup.CheckedChange += OnCheckedChange;

            mSpinnerAdapter = new ArrayAdapter<string>(activity, Resource.Layout.settings_textview, spinnerRangeOfYears);
            mSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            mSpinner.Adapter = mSpinnerAdapter;
            mSpinner.ItemSelected += OnSpinnerItemSelected;

            mListView.ItemClick += ListView_ItemClick;
            mListView.FastScrollEnabled = true;
            // Expanding the panel needs measured heights. The pre-draw listener delays any
            // restored expansion until the first layout, as handled in OnPreDraw.
            mListView.ViewTreeObserver.AddOnPreDrawListener(this);
            // The header holds txtTableHeader, which UpdateEclipseListView sets to the name of the
            // chosen eclipse type.
            mListView.AddHeaderView(header);

            // The panel starts transparent and behind the list container. The alpha animations
            // later move it by exactly +1 and -1 from this 0.
            settingsContainer.Alpha = 0;
            eclipsesListContainer.BringToFront();

            // Restores type and span before the list is built. The list is not built here but in
            // OnResume, which reads these statics.
            RestoreCurrentSettingsForEclipses();

            if (savedInstanceState != null)
            {
                if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
                {
                    currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
                }
                if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
                {
                    isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);
                    // Clearing mAnimatedDown makes the toggle in OnPreDraw slide down. That opens
                    // the panel again instead of closing it.
                    if (isExpandSettingsBlock)
                    {
                        mAnimatedDown = false;
                    }
                }                             
            }
            else
            {
                // With no saved state, navigation starts at the device's current calendar year.
                DateTime time = DateTime.Now;
                currentYear = time.Year;
            }
            return view;
        }

        void RestoreCurrentSettingsForEclipses()
        {
            // With no saved settings, the static defaults stay: all eclipses and a span of 5. A
            // stored "all" value also leaves showEclipsesType as it is.
            if (GetUserPreferences.Contains(KEY_ECLIPSES_SETTINGS))
            {
                var phasesSettings = GetUserPreferences.GetString(KEY_ECLIPSES_SETTINGS, null);

                if (phasesSettings == KEY_SOLAR_ECLIPSES)
                {
                    showEclipsesType = EclipsesListAdapter.EclipsesType.SolarEclipses;
                }
                else if (phasesSettings == KEY_LUNAR_ECLIPSES)
                {
                    showEclipsesType = EclipsesListAdapter.EclipsesType.LunarEclipses;
                }
                // Reads the range with a default of 0, which is used only if the key is missing
                // while KEY_ECLIPSES_SETTINGS exists.
                rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);           
            }
        }

        /// <summary>
        /// Writes type and span together. Apply queues the write to disk without waiting for it.
        /// </summary>
        static void SaveCurrentSettingsForEclipses(EclipsesListAdapter.EclipsesType type, int range)
        {
            var eclipsesSettings = GetUserPreferences.Edit();

            switch (type)
            {
                case EclipsesListAdapter.EclipsesType.AllEclipses:
                    eclipsesSettings.PutString(KEY_ECLIPSES_SETTINGS, KEY_ALL_ECLIPSES);
                    break;
                case EclipsesListAdapter.EclipsesType.SolarEclipses:
                    eclipsesSettings.PutString(KEY_ECLIPSES_SETTINGS, KEY_SOLAR_ECLIPSES);
                    break;
                case EclipsesListAdapter.EclipsesType.LunarEclipses:
                    eclipsesSettings.PutString(KEY_ECLIPSES_SETTINGS, KEY_LUNAR_ECLIPSES);
                    break;
            }
            eclipsesSettings.PutInt(KEY_RANGE_OF_YEARS, range);
            eclipsesSettings.Apply();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.settings_menu, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The settings menu item toggles the panel rather than opening a new screen, so a
            // second tap closes it.
            if (item.ItemId == Resource.Id.settings_calendar)
            {
                ExpandSettingsBlock();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        void YearPicker_Click(object sender, EventArgs e)
        {
            // The dialog gets the current year and both bounds and returns the picked year. The
            // callback runs on the UI thread because it touches views.
            DialogEnterYear.NewInstance(_currentYear =>
                activity.RunOnUiThread(() =>
                {
                    currentYear = _currentYear;

                    // This shortens the span so the list ends at restrictYearMax. For example,
                    // with a span of 5 and a pick of 2997, the span becomes 3000-2997=3 and the
                    // list covers 2997 - 3000. A pick of 3000 shows one year.
                    if (currentYear + rangeOfYears >= restrictYearMax)
                    {
                        if (currentYear >= restrictYearMax)
                        {
                            UpdateEclipseListView(showEclipsesType, currentYear, 1);
                        }
                        else
                        {
                            int tmpRange = Math.Abs(restrictYearMax - currentYear);
                            UpdateEclipseListView(showEclipsesType, currentYear, tmpRange);
                        }

                        imgForwardYears.Visibility = ViewStates.Invisible;
                        imgBackYears.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        UpdateEclipseListView(showEclipsesType, currentYear, rangeOfYears);
                        // Both arrows show again after a jump away from a bound.
                        imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;

                        if (currentYear <= restrictYearMin)
                        {
                            imgBackYears.Visibility = ViewStates.Invisible;
                            imgForwardYears.Visibility = ViewStates.Visible;
                        }
                    }
                })
            , currentYear, restrictYearMin, restrictYearMax).Show(
                activity.SupportFragmentManager, DialogEnterYear.TAG);
        }

        /// <summary>
        /// Fires when the user taps a radio button and also when UpdateEclipseListView checks one,
        /// so the temporary type follows the list on display until OK is pressed.
        /// </summary>
        void OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            switch (e.CheckedId)
            {
                case Resource.Id.settings_radioBtn_AllEclipses:
                    tmpShowEclipsesType = EclipsesListAdapter.EclipsesType.AllEclipses;
                    break;

                case Resource.Id.settings_radioBtn_SolarEclipses:
                    tmpShowEclipsesType = EclipsesListAdapter.EclipsesType.SolarEclipses;
                    break;

                case Resource.Id.settings_radioBtn_LunarEclipses:
                    tmpShowEclipsesType = EclipsesListAdapter.EclipsesType.LunarEclipses;
                    break;
            }
        }

        void OnSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = sender as Spinner;
            int tryTmp = 0;

            try
            {
                // Turns the chosen entry's text into the span. For example, selecting "10" sets
                // tmpRangeOfYears to 10. A parse failure keeps the previous value.
                tryTmp = int.Parse(spinner.GetItemAtPosition(e.Position).ToString());
                tmpRangeOfYears = tryTmp;
            }
            catch (System.FormatException) { }
        }

        /// <summary>
        /// Toggles the panel open or closed. Both moves last 500 ms: the list gets a MyAnimation
        /// built from its current height and the panel's height, and the list container slides by
        /// the panel's height. For example, with a 1200-pixel list and a 400-pixel panel, opening
        /// passes 800 and slides the container down by 400. Closing passes the list's height at
        /// that moment plus 400 and slides it back by -400.
        /// </summary>
        bool ExpandSettingsBlock()
        {
            // The panel becomes visible before the guard, but it stays transparent until
            // anim_AnimationStartDown fades it in.
            settingsContainer.Visibility = ViewStates.Visible;
            
            if (mIsAnimating)
            {
                return true;
            }

            if (!mAnimatedDown)
            {
                var anim = new MyAnimation(mListView, mListView.Height - settingsContainer.Height)
                {
                    Duration = 500
                };
                mListView.StartAnimation(anim);

                anim.AnimationStart += anim_AnimationStartDown;
                anim.AnimationEnd += anim_AnimationEndDown;

                eclipsesListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();

                // Moves the spinner to the span in use, so opening the panel shows the current
                // setting. Its selection handler then records that value in tmpRangeOfYears.
                string rangeAsString = rangeOfYears.ToString();
                int spinnerPosition = mSpinnerAdapter.GetPosition(rangeAsString);
                mSpinner.SetSelection(spinnerPosition);
            }
            else
            {
                var anim = new MyAnimation(mListView, mListView.Height + settingsContainer.Height)
                {
                    Duration = 500
                };
                mListView.StartAnimation(anim);

                anim.AnimationStart += anim_AnimationStartUp;
                anim.AnimationEnd += anim_AnimationEndUp;

                eclipsesListContainer.Animate().TranslationYBy(-settingsContainer.Height).SetDuration(500).Start();
            }

            // Flipping the flag right after the animation starts means the next call runs the
            // opposite direction.
            mAnimatedDown = !mAnimatedDown;
            return true;
        }

        void anim_AnimationEndUp(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
            // Closing the panel also drops focus from its controls, since they stay laid out under
            // the list.
            settingsContainer.ClearFocus();
        }

        void anim_AnimationEndDown(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
        }

        void anim_AnimationStartDown(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // Fades the panel from 0 to 1 in step with the slide down. The collapse fade in anim_AnimationStartUp is
            // shorter than the slide.
            settingsContainer.Animate().AlphaBy(1).SetDuration(500).Start();
        }

        void anim_AnimationStartUp(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // AlphaBy is relative, so it returns to 0 only if the opening fade reached 1. It runs
            // for 300 ms, shorter than the 500 ms slide.
            settingsContainer.Animate().AlphaBy(-1).SetDuration(300).Start();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            // The list is rebuilt on every resume from the current year, type and span.
            // Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
            // ForwardInYears_Click does, so a resume or a rotation does not list past it.
            if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
            // For example, at year 2998 with a span of 5 the span becomes Min(5, Max(1, 2)) = 2,
            // and at year 3000 it becomes Max(1, 0) = 1.
            UpdateEclipseListView(showEclipsesType, currentYear, Math.Min(rangeOfYears, Math.Max(1, restrictYearMax - currentYear)));
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(KEY_CURRENT_YEAR, currentYear);
            // Saves mAnimatedDown under the expand key. OnCreateView reads it back as
            // isExpandSettingsBlock so OnPreDraw can reopen the panel.
            outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, mAnimatedDown);
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Removes the year bar added in OnCreateView from the activity's panel. That container
            // outlives the fragment, so a later instance would otherwise add a second bar.
            var rootView = (ViewGroup)Activity.FindViewById(Resource.Id.top_panel_container);
            var topLayout = Activity.FindViewById<LinearLayout>(Resource.Id.calendarYearsTopLayout);
            rootView.RemoveView(topLayout);
            base.OnDestroy();
        }

        void Settings_OnBtnClick(object sender, EventArgs e)
        {
            // The OK button is inside the open panel, so this call closes it before the new
            // settings are applied.
            ExpandSettingsBlock();

            // Applies the temporaries set by the radio group and spinner, then saves them before
            // rebuilding the list.
            showEclipsesType = tmpShowEclipsesType;
            rangeOfYears = tmpRangeOfYears;

            SaveCurrentSettingsForEclipses(showEclipsesType, rangeOfYears);

            // Uses the same span shortening near restrictYearMax as YearPicker_Click, so a larger
            // span chosen near the end stops at 3000.
            if (currentYear + rangeOfYears >= restrictYearMax)
            {
                if (currentYear >= restrictYearMax)
                {
                    UpdateEclipseListView(showEclipsesType, currentYear, 1);
                }
                else
                {
                    int tmpRange = Math.Abs(restrictYearMax - currentYear);
                    UpdateEclipseListView(showEclipsesType, currentYear, tmpRange);
                }

                imgForwardYears.Visibility = ViewStates.Invisible;
                imgBackYears.Visibility = ViewStates.Visible;
            }
            else
            {
                UpdateEclipseListView(showEclipsesType, currentYear, rangeOfYears);

                if (currentYear <= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Invisible;
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Moves back one whole span. For example, with a span of 5, year -1995 becomes -2000,
        /// which is clamped to -1999 and hides the back arrow. The list still requests the full
        /// span from there.
        /// </summary>
        void BackInYears_Click(object sender, EventArgs e)
        {
            currentYear = currentYear - rangeOfYears;

            if (currentYear <= restrictYearMin)
            {
                currentYear = restrictYearMin;
                imgBackYears.Visibility = ViewStates.Invisible;
            }
            else
            {
                // The forward arrow comes back only when the span starting at the new year still
                // ends at or before restrictYearMax.
                if (currentYear + rangeOfYears <= restrictYearMax)
                {
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
            UpdateEclipseListView(showEclipsesType, currentYear, rangeOfYears);
        }

        void ForwardInYears_Click(object sender, EventArgs e)
        {
            // Moves forward one span. For example, with a span of 5, 2993 becomes 2998, and 2998+5
            // goes past 3000, so the forward arrow hides and the list shows 2998 - 3000 with a
            // span of 2. The next move from 2998 would clamp to 3000 with a span of 1.
            currentYear = currentYear + rangeOfYears;

            if (currentYear + rangeOfYears > restrictYearMax)
            {
                imgForwardYears.Visibility = ViewStates.Invisible;
                if (currentYear >= restrictYearMax)
                {
                    currentYear = restrictYearMax;
                    UpdateEclipseListView(showEclipsesType, currentYear, 1);
                }
                else
                {
                    int tmpRange = restrictYearMax - currentYear;
                    UpdateEclipseListView(showEclipsesType, currentYear, tmpRange);
                }
            }
            else
            {
                // The back arrow comes back only when one step back would not pass below
                // restrictYearMin.
                if (currentYear - rangeOfYears >= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Visible;
                }
                UpdateEclipseListView(showEclipsesType, currentYear, rangeOfYears);
            }
        }

        /// <summary>
        /// The label is built from currentYear, not from year, and every caller passes currentYear.
        /// For example, year 2024 with a span of 5 reads "2024 - 2029", and a span of 1 or less
        /// shows only the year.
        /// </summary>
        void UpdateEclipseListView(EclipsesListAdapter.EclipsesType type, int year, int range)
        {
            txtEclisesYears.Text = (range <= 1) ? (currentYear.ToString()) 
                                                : (currentYear.ToString() + " - " + (currentYear + range).ToString());
            switch (type)
            {
                case EclipsesListAdapter.EclipsesType.AllEclipses:
                    txtTableHeader.Text = activity.GetString(Resource.String.eclipset_all);
                    // Checking the matching button raises OnCheckedChange, which keeps
                    // tmpShowEclipsesType equal to the type on display.
                    radioBtnAllE.Checked = true;
                    break;

                case EclipsesListAdapter.EclipsesType.SolarEclipses:
                    txtTableHeader.Text = activity.GetString(Resource.String.eclipse_solar);
                    radioBtnSE.Checked = true;
                    break;

                case EclipsesListAdapter.EclipsesType.LunarEclipses:
                    txtTableHeader.Text = activity.GetString(Resource.String.eclipse_lunar);
                    radioBtnLE.Checked = true;
                    break;
            }
            // The entries are fetched again for each call, and a new adapter replaces the old one,
            // so scroll position is not kept.
            mEclipsesItem = EclipsesListAdapter.GetListOfEclipses(activity, year, range, type);

            mListView.Adapter = new EclipsesAdapter(activity, mEclipsesItem);
        }

        protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

        }

        void ListView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {

        }

        /// <summary>
        /// Runs once before the first draw, when mListView and the panel have measured heights.
        /// Returning true lets that draw go ahead.
        /// </summary>
        public bool OnPreDraw()
        {
            // Removing the listener first keeps later layouts from toggling the panel again.
            mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);

            if (isExpandSettingsBlock)
            {
                ExpandSettingsBlock();
            }

            return true;
        }
    }
}
