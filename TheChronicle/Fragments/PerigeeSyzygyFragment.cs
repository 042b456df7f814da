/*
 * Shows new or full moons near perigee for a span of years starting at currentYear. It also adds a
 * slide-down settings panel and puts year navigation in the activity toolbar. OnCreateView wires
 * the views, loads saved settings from SharedPreferences and restores the year and panel state.
 * OnResume, the OK button, both arrows and the year dialog all rebuild the list through
 * UpdatePerigeesSyzygyListView. The panel's radio groups and spinner only write the static tmp
 * fields, and Settings_OnBtnClick copies them into the live fields and saves them. Every rebuild
 * keeps currentYear and the listed span inside restrictYearMin..restrictYearMax and hides an arrow
 * at a bound.
 */
using System;
using System.Collections.Generic;

using Android;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Runtime;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using TheChronicle;
using TheChronicle.Helpers;
using TheChronicle.Adapters;
using TheChronicle.DialogFragments;
using TheChronicle.Models;

using static AstroModuleLibrary.MoonPerigeeSyzygy;

namespace TheChronicle.Fragments
{
    /// <summary>
    /// Implements IOnPreDrawListener so that a settings panel open before recreation can be
    /// reopened once, on the first draw, after the views have been measured.
    /// </summary>
    public class PerigeeSyzygyFragment : AndroidX.Fragment.App.Fragment, ViewTreeObserver.IOnPreDrawListener
    {
        public PerigeeSyzygyFragment()
        {
            // A retained instance keeps its fields across configuration changes while OnCreateView
            // runs again, so lunationType, rangeOfYears and mAnimatedDown carry over a rotation.
            RetainInstance = true;
        }

        /// <summary>
        /// Static, so this and the other static view fields are shared by all instances and point
        /// at whatever the latest OnCreateView found.
        /// </summary>
        private static AppCompatActivity activity;
        /// <summary>
        /// Live settings used for every rebuild. These defaults stand until
        /// RestoreCurrentSettingsForPerigeesSyzygy or the OK button replaces them.
        /// </summary>
        private LuntionFlags lunationType = LuntionFlags.FULL_MOON;
        private bool bAstronomicalCalculation = true;
        private AndroidX.AppCompat.Widget.Toolbar mToolbar;
        private ListView mListView;
        private View header;
        private static TextView txtTableHeader;
        private LinearLayout perigeeSyzygyListContainer;
        private static TextView txtPerigeeSyzygyYears;
        private static ImageView imgBackYears, imgForwardYears;
        /// <summary>
        /// Item lists for the two calculation branches; only the one matching
        /// bAstronomicalCalculation is refilled on a rebuild.
        /// </summary>
        private List<PerigeeSyzygyInfoView.IMenuItemsType> mPerigeeSyzygyItem = new List<PerigeeSyzygyInfoView.IMenuItemsType>();
        private List<SuperMoonsInfoView.IMenuItemsType> mSupermoonsyItem = new List<SuperMoonsInfoView.IMenuItemsType>();
        private RadioGroup mSettingsLunationRadioGroup;
        private RadioButton radioBtn_NM_FM, radioBtnNM, radioBtnFM;
        private RadioGroup mSettingsCalcMethodRadioGroup;
        private RadioButton radioBtnFredEspenak, radioBtnRichardNoll;
        private static Spinner mSpinner;
        /// <summary>
        /// Spinner entries; OnSpinnerItemSelected parses the chosen text back to an int range.
        /// </summary>
        string[] spinnerRangeOfYears = new string[] { "1", "5", "10", "20", "50" };
        private static ArrayAdapter mSpinnerAdapter;
        /// <summary>
        /// Years added to currentYear to give the span's end; 1 or less lists and labels a single
        /// year.
        /// </summary>
        private int rangeOfYears = 5;
        private static Button mSettingsBtnOk;
        private static LinearLayout settingsContainer;
        /// <summary>
        /// True while the settings panel is open or opening; flipped by every ExpandSettingsBlock
        /// call that passes its animation guard.
        /// </summary>
        private bool mAnimatedDown;
        /// <summary>
        /// Set when a list animation starts and cleared when it ends, so taps on the settings item
        /// during a slide are ignored.
        /// </summary>
        private bool mIsAnimating;
        /// <summary>
        /// Panel choices waiting for OK; written only by the radio and spinner handlers.
        /// </summary>
        private static LuntionFlags tmpLunationType;
        private static bool tmpUseAstronomicalMethod;
        private static int tmpRangeOfYears;
        /// <summary>
        /// Inclusive year bounds for navigation, the OK button and the year dialog.
        /// </summary>
        private int restrictYearMax = 3000;
        private int restrictYearMin = -1999;
        private int currentYear;
        /// <summary>
        /// Read once, in OnPreDraw, to reopen the panel after recreation.
        /// </summary>
        private bool isExpandSettingsBlock;
        protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";
        protected const string KEY_CURRENT_YEAR = "Current_year";
        /// <summary>
        /// Preference key whose value is one of KEY_NEW_MOON_AND_FULL_MOON, KEY_NEW_MOON or
        /// KEY_FULL_MOON; those three serve as stored values, not as keys.
        /// </summary>
        protected const string KEY_PERIGEE_SYZYGY_SETTINGS = "Perigee_syzygy_settings";
        protected const string KEY_NEW_MOON_AND_FULL_MOON = "Show_new_moon_and_full_moon";
        protected const string KEY_NEW_MOON = "Show_new_moon";
        protected const string KEY_FULL_MOON = "Show_full_moon";
        protected const string KEY_CALC_METHOD = "Astronomical_calculation";
        protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";

        /// <summary>
        /// Opens the private "UserInfo_PerigeeSyzygy" preferences file on every access; both load
        /// and save go through it.
        /// </summary>
        private static ISharedPreferences GetUserPreferences =>
            Application.Context.GetSharedPreferences("UserInfo_PerigeeSyzygy", FileCreationMode.Private);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_supermoons, null);
            HasOptionsMenu = true;

            activity = (AppCompatActivity)Activity;
            mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // The toolbar belongs to the activity, so this background colour and the views added
            // below affect it beyond this fragment.
            mToolbar.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(Context.Resources, Resource.Color.grey_6, null)));
            var toolbarHost = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
            LayoutInflater inflater1 = (LayoutInflater)Activity.LayoutInflater;
            int r = Resource.Layout.filter_moon_layout;
            // The filter layout holding the year label and arrows is inflated against the toolbar
            // for layout parameters but not attached.
            View editView = inflater1.Inflate(r, toolbarHost, false);
            // The new view is not yet a child, so IndexOfChild returns -1, and AddView with -1
            // appends it at the end of the toolbar.
            int index = toolbarHost.IndexOfChild(editView);
            toolbarHost.AddView(editView, index);

            mListView = view.FindViewById<ListView>(Resource.Id.SuperMoonListView);
            // Header row above the list; its txtTableHeader names the lunation type shown.
            header = Activity.LayoutInflater.Inflate(Resource.Layout.supermoon_item_menu, null);

            txtTableHeader = header.FindViewById<TextView>(Resource.Id.txtTableMoonHeader);
            perigeeSyzygyListContainer = view.FindViewById<LinearLayout>(Resource.Id.superMoonListContainer);
            settingsContainer = view.FindViewById<LinearLayout>(Resource.Id.superMoonSettingsContainer);

            txtPerigeeSyzygyYears = Activity.FindViewById<TextView>(Resource.Id.perigeeSyzygyYears);
            imgBackYears = Activity.FindViewById<ImageView>(Resource.Id.backInYears);
            imgForwardYears = Activity.FindViewById<ImageView>(Resource.Id.forwardInYears);
            mSettingsLunationRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.radiogroup_moon_filter_lunation_type);
            radioBtn_NM_FM = view.FindViewById<RadioButton>(Resource.Id.radioBtn_Moon_Filter_NM_FM_lunation);
            radioBtnNM = view.FindViewById<RadioButton>(Resource.Id.radioBtn_Moon_Filter_NM_lunation);
            radioBtnFM = view.FindViewById<RadioButton>(Resource.Id.radioBtn_Moon_Filter_FM_lunation);
            mSettingsCalcMethodRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.radiogroup_moon_filter_calc_method);
            radioBtnFredEspenak = view.FindViewById<RadioButton>(Resource.Id.radioBtnMoonFilterFredEspenak);
            radioBtnRichardNoll = view.FindViewById<RadioButton>(Resource.Id.radioBtnMoonFilterRichardNoll);
            mSpinner = view.FindViewById<Spinner>(Resource.Id.rangeOfYearsSpinner);
            mSettingsBtnOk = view.FindViewById<Button>(Resource.Id.settingsMoonFilterBtnOk);

            txtPerigeeSyzygyYears.Visibility = ViewStates.Visible;
            imgBackYears.Visibility = ViewStates.Visible;
            imgForwardYears.Visibility = ViewStates.Visible;
            mSettingsBtnOk.Visibility = ViewStates.Visible;

            // Fallback range when nothing is saved; the restore below runs after this and replaces
            // it if settings exist.
            rangeOfYears = 2;
            mSpinnerAdapter = new ArrayAdapter<string>(activity, Resource.Layout.support_simple_spinner_dropdown_item, spinnerRangeOfYears);
            mSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            mSpinner.Adapter = mSpinnerAdapter;
            mSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(OnSpinnerItemSelected);
            // These handlers only store tmp values; the list changes only when OK is pressed.
            mSettingsLunationRadioGroup.CheckedChange += Lunation_OnCheckedChange;
            mSettingsCalcMethodRadioGroup.CheckedChange += CalcMethod_OnCheckedChange;
            mSettingsBtnOk.Click += Settings_OnBtnClick;
            imgBackYears.Click += BackInYears_Click;
            imgForwardYears.Click += ForwardInYears_Click;
            txtPerigeeSyzygyYears.Click += YearPicker_Click;
            mListView.ItemClick += ListView_ItemClick;
            mListView.FastScrollEnabled = true;
            // Removed again inside OnPreDraw, so it fires for a single frame.
            mListView.ViewTreeObserver.AddOnPreDrawListener(this);
            mListView.AddHeaderView(header);

            // The panel starts fully transparent behind the list container;
            // anim_AnimationStartDown fades it in by raising alpha by 1.
            settingsContainer.Alpha = 0;
            perigeeSyzygyListContainer.BringToFront();

            RestoreCurrentSettingsForPerigeesSyzygy();


            if (savedInstanceState != null)
            {
                if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
                {
                    currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
                }
                if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
                {
                    this.isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);
                    // Forced to false so the ExpandSettingsBlock call in OnPreDraw takes the
                    // opening branch; a retained instance may still hold true here.
                    if (isExpandSettingsBlock)
                    { this.mAnimatedDown = false; }
                }
            }
            else
            {
                // A fresh start lists from the current calendar year; the list itself is built in
                // OnResume.
                DateTime date = DateTime.Now;
                currentYear = date.Year;               
            }
            return view;
        }

        /// <summary>
        /// Sets the year label and header and checks the matching radio buttons. It then fetches
        /// items for year..year+range from the branch chosen by bAstronomicalCalculation and
        /// installs a new adapter. Checking a button that was not checked raises its group's
        /// CheckedChange, which copies that choice into the tmp fields. The label uses the
        /// currentYear field rather than year, which all callers make equal.
        /// </summary>
        void UpdatePerigeesSyzygyListView(LuntionFlags lunation, bool bAstronomicalCalculation, int year, int range)
        {

            // With currentYear 2024 and range 5 the label reads "2024 - 2029"; a range of 1 shows
            // just "2024".
            txtPerigeeSyzygyYears.Text =
                range <= 1 ?
                currentYear.ToString() :
                currentYear.ToString() + " - " + (currentYear + range).ToString();

            // Tells the adapter the list mixes both lunation kinds.
            bool IsNM_FM = false;
            switch (lunation)
            {
                case LuntionFlags.NEW_MOON_AND_FULL_MOON:
                    {                        
                        txtTableHeader.Text =
                            activity.GetString(Resource.String.lunationNew_Moon_Full_Moon);
                        radioBtn_NM_FM.Checked = true;
                        IsNM_FM = true;
                        break;
                    }
                case LuntionFlags.NEW_MOON:
                    {
                        txtTableHeader.Text =
                            activity.GetString(Resource.String.lunationNew_Moon);
                        radioBtnNM.Checked = true;
                        break;
                    }
                case LuntionFlags.FULL_MOON:
                // FULL_MOON and any unlisted value share this case, so an unknown flag shows full
                // moons.
                default:
                    {
                        txtTableHeader.Text =
                            activity.GetString(Resource.String.lunationFull_Moon);
                        radioBtnFM.Checked = true;                        
                        break;
                    }
            }

            if (bAstronomicalCalculation == true)
            {
                // Astronomical branch: all new or full moons at perigee from
                // PerigeeSyzygyListAdapter, filtered by lunation, shown with PerigeeSyzygyAdapter.
                mPerigeeSyzygyItem =
                    PerigeeSyzygyListAdapter.GetSupermoonsByFredEspenak(
                        activity,
                        year,
                        range,
                        PerigeeSyzygyFlags.AllNewMoonOrFullMoonAtPerigee,
                        lunation);
                mListView.Adapter =
                    new PerigeeSyzygyAdapter(activity, mPerigeeSyzygyItem, IsNM_FM);
                radioBtnFredEspenak.Checked = true;
            }
            else
            {
                // Other branch: all supermoons from SuperMoonListAdapter, filtered by lunation,
                // shown with SuperMoonAdapter.
                mSupermoonsyItem =
                    SuperMoonListAdapter.GetSupermoonsByRichardNolle(
                        activity,
                        year,
                        range,
                        SuperMoonsRNolle.SuperMoonsFlags.ALL_SUPERMOONS,
                        lunation);
                mListView.Adapter =
                    new SuperMoonAdapter(activity, mSupermoonsyItem, IsNM_FM);                
                radioBtnRichardNoll.Checked = true;
            }
        }
        

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The settingsbar item toggles the panel open or closed.
            if (item.ItemId == Resource.Id.settingsbar)
            {
                ExpandSettingsBlock();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void Lunation_OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            switch (e.CheckedId)
            {
                case Resource.Id.radioBtn_Moon_Filter_NM_FM_lunation:                    
                    tmpLunationType = LuntionFlags.NEW_MOON_AND_FULL_MOON;
                    break;

                case Resource.Id.radioBtn_Moon_Filter_NM_lunation:
                    tmpLunationType = LuntionFlags.NEW_MOON;
                    break;

                case Resource.Id.radioBtn_Moon_Filter_FM_lunation:                    
                    tmpLunationType = LuntionFlags.FULL_MOON;
                    break;
            }
        }

        private void CalcMethod_OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            switch (e.CheckedId)
            {
                case Resource.Id.radioBtnMoonFilterFredEspenak:
                    tmpUseAstronomicalMethod = true;
                    break;

                case Resource.Id.radioBtnMoonFilterRichardNoll:
                    tmpUseAstronomicalMethod = false;
                    break;
            }
        }

        private void OnSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spin = sender as Spinner;
            // Turns the selected entry's text into the pending range, for example "10" into 10.
            try { tmpRangeOfYears = Int32.Parse(spin.GetItemAtPosition(e.Position).ToString()); }
            catch (FormatException) { /* this is expected if string is not a number */ }

        }

        /// <summary>
        /// Toggles the settings panel. Opening shrinks the list and slides its container down by
        /// the panel's height while the panel fades in. Closing reverses this. Calls made while an
        /// animation runs change nothing but the panel's visibility.
        /// </summary>
        bool ExpandSettingsBlock()
        {
            // Set before the guard, so the panel is visible even when the call is ignored.
            settingsContainer.Visibility = ViewStates.Visible;
            if (mIsAnimating) { return true; }

            if (mAnimatedDown == false)
            {
                // MyAnimation gets the list and its height minus the panel's, for example 1200 -
                // 400 = 800 pixels; these heights are zero before layout, hence the pre-draw call
                // after recreation.
                var anim = new MyAnimation(mListView, mListView.Height - settingsContainer.Height);
                anim.Duration = 500;
                mListView.StartAnimation(anim);
                anim.AnimationStart += anim_AnimationStartDown;
                anim.AnimationEnd += anim_AnimationEndDown;

                // Slides the container down by the panel height over the same 500 ms as the list
                // animation.
                perigeeSyzygyListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();

                // Selects the live range in the spinner; the resulting ItemSelected event copies
                // it into tmpRangeOfYears.
                string strYear = this.rangeOfYears.ToString();
                int spinnerPosition = mSpinnerAdapter.GetPosition(strYear);
                mSpinner.SetSelection(spinnerPosition);
            }
            else
            {
                // Closing grows the list back by the panel height and slides the container up by
                // the same amount.
                var anim = new MyAnimation(mListView, mListView.Height + settingsContainer.Height);
                anim.Duration = 500;
                mListView.StartAnimation(anim);
                anim.AnimationStart += anim_AnimationStartUp;
                anim.AnimationEnd += anim_AnimationEndUp;

                perigeeSyzygyListContainer.Animate().TranslationYBy(-settingsContainer.Height).SetDuration(500).Start();
            }
            // Flipped at once, not when the animation ends, so the next call knows which direction
            // to take.
            mAnimatedDown = !mAnimatedDown;
            return true;
        }

        /// <summary>
        /// Clears focus so no panel control keeps focus once the panel is hidden.
        /// </summary>
        void anim_AnimationEndUp(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
            settingsContainer.ClearFocus();
        }
        void anim_AnimationEndDown(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
        }
        void anim_AnimationStartDown(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // Alpha goes from 0 to 1 as the panel opens; the closing fade subtracts 1 again.
            settingsContainer.Animate().AlphaBy(1.0f).SetDuration(500).Start();
        }
        void anim_AnimationStartUp(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // The fade out takes 300 ms against the 500 ms slide, so the panel is transparent
            // before the list finishes growing.
            settingsContainer.Animate().AlphaBy(-1.0f).SetDuration(300).Start();
        }

        private void RestoreCurrentSettingsForPerigeesSyzygy()
        {

            // Loads settings only if a lunation choice was saved;
            // SaveCurrentSettingsForPerigeeSyzygy writes all three values together.
            if (GetUserPreferences.Contains(KEY_PERIGEE_SYZYGY_SETTINGS))
            {
                bAstronomicalCalculation = GetUserPreferences.GetBoolean(KEY_CALC_METHOD, false);

                string savedPrefer = GetUserPreferences.GetString(KEY_PERIGEE_SYZYGY_SETTINGS, null);

                // Only the two single-type strings map to single types; KEY_NEW_MOON_AND_FULL_MOON
                // or any other string selects both.
                if (savedPrefer == KEY_NEW_MOON)
                {
                    lunationType = LuntionFlags.NEW_MOON;
                }
                else if (savedPrefer == KEY_FULL_MOON)
                {
                    lunationType = LuntionFlags.FULL_MOON;
                }
                else
                {
                    lunationType = LuntionFlags.NEW_MOON_AND_FULL_MOON;
                }
                rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);
            }

        }

        /// <summary>
        /// Stores the lunation type as one of three marker strings, plus the method flag and the
        /// range. Apply updates the in-memory preferences at once and writes to disk in the
        /// background.
        /// </summary>
        static void SaveCurrentSettingsForPerigeeSyzygy(LuntionFlags mLunationType, bool bAstronomicalMethod, int range)
        {
            var editor = GetUserPreferences.Edit();

            // A value outside the three cases writes no lunation string, so any earlier one stays.
            switch(mLunationType)
            {
                case LuntionFlags.NEW_MOON_AND_FULL_MOON:
                    editor.PutString(KEY_PERIGEE_SYZYGY_SETTINGS, KEY_NEW_MOON_AND_FULL_MOON);
                    break;

                case LuntionFlags.NEW_MOON:
                    editor.PutString(KEY_PERIGEE_SYZYGY_SETTINGS, KEY_NEW_MOON);
                    break;

                case LuntionFlags.FULL_MOON:
                    editor.PutString(KEY_PERIGEE_SYZYGY_SETTINGS, KEY_FULL_MOON);
                    break;
            }
            editor.PutBoolean(KEY_CALC_METHOD, bAstronomicalMethod);
            editor.PutInt(KEY_RANGE_OF_YEARS, range);
            editor.Apply();            
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            // Supplies the settingsbar item that OnOptionsItemSelected handles.
            menuInflater.Inflate(Resource.Menu.supermoons_menu, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override void OnPause()
        {           
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // The list is rebuilt on every resume from the live fields, which also covers a
            // freshly created view.
            // Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
            // ForwardInYears_Click does, so a resume or a rotation does not list past it.
            if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
            // With currentYear 2998 and rangeOfYears 5 the span is Min(5, Max(1, 2)) = 2, so 2998
            // - 3000; at 3000 or beyond, Max keeps it at 1.
            UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, System.Math.Min(rangeOfYears, System.Math.Max(1, restrictYearMax - currentYear)));
        }


        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(KEY_CURRENT_YEAR, currentYear);
            // Saves whether the panel is open, so OnCreateView and OnPreDraw can reopen it after
            // recreation.
            outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, this.mAnimatedDown);
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Looks up the filter_supermoon_item_menu view and removes it from the activity
            // toolbar. Views added to that toolbar outlive this fragment unless they are taken
            // out.
            var toolbarHost = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
            var editView = Activity.FindViewById<LinearLayout>(Resource.Id.filter_supermoon_item_menu);
            toolbarHost.RemoveView(editView);
            base.OnDestroy();
        }

        /// <summary>
        /// this method is required for expand or collaps
        /// supermoons setting fragment
        /// </summary>
        public bool OnPreDraw()
        {
            // Removing the listener first makes this run only once. By now the list and panel have
            // heights for ExpandSettingsBlock, and returning true lets the frame draw.
            mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);
            if (isExpandSettingsBlock) { ExpandSettingsBlock(); }
            return true;
        }

        private void Settings_OnBtnClick(object sender, EventArgs e)
        {
            // OK sits on the open panel, so this call closes it.
            ExpandSettingsBlock();

            // Applies the pending choices and saves them before rebuilding.
            bAstronomicalCalculation = tmpUseAstronomicalMethod;
            lunationType = tmpLunationType;
            rangeOfYears = tmpRangeOfYears;
            SaveCurrentSettingsForPerigeeSyzygy(lunationType, bAstronomicalCalculation, rangeOfYears);           

            // With restrictYearMax 3000, currentYear 2990 and range 20, 3010 >= 3000, so the span
            // becomes 10 and lists 2990 - 3000 with the forward arrow hidden.
            if (currentYear + rangeOfYears >= restrictYearMax)
            {
                if (currentYear >= restrictYearMax)
                {
                    // At or past the upper bound only that single year is listed.
                    UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, 1);
                }
                else
                {
                    var difference = System.Math.Abs(restrictYearMax - currentYear);
                    UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, difference);
                }
                imgForwardYears.Visibility = ViewStates.Invisible;
                imgBackYears.Visibility = ViewStates.Visible;
            }
            else
            {
                UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, rangeOfYears);
                // At the lower bound only the forward arrow is offered.
                if (currentYear <= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Invisible;
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
        }              

        

        private void BackInYears_Click(object sender, EventArgs e)
        {
            // Steps back by a whole span, for example 2024 with range 5 goes to 2019.
            currentYear -= rangeOfYears;
            if (currentYear <= restrictYearMin)
            {
                // From -1995 with range 5 the year would be -2000, so it is pinned at -1999 and
                // the back arrow hidden.
                currentYear = restrictYearMin;
                imgBackYears.Visibility = ViewStates.Invisible;
            }
            else
            {
                // Shows the forward arrow again once a full span fits below the upper bound.
                if (currentYear + rangeOfYears <= restrictYearMax)
                {
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
            UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, rangeOfYears);
        }

        private void ForwardInYears_Click(object sender, EventArgs e)
        {
            // Steps forward by a whole span, then trims the span so it ends no later than
            // restrictYearMax.
            currentYear += rangeOfYears;
            if (currentYear + rangeOfYears > restrictYearMax)
            {
                imgForwardYears.Visibility = ViewStates.Invisible;
                if (currentYear >= restrictYearMax)
                {
                    // From 2990 with range 10 the year reaches 3000, so it stays 3000 and lists
                    // one year.
                    currentYear = restrictYearMax;
                    UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, 1);
                }
                else
                {
                    // From 2985 with range 10 the year is 2995, and 2995 + 10 > 3000, so the span
                    // shrinks to 5 and lists 2995 - 3000.
                    var difference = restrictYearMax - currentYear;
                    UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, difference);
                }
            }
            else
            {
                // Shows the back arrow again when stepping back one span stays at or above the
                // lower bound.
                if (currentYear - rangeOfYears >= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Visible;
                }
                UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, rangeOfYears);
            }
        }
        private void YearPicker_Click(object sender, EventArgs e)
        {
            // The dialog gets the current year and both bounds. The chosen year comes back through
            // this callback, which runs its work on the UI thread.
            DialogEnterYear.NewInstance(_currentYear =>
            {
                activity.RunOnUiThread(() =>
                {
                    currentYear = _currentYear;
                    // Same trimming as the OK button: a span reaching 3000 or beyond is cut to end
                    // there and the forward arrow hidden.
                    if (currentYear + rangeOfYears >= restrictYearMax)
                    {
                        if (currentYear >= restrictYearMax)
                        {
                            UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, 1);
                        }
                        else
                        {
                            var difference = System.Math.Abs(restrictYearMax - currentYear);
                            UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, difference);
                        }
                        imgForwardYears.Visibility = ViewStates.Invisible;
                        imgBackYears.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        UpdatePerigeesSyzygyListView(lunationType, bAstronomicalCalculation, currentYear, rangeOfYears);
                        // Both arrows show again after a jump away from a bound.
                        imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;
                        if(currentYear <= restrictYearMin)
                        {
                            imgBackYears.Visibility = ViewStates.Invisible;
                            imgForwardYears.Visibility = ViewStates.Visible;
                        }                            
                    }
                });
            },
            currentYear,
            restrictYearMin,
            restrictYearMax).Show(activity.SupportFragmentManager, DialogEnterYear.TAG);
        }


        protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }
    }
}
