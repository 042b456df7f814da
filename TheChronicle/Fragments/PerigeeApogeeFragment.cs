/*
 * Shows a list of lunar perigee and apogee events for a span of years, with a year widget injected
 * into the activity toolbar and a settings panel that slides out from under the list. The radio
 * group and extreme-events checkbox only stage choices in static tmp fields. Settings_OnBtnClick
 * commits them to the live fields, saves them to shared preferences and rebuilds the list through
 * UpdatePerigeesApogeesListView. The back and forward arrows and the year dialog move currentYear
 * within restrictYearMin..restrictYearMax, shorten the span near the upper bound and hide an arrow
 * at a bound. OnCreateView wires the views and restores the preferences, OnResume fills the list,
 * OnPreDraw reopens the panel after a rotation, and OnDestroy removes the injected toolbar
 * content.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using TheChronicle.Helpers;
using static Android.Content.Context;
using static System.Math;
using AndroidX.Core.Content.Resources;
using static AstroModuleLibrary.MoonPerigeeApogee;

namespace TheChronicle.Fragments
{
    public class PerigeeApogeeFragment : AndroidX.Fragment.App.Fragment, ViewTreeObserver.IOnPreDrawListener
    {
        /// <summary>
        /// Set in OnCreateView. It is read by the static-free update path and the dialog callback
        /// for strings, threading and the fragment manager, so those run only after a view has been
        /// created.
        /// </summary>
        private static AppCompatActivity activity;

        private AndroidX.AppCompat.Widget.Toolbar mToolbar;
        private ListView mListView;
        private View header;
        /// <summary>
        /// Header row text, set to the event-type caption on every list rebuild.
        /// </summary>
        private static TextView txtTableHeader;
        private LinearLayout perigeeApogeeListContainer;

        // Year widget
        private static TextView txtPerigeesApogeesYears;
        private static ImageView imgBackYears;
        private static ImageView imgForwardYears;

        // Settings container
        private RadioGroup mSettingsRadioGroup;
        private RadioButton radioBtnPA;
        private RadioButton radioBtnPerigee;
        private RadioButton radioBtnApogee;
        private CheckBox checkBoxExtremeEvents;
        private static Button mSettingsBtnOk;
        /// <summary>
        /// Panel starts fully transparent and sits behind perigeeApogeeListContainer until
        /// ExpandSettingsBlock slides the container down and fades the panel in.
        /// </summary>
        private static LinearLayout settingsContainer;

        /// <summary>
        /// True while the panel is open, which is after an odd number of ExpandSettingsBlock calls;
        /// OnSaveInstanceState stores it as the expand flag.
        /// </summary>
        private bool mAnimatedDown;
        /// <summary>
        /// Set in the animation start handlers and cleared in the end handlers, so toggle requests
        /// during a running animation are ignored.
        /// </summary>
        private bool mIsAnimating;
        /// <summary>
        /// Number of years shown and the step the arrows move by: 100 for extreme events and 1
        /// otherwise, when set through the settings controls.
        /// </summary>
        private int rangeOfYears;
        private EventType showPerigeeApogeeType;
        private bool bShowExtremeEvents;

        /// <summary>
        /// tmp variables to save settings while settings animation is active
        /// </summary>
        private static EventType tmpShowEventType;
        /// <summary>
        /// Range staged by the settings controls; copied into rangeOfYears only when OK is pressed.
        /// </summary>
        private static int tmpRangeOfYears;
        /// <summary>
        /// Extreme flag staged only by the checkbox handler; the radio handler leaves it as it is.
        /// </summary>
        private static bool tmpExtremeEvents;

        /// <summary>
        /// Current years
        /// </summary>
        private int currentYear;

        /// <summary>
        /// Boolean flag, required for restore state when device is rotated
        /// </summary>
        private bool isExpandSettingsBlock;

        /// <summary>
        /// A key for save big settings block
        /// </summary>
        protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";

        /// <summary>
        /// The key for currentYear
        /// </summary>
        protected const string KEY_CURRENT_YEAR = "Current_year";

        /// <summary>
        /// Preference key whose stored value is one of the three KEY_PERIGEES* and KEY_APOGEES
        /// strings below. Its presence marks that settings were saved at least once.
        /// </summary>
        protected const string KEY_PERIGEES_APOGEES_SETTINGS = "Perigees_apogees_settings";
        protected const string KEY_PERIGEES_AND_APOGEES = "Show_perigees_apogees";
        protected const string KEY_PERIGEES = "Show_perigees";
        protected const string KEY_APOGEES = "Show_apogees";
        protected const string KEY_EXTREME_EVENTS = "Show_extreme_events";
        protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";

        /// <summary>
        /// Re-fetches the private preferences file on each access; reads and the editor all go
        /// through this property.
        /// </summary>
        private static ISharedPreferences GetUserPreferences => Application.Context.GetSharedPreferences("UserInfo_PerigeesApogees", FileCreationMode.Private);

        /// <summary>
        /// Max possible range for extreme events (+/- years)
        /// </summary>
        private int maxExtremeRangeYear = 100;

        /// <summary>
        /// Min possible range for other events (+/- years)
        /// </summary>
        private int minRangeForEvents = 1;

        /// <summary>
        /// Max possible year for moon perigee-apogee events;
        /// </summary>
        private int restrictYearMax = 3000;

        /// <summary>
        /// Min possible year for moon perigee-apogee events;
        /// </summary>
        private int restrictYearMin = -1999;

        /// <summary>
        /// Rows for the current span, replaced on each rebuild and handed to a new
        /// PerigeeApogeeAdapter.
        /// </summary>
        private List<Models.PerigeeApogeeInfoView.IMenuItemsType> mPerigeeApogeeItem = new List<Models.PerigeeApogeeInfoView.IMenuItemsType>();

        public PerigeeApogeeFragment()
        {
            // With a retained instance, fields such as currentYear and the settings survive
            // activity re-creation, while OnCreateView still runs again for the new activity.
            RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without a parent; the fragment manager attaches the returned view.
            var view = inflater.Inflate(Resource.Layout.fragment_listview_year_picker, null);

            // Needed so OnCreateOptionsMenu runs and the settings action reaches
            // OnOptionsItemSelected.
            HasOptionsMenu = true;

            activity = (AppCompatActivity)Activity;

            mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // Toolbar colour is resolved from resources and applied to the activity's shared
            // toolbar.
            mToolbar.SetBackgroundColor(new Android.Graphics.Color(ResourcesCompat.GetColor(Context.Resources, Resource.Color.toolbar_white, null)));
            var location = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);

            int layoutResource = Resource.Layout.custom_toolbar_year_picker;
            View dynamicContent = Activity.LayoutInflater.Inflate(layoutResource, location, false);

            // The inflated view is not yet a child, so IndexOfChild gives -1 and AddView with -1
            // appends it as the toolbar's last child.
            int index = location.IndexOfChild(dynamicContent);
            location.AddView(dynamicContent, index);

            mListView = view.FindViewById<ListView>(Resource.Id.perigeeApogeeList);

            header = Activity.LayoutInflater.Inflate(Resource.Layout.custom_list_item_2, null);
            txtTableHeader = header.FindViewById<TextView>(Resource.Id.textItem);

            perigeeApogeeListContainer = view.FindViewById<LinearLayout>(Resource.Id.perigeeApogeeListContainer);
            settingsContainer = view.FindViewById<LinearLayout>(Resource.Id.settings_container);

            // The year text and arrows belong to the toolbar content just added, so they are
            // looked up on the activity rather than on the fragment view, and only after AddView.
            txtPerigeesApogeesYears = Activity.FindViewById<TextView>(Resource.Id.txtPerigeesApogeesYears);
            imgBackYears = Activity.FindViewById<ImageView>(Resource.Id.imgBackYears);
            imgForwardYears = Activity.FindViewById<ImageView>(Resource.Id.imgForwardYears);

            mSettingsRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroupSettingOptions);
            radioBtnPA = view.FindViewById<RadioButton>(Resource.Id.radioButton_PerigeesAndApogees);
            radioBtnPerigee = view.FindViewById<RadioButton>(Resource.Id.radioButton_Perigees);
            radioBtnApogee = view.FindViewById<RadioButton>(Resource.Id.radioButton_Apogees);

            checkBoxExtremeEvents = view.FindViewById<CheckBox>(Resource.Id.checkBoxOptionS);

            mSettingsBtnOk = view.FindViewById<Button>(Resource.Id.settingsButtonOk);

            // On click Year Picker dialog
            txtPerigeesApogeesYears.Click += YearPicker_Click;

            checkBoxExtremeEvents.CheckedChange += ExtremeEvents_OnCheckedChange;

            imgBackYears.Click += BackInYears_Click;

            imgForwardYears.Click += ForwardInYears_Click;

            mSettingsBtnOk.Click += Settings_OnBtnClick;

            mSettingsRadioGroup.CheckedChange += OnCheckedChange;

            mListView.ItemClick += ListView_ItemClick;
            mListView.FastScrollEnabled = false;

            // Used once, to reopen the settings panel after layout, when the list and panel
            // heights are known.
            mListView.ViewTreeObserver.AddOnPreDrawListener(this);

            // Added before any adapter is set, so the header occupies list position 0 ahead of the
            // event rows.
            mListView.AddHeaderView(header);

            settingsContainer.Alpha = 0.0f;
            // Puts the list container above the settings panel so the panel stays covered until
            // the container is translated down.
            perigeeApogeeListContainer.BringToFront();

            // Loads event type, extreme flag and range before the list is first filled in
            // OnResume.
            RestoreCurrentSettingsForPerigeesApogees();

            if (savedInstanceState != null)
            {
                if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
                {
                    currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
                }
                if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
                {
                    isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);
                    if (isExpandSettingsBlock)
                    {
                        // Forces the open branch when OnPreDraw calls ExpandSettingsBlock, so the
                        // panel is reopened rather than closed after rotation.
                        mAnimatedDown = false;
                    }
                }
            }

            else
            {
                // Without saved state, the span starts at the current calendar year.
                currentYear = DateTime.Now.Year;
            }

            return view;
        }

        private void UpdatePerigeesApogeesListView(EventType eventType, int year, int range, bool bExtremeEvents)
        {
            // The caption uses currentYear, not the year argument; a range of 100 from 2024 reads
            // "2024 - 2124", and a range of 0 or 1 reads "2024".
            txtPerigeesApogeesYears.Text = range <= 1 ? currentYear.ToString() : currentYear.ToString() + " - " + (currentYear + range).ToString();

            // Plain and extreme variants share a caption and a radio button. Checking a button
            // that was not checked raises OnCheckedChange, which re-stages tmpShowEventType and
            // tmpRangeOfYears from it.
            switch (eventType)
            {
                case EventType.PerigeesAndApogees:
                case EventType.ExtremePerigeesAndApogees:
                    txtTableHeader.Text = activity.GetString(Resource.String.perigees_and_apogees_main_event_list);
                    radioBtnPA.Checked = true;
                    break;

                case EventType.ExtremePerigees:
                case EventType.Perigees:
                    txtTableHeader.Text = activity.GetString(Resource.String.perigees_main_event_list);
                    radioBtnPerigee.Checked = true;
                    break;

                case EventType.ExtremeApogees:
                case EventType.Apogees:
                    txtTableHeader.Text = activity.GetString(Resource.String.apogees_main_event_list);
                    radioBtnApogee.Checked = true;
                    break;
            }

            // The box is only ever checked here, never unchecked; a change fires
            // ExtremeEvents_OnCheckedChange and stages the extreme values.
            if (bExtremeEvents)
            {
                checkBoxExtremeEvents.Checked = true;
            }

            // Events for year through year + range of the given type are fetched, and a new
            // adapter is built each time instead of refreshing the old one.
            mPerigeeApogeeItem = Adapters.PerigeeApogeeListAdapter.GetLunarPerigeeApogee(activity, year, range, eventType);
            mListView.Adapter = new Adapters.PerigeeApogeeAdapter(activity, mPerigeeApogeeItem);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The settings action toggles the panel; the same action closes it when it is open.
            if (item.ItemId == Resource.Id.action_settings)
            {
                ExpandSettingsBlock();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Year picker dialog
        /// </summary>
        private void YearPicker_Click(object sender, EventArgs e)
        {
            // The dialog gets the current year and both limits, and returns the chosen year
            // through the delegate.
            var dialog = DialogFragments.DialogEnterYear.NewInstance(
                delegate (int _currentYear)
                {
                    // UI work is posted to the UI thread, because the callback updates views and
                    // fields.
                    activity.RunOnUiThread(()=>
                    {
                        currentYear = _currentYear;

                        // Span is clipped at the upper bound; with max 3000, choosing 2950 with
                        // range 100 gives 3050 >= 3000, so range 50 lists 2950 - 3000.
                        if (currentYear + rangeOfYears >= restrictYearMax)
                        {
                            // A year at or past the bound lists a single year, for example 3000
                            // with range 1.
                            if (currentYear >= restrictYearMax)
                            {
                                UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, 1, bShowExtremeEvents);
                            }
                            else
                            {
                                // Here currentYear is below the bound, so the difference is
                                // already positive.
                                var rangeToNextYearMax = Abs(restrictYearMax - currentYear);
                                UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeToNextYearMax, bShowExtremeEvents);
                            }
                            imgForwardYears.Visibility = ViewStates.Invisible;
                            imgBackYears.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeOfYears, bShowExtremeEvents);
                            // Both arrows show again after a jump away from a bound.
                            imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;

                            // At or below the lower bound only the forward arrow remains.
                            if (currentYear <= restrictYearMin)
                            {
                                imgBackYears.Visibility = ViewStates.Invisible;
                                imgForwardYears.Visibility = ViewStates.Visible;
                            }
                        }
                    });
                    
                }, currentYear, restrictYearMin, restrictYearMax);

            dialog.Show(activity.SupportFragmentManager, DialogFragments.DialogEnterYear.TAG);
        }

        /// <summary>
        /// To select active perigee/apogee radio button
        /// </summary>
        private void OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            // Combines the chosen button with the checkbox's current state into one of six event
            // types.
            switch (e.CheckedId)
            {
                case Resource.Id.radioButton_PerigeesAndApogees:
                    if (checkBoxExtremeEvents.Checked) tmpShowEventType = EventType.ExtremePerigeesAndApogees;
                    else tmpShowEventType = EventType.PerigeesAndApogees;
                    break;

                case Resource.Id.radioButton_Perigees:
                    if (checkBoxExtremeEvents.Checked) tmpShowEventType = EventType.ExtremePerigees;
                    else tmpShowEventType = EventType.Perigees;
                    break;

                case Resource.Id.radioButton_Apogees:
                    if (checkBoxExtremeEvents.Checked) tmpShowEventType = EventType.ExtremeApogees;
                    else tmpShowEventType = EventType.Apogees;
                    break;
            }

            // The range follows the checkbox: 100 years for extreme events, 1 otherwise.
            if (checkBoxExtremeEvents.Checked)
            {
                tmpRangeOfYears = maxExtremeRangeYear;
            }
            else
            {
                tmpRangeOfYears = minRangeForEvents;
            }
        }

        /// <summary>
        /// When user checked/unchecked extreme events checkbox
        /// </summary>
        private void ExtremeEvents_OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Same mapping as OnCheckedChange, driven from the checkbox. When neither perigees nor
            // apogees is checked, it falls back to the combined type.
            if (e.IsChecked)
            {
                tmpShowEventType = radioBtnPerigee.Checked ? EventType.ExtremePerigees : radioBtnApogee.Checked ? EventType.ExtremeApogees : EventType.ExtremePerigeesAndApogees;
                tmpRangeOfYears = maxExtremeRangeYear;
                tmpExtremeEvents = true;
            }
            else
            {
                tmpShowEventType = radioBtnPerigee.Checked ? EventType.Perigees : radioBtnApogee.Checked ? EventType.Apogees : EventType.PerigeesAndApogees;
                tmpRangeOfYears = minRangeForEvents;
                tmpExtremeEvents = false;
            }
        }

        /// <summary>
        /// Open/close settings block
        /// </summary>
        private bool ExpandSettingsBlock()
        {
            // Made visible before the height is read, since the slide distance is the panel's
            // height.
            settingsContainer.Visibility = ViewStates.Visible;
            // Repeated requests during an animation are swallowed, and the open/closed state is
            // not flipped.
            if (mIsAnimating)
            {
                return true;
            }

            if (!mAnimatedDown)
            {
                // Opening: the list's target height is its height minus the panel height, for
                // example 1200 - 300 = 900, over 500 ms.
                MyAnimation animation = new MyAnimation(mListView, mListView.Height - settingsContainer.Height);
                animation.Duration = 500;
                mListView.StartAnimation(animation);
                animation.AnimationStart += anim_AnimationStartDown;
                animation.AnimationEnd += anim_AnimationEndDown;

                // The list container moves down by the panel height, uncovering the panel beneath
                // it.
                perigeeApogeeListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();
            }
            else
            {
                // Closing reverses both moves: the list's target height grows by the panel height,
                // and the container moves back up.
                MyAnimation animation = new MyAnimation(mListView, mListView.Height + settingsContainer.Height);
                animation.Duration = 500;
                mListView.StartAnimation(animation);
                animation.AnimationStart += anim_AnimationStartUp;
                animation.AnimationEnd += anim_AnimationEndUp;

                perigeeApogeeListContainer.Animate().TranslationYBy(-settingsContainer.Height).SetDuration(500).Start();
            }

            // Flipped right after the animations start, so the next call takes the other branch.
            mAnimatedDown = !mAnimatedDown;
            return true;
        }

        private void anim_AnimationEndUp(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
            // Drops focus left in the panel's controls once it is hidden.
            settingsContainer.ClearFocus();
        }

        private void anim_AnimationEndDown(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
        }

        private void anim_AnimationStartDown(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // Relative fade from 0 to 1 over the same 500 ms as the slide.
            settingsContainer.Animate().AlphaBy(1.0f).SetDuration(500).Start();
        }

        private void anim_AnimationStartUp(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // Relative fade back to 0, over 300 ms so it finishes before the 500 ms slide.
            settingsContainer.Animate().AlphaBy(-1.0f).SetDuration(300).Start();
        }

        /// <summary>
        /// Gets the user's current settings views.
        /// </summary>
        private void RestoreCurrentSettingsForPerigeesApogees()
        {
            // Without the saved type key, only the range is set, to 1, and event type and extreme
            // flag keep their current values.
            if (GetUserPreferences.Contains(KEY_PERIGEES_APOGEES_SETTINGS))
            {
                bShowExtremeEvents = GetUserPreferences.GetBoolean(KEY_EXTREME_EVENTS, false);

                // The stored value is compared with the key-name constants that
                // SaveCurrentSettingsForPerigeesApogees writes.
                var str = GetUserPreferences.GetString(KEY_PERIGEES_APOGEES_SETTINGS, null);
                // The stored type has no extreme variant, so the extreme flag chooses between the
                // plain and Extreme enum values.
                if (bShowExtremeEvents)
                {
                    if (str == KEY_PERIGEES) showPerigeeApogeeType = EventType.ExtremePerigees;
                    else if (str == KEY_APOGEES) showPerigeeApogeeType = EventType.ExtremeApogees;
                    else showPerigeeApogeeType = EventType.ExtremePerigeesAndApogees;
                }
                else
                {
                    if (str == KEY_PERIGEES) showPerigeeApogeeType = EventType.Perigees;
                    else if (str == KEY_APOGEES) showPerigeeApogeeType = EventType.Apogees;
                }

                // Falls back to 0 if the type key exists but the range key does not.
                rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);
            }

            else
            {
                rangeOfYears = minRangeForEvents;
            }
        }

        /// <summary>
        /// Save settings
        /// </summary>
        private static void SaveCurrentSettingsForPerigeesApogees(EventType type, int range, bool bExtremeEvents)
        {
            var pref = GetUserPreferences.Edit();

            // Extreme and plain variants map to the same string, and the extreme state goes into
            // its own boolean key for Restore to recombine.
            switch (type)
            {
                case EventType.PerigeesAndApogees:
                case EventType.ExtremePerigeesAndApogees:
                    pref.PutString(KEY_PERIGEES_APOGEES_SETTINGS, KEY_PERIGEES_AND_APOGEES);
                    break;

                case EventType.Perigees:
                case EventType.ExtremePerigees:
                    pref.PutString(KEY_PERIGEES_APOGEES_SETTINGS, KEY_PERIGEES);
                    break;

                case EventType.Apogees:
                case EventType.ExtremeApogees:
                    pref.PutString(KEY_PERIGEES_APOGEES_SETTINGS, KEY_APOGEES);
                    break;
            }

            pref.PutBoolean(KEY_EXTREME_EVENTS, bExtremeEvents);

            pref.PutInt(KEY_RANGE_OF_YEARS, range);
            // Apply updates the in-memory preferences at once and writes to disk asynchronously.
            pref.Apply();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.menu_base, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Fills the list every time the screen returns to the foreground, using the current
            // year and settings.
            // Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
            // ForwardInYears_Click does, so a resume or a rotation does not list past it.
            if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
            // With max 3000, currentYear 2950 and range 100 gives Min(100, Max(1, 50)) = 50, and
            // currentYear 3000 gives Max(1, 0) = 1, so at least one year is listed.
            UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, Min(rangeOfYears, Max(1, restrictYearMax - currentYear)), bShowExtremeEvents);
        }

        /// <summary>
        /// Save state during rotation
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(KEY_CURRENT_YEAR, currentYear);
            // The open/closed state is saved, and OnCreateView reads it back as
            // isExpandSettingsBlock.
            outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, mAnimatedDown);

            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Removes the toolbar content that OnCreateView appended, found by its container id on
            // the activity.
            var location = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
            var toolbar_container = Activity.FindViewById<LinearLayout>(Resource.Id.perigeeApogeeToolbarContainer);
            location.RemoveView(toolbar_container);
            
            base.OnDestroy();
        }

        public bool OnPreDraw()
        {
            // Unregisters itself so the reopen runs once per OnCreateView, on the first frame
            // after layout.
            mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);
            if (isExpandSettingsBlock)
            {
                ExpandSettingsBlock();
            }

            // Returning true lets the pending frame draw.
            return true;
        }

        private void Settings_OnBtnClick(object sender, EventArgs e)
        {
            // The OK button sits in the open panel, so this call closes it before the staged
            // values are applied.
            ExpandSettingsBlock();
            // Staged values become live, then are saved, so the next Restore reproduces them.
            showPerigeeApogeeType = tmpShowEventType;
            rangeOfYears = tmpRangeOfYears;
            bShowExtremeEvents = tmpExtremeEvents;

            SaveCurrentSettingsForPerigeesApogees(showPerigeeApogeeType, rangeOfYears, bShowExtremeEvents);

            // Same upper-bound clipping as the year dialog; with currentYear 2990 and range 100,
            // the list covers 2990 - 3000 and forward is hidden.
            if (currentYear + rangeOfYears >= restrictYearMax)
            {
                if (currentYear >= restrictYearMax)
                {
                    UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, 1, bShowExtremeEvents);
                }
                else
                {
                    var rangeToNextYearMax = Abs(restrictYearMax - currentYear);
                    UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeToNextYearMax, bShowExtremeEvents);
                }

                imgForwardYears.Visibility = ViewStates.Invisible;
                imgBackYears.Visibility = ViewStates.Visible;
            }
            else
            {
                UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeOfYears, bShowExtremeEvents);
                
                // Only the lower-bound case adjusts arrows here; otherwise arrow visibility is
                // left as it was.
                if (currentYear <= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Invisible;
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
        }

        private void BackInYears_Click(object sender, EventArgs e)
        {
            // Steps back by the span; with range 100, currentYear -1950 becomes -2050, which is
            // clamped below to -1999 and hides the back arrow.
            currentYear -= rangeOfYears;

            if (currentYear <= restrictYearMin)
            {
                currentYear = restrictYearMin;
                imgBackYears.Visibility = ViewStates.Invisible;
            }
            else if (currentYear + rangeOfYears <= restrictYearMax)
            {
                imgForwardYears.Visibility = ViewStates.Visible;
            }

            UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeOfYears, bShowExtremeEvents);
        }

        private void ForwardInYears_Click(object sender, EventArgs e)
        {
            // Steps forward by the span; with range 100, 2850 becomes 2950, and 2950 + 100 > 3000
            // hides the forward arrow.
            currentYear += rangeOfYears;

            if (currentYear + rangeOfYears > restrictYearMax)
            {
                imgForwardYears.Visibility = ViewStates.Invisible;
                // With range 1, 2999 steps to 3000, which is clamped and listed as the single year
                // 3000.
                if (currentYear >= restrictYearMax)
                {
                    currentYear = restrictYearMax;
                    UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, 1, bShowExtremeEvents);
                }
                else
                {
                    // Remaining years up to the bound, for example 3000 - 2950 = 50, so the list
                    // ends at 3000.
                    var nextYearMax = restrictYearMax - currentYear;
                    UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, nextYearMax, bShowExtremeEvents);
                }
            }
            else
            {
                // The back arrow is shown again once a step back would stay at or above the lower
                // bound.
                if (currentYear - rangeOfYears >= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Visible;
                }

                UpdatePerigeesApogeesListView(showPerigeeApogeeType, currentYear, rangeOfYears, bShowExtremeEvents);
            }
        }

        protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {  
        }
    }
}
