/*
 * Lists apogee–syzygy events from ApogeeSyzygyListAdapter.GetMicroMoons for a span of years
 * starting at currentYear, with a settings block that slides down over the list to choose the
 * lunation type and span length. Choices made in the block are held in the tmp fields and only
 * copied into lunationType and rangeOfYears, and saved to shared preferences, when OK is pressed.
 * The year picker, the arrows and OK each move or resize the span, keep it inside
 * restrictYearMin..restrictYearMax, hide the arrow that would cross a bound and rebuild the list.
 * OnCreateView restores settings and year, OnResume builds the list, and OnPreDraw reopens the
 * block after the first layout.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content.Resources;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AstroModuleLibrary;
using System;
using System.Collections.Generic;
using System.Runtime;
using TheChronicle.Adapters;
using TheChronicle.DataAccessNative;
using TheChronicle.DialogFragments;
using TheChronicle.Helpers;
using TheChronicle.Models;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using LuntionFlags = AstroModuleLibrary.MoonPerigeeSyzygy.LuntionFlags;

namespace TheChronicle.Fragments
{
    public class ApogeeSyzygyFragment : Fragment, ViewTreeObserver.IOnPreDrawListener
    {

        #region Constants
        /// <summary>
        /// Bundle keys for instance state; the other keys name shared-preference entries and the
        /// strings stored in them.
        /// </summary>
        protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";
        protected const string KEY_CURRENT_YEAR = "Current_year";
        protected const string KEY_APOGEE_SYZYGY_SETTINGS = "Apogee_syzygy_settings";
        protected const string KEY_NEW_MOON_AND_FULL_MOON = "Show_new_moon_and_full_moon";
        protected const string KEY_NEW_MOON = "Show_new_moon";
        protected const string KEY_FULL_MOON = "Show_full_moon";
        protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";

        /// <summary>
        /// Looks up the preferences file on every access, so each read or edit goes through a fresh
        /// lookup.
        /// </summary>
        private static ISharedPreferences GetUserPreferences => global::Android.App.Application.Context.GetSharedPreferences("UserInfo_ApogeeSyzygy", FileCreationMode.Private);
        #endregion

        #region Fields
        /// <summary>
        /// Static, so this and the other static view fields are shared by every instance of the
        /// fragment and hold whatever the latest OnCreateView found.
        /// </summary>
        private static AppCompatActivity activity;
        private Toolbar mToolbar;
        private ListView mListView;
        private View header;
        private static TextView txtTableHeader;
        private LinearLayout apogeeSyzygyListContainer;

        // First container
        private static TextView txtApogeeSyzygyYears;
        private static ImageView imgBackYears;
        private static ImageView imgForwardYears;

        // Second container
        private RadioGroup mSettingsLunationRadioGroup;
        private RadioButton radioBtn_NM_FM;
        private RadioButton radioBtnNM;
        private RadioButton radioBtnFM;
        private static Spinner mSpinner;
        private static ArrayAdapter mSpinnerAdapter;
        private static Button mSettingsBtnOk;

        // Dropdown container
        private static LinearLayout settingsContainer;

        /// <summary>
        /// mAnimatedDown is true while the settings block is shown; mIsAnimating is set on an
        /// animation's start and cleared on its end, so toggles are ignored mid-slide.
        /// </summary>
        private bool mAnimatedDown, mIsAnimating;

        /// <summary>
        /// lunationType is the applied setting used to build the list; tmpLunationType follows the
        /// radio group and is copied over only on OK.
        /// </summary>
        private LuntionFlags lunationType = LuntionFlags.FULL_MOON;
        private static LuntionFlags tmpLunationType = LuntionFlags.FULL_MOON;

        private List<ApogeSyzygyInfoView.IMenuItemsType> mApogeeSyzygyItem = new List<ApogeSyzygyInfoView.IMenuItemsType>();

        /// <summary>
        /// Spinner entries; the selected one is parsed back into tmpRangeOfYears, and
        /// ExpandSettingsBlock finds the applied range among them by its string form.
        /// </summary>
        private string[] spinnerRangeOfYears = { "1", "5", "10", "20", "50" };
        private static int tmpRangeOfYears;
        private int rangeOfYears = 5;
        private int currentYear;

        private bool isExpandSettingsBlock;

        /// <summary>
        /// Inclusive year bounds used for clamping and passed to the year dialog.
        /// </summary>
        private int restrictYearMax = 3000;
        private int restrictYearMin = -1999;
        #endregion

        #region Constructor
        public ApogeeSyzygyFragment() : base()
        {
            RetainInstance = true;
        }
        #endregion
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        #region Create System Menus

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_apogee_syzygy, null);
            HasOptionsMenu = true;

            activity = (AppCompatActivity)Activity;

            mToolbar = activity.FindViewById<Toolbar>(Resource.Id.toolbar);
            
            // Set previous background color of menu
            mToolbar.SetBackgroundColor(new global::Android.Graphics.Color(ResourcesCompat.GetColor(Context.Resources, Resource.Color.colorTempPrimary, null)));

            // Dynamic panel of menu
            var parent = (ViewGroup)activity.FindViewById(Resource.Id.toolbar);
            var childLayoutId = Resource.Layout.menu_base_panel_above_toolbar;
            // The panel is inflated with the toolbar as layout parent but not attached by the
            // inflater; IndexOfChild returns -1 for a view that is not yet a child, and AddView
            // with -1 appends it at the end.
            var child = activity.LayoutInflater.Inflate(childLayoutId, parent, false);
            var index = parent.IndexOfChild(child);
            parent.AddView(child, index);

            // Set UI
            mListView = view.FindViewById<ListView>(Resource.Id.apogee_syzygy_list_view);
            header = activity.LayoutInflater.Inflate(Resource.Layout.paralax_apogee_syzygy_header, null);
            txtTableHeader = header.FindViewById<TextView>(Resource.Id.apogee_syzygy_header);
            apogeeSyzygyListContainer = view.FindViewById<LinearLayout>(Resource.Id.list_view_id_container);
            settingsContainer = view.FindViewById<LinearLayout>(Resource.Id.apogee_syzygy_settings_container);

            // Include layout
            txtApogeeSyzygyYears = activity.FindViewById<TextView>(Resource.Id.txt_enter_year);
            // These views are found through the activity's hierarchy rather than through view, so
            // the lookup comes after the panel is attached.
            imgBackYears = activity.FindViewById<ImageView>(Resource.Id.imgBackInYears);
            imgForwardYears = activity.FindViewById<ImageView>(Resource.Id.imgForwardInYears);

            mSettingsLunationRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.settings_lunation_group);
            radioBtn_NM_FM = view.FindViewById<RadioButton>(Resource.Id.lunation_togle_btn_nm_fm);
            radioBtnNM = view.FindViewById<RadioButton>(Resource.Id.lunation_togle_btn_nm);
            radioBtnFM = view.FindViewById<RadioButton>(Resource.Id.lunation_togle_btn_fm);

            mSpinner = view.FindViewById<Spinner>(Resource.Id.spinner_years_to_show);

            mSettingsBtnOk = view.FindViewById<Button>(Resource.Id.apogee_syzygy_settings_ok_btn);


            // Event listener
            txtApogeeSyzygyYears.Click += YearPicker_Click;
            imgBackYears.Click += BackInYears_Click;
            imgForwardYears.Click += ForwardInYears_Click;

            #region Settings Menu
            mSettingsBtnOk.Click += Settings_OnBtnClick;
            // The radio group only changes the pending tmpLunationType; nothing is rebuilt until
            // OK.
            mSettingsLunationRadioGroup.CheckedChange += Lunation_OnCheckedChange;

            // Spinner select range of years to show
            mSpinnerAdapter = new ArrayAdapter<string>(activity, Resource.Layout.custom_spinner, spinnerRangeOfYears);
            mSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            mSpinner.Adapter = mSpinnerAdapter;
            mSpinner.ItemSelected += OnSpinnerItemSelected;

            #endregion

            // Show all list item of Apogei and Syzygy to ListView
            mListView.ItemClick += ListView_ItemClick;
            mListView.FastScrollEnabled = true;
            // The fragment itself is the listener; OnPreDraw removes it again after its single
            // call.
            mListView.ViewTreeObserver.AddOnPreDrawListener(this);

            // Set header to ListView
            mListView.AddHeaderView(header);

            // Transparent for settings container
            settingsContainer.Alpha = 0;

            // Bring list view to front, because settings container has been hidden underneath
            apogeeSyzygyListContainer.BringToFront();

            
            // Restore user's settings from SharedPreference
            RestoreCurrentSettingsForApogeesSyzygy();

            // On re-creation the saved year wins over today's year, and an open settings block is
            // reopened later in OnPreDraw rather than here, because heights are not known before
            // layout.
            if (savedInstanceState != null)
            {
                // Get current in year
                if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
                {
                    currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
                }

                // Check state of expanding settings block.
                if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
                {
                    isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);
                    if (isExpandSettingsBlock)
                    {
                        // ExpandSettingsBlock flips this flag, so false makes the OnPreDraw call
                        // take the slide-down branch.
                        mAnimatedDown = false;
                    }
                }
            }
            else
            {
                var now = DateTime.Now;
                currentYear = now.Year;
            }

            return view;
        }
        #endregion

        private void UpdateApogeesSyzygyListView(LuntionFlags lunation, int year, int range)
        {
            // The label reads the currentYear field, not year; every caller passes currentYear.
            // With 2024 and range 5 it shows "2024 - 2029", with range 1 just "2024".
            txtApogeeSyzygyYears.Text = (range <= 1) ? $"{currentYear}" : $"{currentYear} - {currentYear + range}";

            var isNMTogether = false;

            switch (lunation)
            {
                case LuntionFlags.NEW_MOON_AND_FULL_MOON:
                    txtTableHeader.Text = activity.GetString(Resource.String.apogee_syzygy_table_both);
                    // Checking the matching radio button makes the group's CheckedChange handler
                    // set tmpLunationType as well, so the pending type starts from the applied
                    // one.
                    radioBtn_NM_FM.Checked = true;
                    isNMTogether = true;
                    break;
                case LuntionFlags.NEW_MOON:
                    txtTableHeader.Text = activity.GetString(Resource.String.apogee_syzygy_table_nm);
                    radioBtnNM.Checked = true;
                    break;
                case LuntionFlags.FULL_MOON:
                default:
                    txtTableHeader.Text = activity.GetString(Resource.String.aooge_syzygy_table_fm);
                    radioBtnFM.Checked = true;
                    break;
            }

            // isNMTogether is true only for the combined new-and-full-moon case and tells the
            // adapter which layout to use for both phases.
            mApogeeSyzygyItem = ApogeeSyzygyListAdapter.GetMicroMoons(activity, year, range, lunation);
            mListView.Adapter = new ApogeeSyzygyAdapter(activity, mApogeeSyzygyItem, isNMTogether); 
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_settings)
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
                case Resource.Id.lunation_togle_btn_nm_fm:
                    tmpLunationType = LuntionFlags.NEW_MOON_AND_FULL_MOON;
                    break;
                case Resource.Id.lunation_togle_btn_nm:
                    tmpLunationType = LuntionFlags.NEW_MOON;
                    break;
                case Resource.Id.lunation_togle_btn_fm:
                    tmpLunationType = LuntionFlags.FULL_MOON;
                    break;
                default:
                    break;
            }
        }

        private void YearPicker_Click(object sender, EventArgs e)
        {
            // The dialog reports the chosen year through this callback, and the update is
            // marshalled onto the UI thread before views are touched.
            var enterYear = DialogEnterYear.NewInstance(delegate (int _currentYear)
            {
                activity.RunOnUiThread(delegate ()
                {
                    currentYear = _currentYear;

                    // With restrictYearMax 3000, year 2997 and range 5: 2997 + 5 ≥ 3000, so the
                    // span is cut to 3 and lists 2997–3000; a year of 3000 or more gets a range of
                    // 1.
                    if (currentYear + rangeOfYears >= restrictYearMax)
                    {
                        if (currentYear >= restrictYearMax)
                        {
                            UpdateApogeesSyzygyListView(lunationType, currentYear, 1);
                        }
                        else
                        {
                            int fitRange = Math.Abs(restrictYearMax - currentYear);
                            UpdateApogeesSyzygyListView(lunationType, currentYear, fitRange);
                        }
                        imgForwardYears.Visibility = ViewStates.Invisible;
                        imgBackYears.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        UpdateApogeesSyzygyListView(lunationType, currentYear, rangeOfYears);
                        // Both arrows show again after a jump away from a bound.
                        imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;
                        if (currentYear <= restrictYearMin)
                        {
                            imgBackYears.Visibility = ViewStates.Invisible;
                            imgForwardYears.Visibility = ViewStates.Visible;
                        }
                    }
                });
            }, currentYear, restrictYearMin, restrictYearMax);
            enterYear.Show(activity.SupportFragmentManager, DialogEnterYear.TAG);
        }
        private void OnSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = sender as Spinner;
            try
            {
                // Every entry is a digit string, so a FormatException leaves the previous pending
                // range unchanged.
                tmpRangeOfYears = int.Parse(spinner.GetItemAtPosition(e.Position).ToString());
            }
            catch (FormatException)
            {

            }
        }

        private bool ExpandSettingsBlock()
        {
            // The container is made visible before any early return so it can take part in the
            // slide; its alpha is what hides it when collapsed.
            settingsContainer.Visibility = ViewStates.Visible;

            // Returns without toggling while a slide is running, so mAnimatedDown stays in step
            // with what is on screen.
            if (mIsAnimating)   // Wait until animation has stopped
            {
                return true;
            }

            if (!mAnimatedDown)
            {
                // Opening passes MyAnimation the list with a target of its current height minus
                // the settings block's height, while the list container is shifted down by that
                // height; both run for 500 ms.
                var anim = new MyAnimation(mListView, mListView.Height - settingsContainer.Height);
                anim.Duration = 500;
                mListView.StartAnimation(anim);

                // Handlers are attached after StartAnimation; a view animation starts on the
                // view's next draw, so the start event is still delivered.
                anim.AnimationStart += anim_AnimationStartDown;
                anim.AnimationEnd += anim_AnimationEndDown;

                // Move container with lists down, below settings block
                apogeeSyzygyListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();

                var defaultValue = rangeOfYears.ToString();
                var positionDefaultValue = mSpinnerAdapter.GetPosition(defaultValue);
                // The spinner is reset to the applied range each time the block opens, so a range
                // picked but not confirmed earlier is dropped.
                mSpinner.SetSelection(positionDefaultValue);
            }
            else
            {
                // Closing reverses the open step: the list's target height grows by the settings
                // height and the container moves back up by it.
                var anim = new MyAnimation(mListView, mListView.Height + settingsContainer.Height);
                anim.Duration = 500;
                mListView.StartAnimation(anim);
                anim.AnimationStart += anim_AnimationStartUp;
                anim.AnimationEnd += anim_AnimationEndUp;

                // Move container with lists up
                apogeeSyzygyListContainer.Animate().TranslationYBy(-settingsContainer.Height).SetDuration(500).Start();
            }
            // Flipped after the animations start; callers rely on this flag to know which
            // direction the next call takes.
            mAnimatedDown = !mAnimatedDown;
            return true;
        }

        private void anim_AnimationEndUp(object sender, Animation.AnimationEndEventArgs e)
        {
            // Collapsing also clears focus from the settings block.
            mIsAnimating = false;
            settingsContainer.ClearFocus();
        }

        private void anim_AnimationEndDown(object sender, Animation.AnimationEndEventArgs e)
        {
            mIsAnimating = false;
        }

        private void anim_AnimationStartDown(object sender, Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            // Alpha starts at 0, so AlphaBy(1) fades the block fully in; the closing fade uses -1
            // over a shorter 300 ms.
            settingsContainer.Animate().AlphaBy(1).SetDuration(500).Start();
        }

        private void anim_AnimationStartUp(object sender, Animation.AnimationStartEventArgs e)
        {
            mIsAnimating = true;
            settingsContainer.Animate().AlphaBy(-1).SetDuration(300).Start();
        }

        #region SharedPrefernces
        private void RestoreCurrentSettingsForApogeesSyzygy()
        {
            // Settings are read only if the type entry exists; any stored string other than the
            // new-moon and full-moon keys falls back to both phases.
            if (GetUserPreferences.Contains(KEY_APOGEE_SYZYGY_SETTINGS))
            {
                var setting = GetUserPreferences.GetString(KEY_APOGEE_SYZYGY_SETTINGS, null);
                if (setting == KEY_NEW_MOON)
                {
                    lunationType = LuntionFlags.NEW_MOON;
                }
                else if (setting == KEY_FULL_MOON)
                {
                    lunationType = LuntionFlags.FULL_MOON;
                }
                else
                {
                    lunationType = LuntionFlags.NEW_MOON_AND_FULL_MOON;
                }
                
                // The range is read only inside this branch, so without saved settings the field
                // keeps its initial 5.
                rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);
            }
        }
        // Save datasets for ApogeesSyzygy
        private static void SaveCurrentSettingsForApogeesSyzygy(LuntionFlags mLunationType, int range)
        {
            // Writes the type key and the range together; Apply commits them asynchronously.
            var mEditor = GetUserPreferences.Edit();

            switch(mLunationType)
            {
                case LuntionFlags.NEW_MOON_AND_FULL_MOON:
                    mEditor.PutString(KEY_APOGEE_SYZYGY_SETTINGS, KEY_NEW_MOON_AND_FULL_MOON);
                    break;
                case LuntionFlags.NEW_MOON:
                    mEditor.PutString(KEY_APOGEE_SYZYGY_SETTINGS, KEY_NEW_MOON);
                    break;
                case LuntionFlags.FULL_MOON:
                    mEditor.PutString(KEY_APOGEE_SYZYGY_SETTINGS, KEY_FULL_MOON);
                    break;
            }
            mEditor.PutInt(KEY_RANGE_OF_YEARS, range);
            mEditor.Apply();
        }
        #endregion

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.menu_settings, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Rebuilds the list on every resume from the applied settings, after OnCreateView has
            // restored them.
            // Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
            // ForwardInYears_Click does, so a resume or a rotation does not list past it.
            if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
            UpdateApogeesSyzygyListView(lunationType, currentYear, Math.Min(rangeOfYears, Math.Max(1, restrictYearMax - currentYear)));
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // mAnimatedDown is stored as the expand flag and read back into isExpandSettingsBlock
            // by OnCreateView.
            outState.PutInt(KEY_CURRENT_YEAR, currentYear);
            outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, mAnimatedDown);
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            // Remove dynamic view panel of menu
            var parent = (ViewGroup)activity.FindViewById(Resource.Id.toolbar);
            // Removes the panel added to the toolbar in OnCreateView, so re-creating the fragment
            // does not stack a second one.
            var child = activity.FindViewById<LinearLayout>(Resource.Id.menu_base_panel_above_toolbar);
            parent.RemoveView(child);
            base.OnDestroy();
        }

        public bool OnPreDraw()
        {
            // Runs once: the listener is removed first, then the block is reopened now that the
            // list and settings heights used by the animation are measured.
            mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);
            if(isExpandSettingsBlock)
            {
                ExpandSettingsBlock();
            }
            
            // Returning true lets the current frame draw.
            return true;
        }

        #region OnClick events
        private void Settings_OnBtnClick(object sender, EventArgs e)
        {
            // OK is inside the open block, so this call slides it closed before the pending
            // choices are applied.
            ExpandSettingsBlock();
            lunationType = tmpLunationType;                         // Set current type from temporary
            rangeOfYears = tmpRangeOfYears;                         // Set current range from temporary
            // Saving happens before the list rebuild, so the stored settings match what is about
            // to be shown.
            SaveCurrentSettingsForApogeesSyzygy(lunationType, rangeOfYears);

            // Same clamping as the year picker: with year 2990 and a newly applied range of 20,
            // the span is cut to 10 and lists 2990–3000 with the forward arrow hidden.
            if (currentYear + rangeOfYears >= restrictYearMax)
            {
                if (currentYear >= restrictYearMax)
                {
                    UpdateApogeesSyzygyListView(lunationType, currentYear, 1);
                }
                else
                {
                    int fitRange = Math.Abs(restrictYearMax - currentYear);
                    UpdateApogeesSyzygyListView(lunationType, currentYear, fitRange);
                }
                imgForwardYears.Visibility = ViewStates.Invisible;
                imgBackYears.Visibility = ViewStates.Visible;
            }
            else
            {
                UpdateApogeesSyzygyListView(lunationType, currentYear, rangeOfYears);
                if (currentYear <= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Invisible;
                    imgForwardYears.Visibility = ViewStates.Visible;
                }
            }
            
        }

        private void BackInYears_Click(object sender, EventArgs e)
        {
            // Steps back by one full span. With rangeOfYears 5, year -1995 becomes -2000, is
            // clamped to -1999 and the back arrow is hidden.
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
            UpdateApogeesSyzygyListView(lunationType, currentYear, rangeOfYears);
        }

        private void ForwardInYears_Click(object sender, EventArgs e)
        {
            // With range 5, 2990 moves to 2995 and 2995–3000 still fits; the next press reaches
            // 3000, hides the forward arrow and lists only that year. From 2993 the press gives
            // 2998 and a range cut to 2.
            currentYear += rangeOfYears;

            if (currentYear + rangeOfYears > restrictYearMax)
            {
                imgForwardYears.Visibility = ViewStates.Invisible;
                if (currentYear >= restrictYearMax)
                {
                    currentYear = restrictYearMax;
                    UpdateApogeesSyzygyListView(lunationType, currentYear, 1);
                }
                else
                {
                    int fitRange = restrictYearMax - currentYear;
                    UpdateApogeesSyzygyListView(lunationType, currentYear, fitRange);
                }
            }
            else
            {
                // The back arrow is shown again only when stepping back a full span would stay at
                // or above restrictYearMin.
                if (currentYear - rangeOfYears >= restrictYearMin)
                {
                    imgBackYears.Visibility = ViewStates.Visible;
                }
                UpdateApogeesSyzygyListView(lunationType, currentYear, rangeOfYears);
            }
        }

        protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Nothing to do
        }
        #endregion
    }
}
