/*
 * Shows a Chinese New Year list for a span of Gregorian years starting at currentYear, with arrow
 * buttons and a year-picker dialog to move the span, and a slide-down settings block to choose the
 * time-zone basis and the span length. Choices in the settings block are held in static tmp fields
 * and take effect only when OK copies them into the committed fields and saves them to shared
 * preferences. Every list refresh goes through UpdateChinesNewYearListView, and every caller first
 * clamps the span so that it ends at or before restrictYearTo. The settings block's open state
 * survives recreation through the saved bundle and a one-shot pre-draw listener.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using Java.Interop;
using TheChronicle.Adapters;
using TheChronicle.Helpers;
using TheChronicle.Models;
using TheChronicle.DialogFragments;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace TheChronicle.Fragments
{
	/// <summary>
	/// Implements IOnPreDrawListener so that it can reopen the settings block once the list has
	/// been laid out and its height is known.
	/// </summary>
	internal class ChineseCalendarFragment : AndroidX.Fragment.App.Fragment, ViewTreeObserver.IOnPreDrawListener
	{

		/// <summary>
		/// Static so that the static ShowDialogAboutMoonInfo_OnClick can reach the fragment
		/// manager. It is reassigned on each OnCreateView.
		/// </summary>
		private static AppCompatActivity activity;
		private Toolbar mToolbar;

		private ImageView bg;
		private ListView mListView;
		private View header;
		private LinearLayout chineseYearsListContainer;
		private static TextView txtChineseYears;
		private static ImageView imgBackYears;
		private static ImageView imgForwardYears;
		private RadioButton radioBtnTimeZoneOfChina;
		private RadioButton radioBtnCurrentTimeZone;
		private RadioButton radioBtnSetUserTimeZone;
		private static LinearLayout settingsContainer;
		/// <summary>
		/// True while the settings block is open, or is opening. It is flipped as soon as an
		/// animation starts, not when it ends.
		/// </summary>
		private bool mAnimatedDown;
		/// <summary>
		/// Set by the animation start handlers and cleared by the end handlers, so that
		/// ExpandSettingsBlock ignores toggles while the list is moving.
		/// </summary>
		private bool mIsAnimating;

		/// <summary>
		/// Time-zone type staged by the radio buttons. Settings_OnBtnClick commits it to
		/// GTimeZoneOffsetType.
		/// </summary>
		static ChineseCalendarMainOLD.GeoLocationFlags tmptimeZoneOffsetType;

		private static Spinner mSpinnerTimeZones;
		private static Spinner mSpinnerYearsRange;
		private static ArrayAdapter mSpinnerTimeZoneAdapter;
		private static ArrayAdapter mSpinnerRangeOfYearsAdapter;
		private static Button mSettingsBtnOk;

		static private ISharedPreferences GetUserPreferences
		{
			get => Application.Context.GetSharedPreferences("UserInfo_ChineseCalendar", FileCreationMode.Private);
		}

		/// <summary>
		/// Committed time-zone type. Other code can read it through the internal getter. It is
		/// static, so it keeps its value across fragment instances.
		/// </summary>
		internal static ChineseCalendarMainOLD.GeoLocationFlags GTimeZoneOffsetType { get; private set; } = ChineseCalendarMainOLD.GeoLocationFlags.ChineseLocation;
		private string GCustomTimeZoneOffsetValue { get; set; } = "±00:00";
		/// <summary>
		/// Committed span length in years. OnCreateView, RestoreCurrentSettingsForChineseCalendar
		/// and Settings_OnBtnClick overwrite it, in that order.
		/// </summary>
		static int rangeOfYears = 5;
		static int tmpRangeOfYears = 0;
		static string tmpCustomTimeZoneOffsetValue = null;
		int currentYear;
		/// <summary>
		/// Inclusive bounds for currentYear. They are also passed to DialogEnterYear as its limits.
		/// </summary>
		int restrictYearFrom = 1645;
		int restrictYearTo = 2500;
		/// <summary>
		/// Span lengths offered by the range spinner. The committed range is matched against these
		/// strings to preselect it.
		/// </summary>
		string[] spinnerRangeOfYears = { "5", "10", "20" };
		bool isExpandSettingsBlock;
		List<ChineseNewYearInSui> mChineseNewYearsItems = new List<ChineseNewYearInSui>();

		/// <summary>
		/// The list item last tapped, set just before the year menu dialog opens.
		/// </summary>
		internal static ChineseNewYearInSui GChoicedNewYearDetails { get; private set; }

		protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";
		protected const string KEY_CURRENT_YEAR = "Current_year";

		protected const string KEY_TIME_ZONE_SETTINGS = "Time_zone_offest_settings";
		protected const string KEY_USE_TIMEZONE_OF_CHINA = "UseTimeZoneOfChina";
		protected const string KEY_USE_CURRENT_TIMEZONE = "UseCurrentTimeZone";
		protected const string KEY_USE_TIMEZONE_OF_USER = "UseTimeZoneOfUser";
		protected const string KEY_USER_TIMEZONE_VALUE = "UserTimeZoneOffsetValue";
		protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";

		public ChineseCalendarFragment()
		{
			// Keeps this instance across configuration changes, so fields such as currentYear
			// persist, while OnCreateView still runs again for the new views.
			RetainInstance = true;
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			View rootView;
			rootView = inflater.Inflate(Resource.Layout.ChineseCalendarFragment, null);
			activity = (AppCompatActivity)Activity;
			HasOptionsMenu = true;
			var toolbarHolder = Activity.FindViewById<ViewGroup>(Resource.Id.toolbar_holder);

			int layoutId = Resource.Layout.Toolbar_Centred_Text_For_Chinese_Calendar;

			View scroll_view_toolbar = Activity.LayoutInflater.Inflate(layoutId, toolbarHolder, false);
			// The new view is not yet a child, so IndexOfChild returns -1, and AddView with -1
			// appends it at the end of toolbarHolder.
			int indexOfToolbar = toolbarHolder.IndexOfChild(scroll_view_toolbar);
			toolbarHolder.AddView(scroll_view_toolbar, indexOfToolbar);

			mToolbar = Activity.FindViewById<Toolbar>(Resource.Id.toolbar_holder);
			mToolbar.SetBackgroundColor(Color.ParseColor("#80002552"));

			bg = Activity.FindViewById<ImageView>(Resource.Id.bg);
			bg.Visibility = ViewStates.Invisible;
			var container_chinese_years_background = Activity.FindViewById<RelativeLayout>(Resource.Id.container);
			container_chinese_years_background.SetBackgroundResource(Resource.Drawable.background_image_for_first_fragment);

			// An empty header takes list position 0, which is why ListView_ItemClick subtracts one
			// from the position.
			header = Activity.LayoutInflater.Inflate(Resource.Layout.ListViewEmptyHeader, null);

			mListView = rootView.FindViewById<ListView>(Resource.Id.listView1);
			chineseYearsListContainer = rootView.FindViewById<LinearLayout>(Resource.Id.chinese_years_list_container);
			txtChineseYears = activity.FindViewById<TextView>(Resource.Id.chinese_years_title);
			imgBackYears = activity.FindViewById<ImageView>(Resource.Id.chinese_years_image_left_arrow);
			imgForwardYears = activity.FindViewById<ImageView>(Resource.Id.chinese_years_image_right_arrow);
			settingsContainer = rootView.FindViewById<LinearLayout>(Resource.Id.settings_container);
			radioBtnTimeZoneOfChina = rootView.FindViewById<RadioButton>(Resource.Id.radioChosenLocationByChinese);
			radioBtnCurrentTimeZone = rootView.FindViewById<RadioButton>(Resource.Id.radioLocalTime);
			radioBtnSetUserTimeZone = rootView.FindViewById<RadioButton>(Resource.Id.radioCustomTimezone);
			mSpinnerTimeZones = rootView.FindViewById<Spinner>(Resource.Id.spinner_of_time_zones);
			mSpinnerYearsRange = rootView.FindViewById<Spinner>(Resource.Id.spinner_of_years_range);
			mSettingsBtnOk = rootView.FindViewById<Button>(Resource.Id.btnok);
			txtChineseYears.Visibility = ViewStates.Visible;
			imgBackYears.Visibility = ViewStates.Visible;
			imgForwardYears.Visibility = ViewStates.Visible;
			rangeOfYears = 2;
		
			mSettingsBtnOk.Click += Settings_OnBtnClick;
			imgBackYears.Click += BackInYears_Click;
			imgForwardYears.Click += ForwardInYears_Click;
			txtChineseYears.Click += YearPicker_Click;
			radioBtnTimeZoneOfChina.CheckedChange += OnCheckedChangeRadioBtn1;
			radioBtnCurrentTimeZone.CheckedChange += OnCheckedChangeRadioBtn2;
			radioBtnSetUserTimeZone.CheckedChange += OnCheckedChangeRadioBtn3;
			mSpinnerTimeZoneAdapter = new ArrayAdapter<string>(activity, Resource.Layout.SimpleSpinnerDropDownItemStyle, Constants.TimeZones);
			mSpinnerTimeZoneAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			mSpinnerTimeZones.Adapter = mSpinnerTimeZoneAdapter;
			mSpinnerRangeOfYearsAdapter = new ArrayAdapter<string>(activity, Resource.Layout.SimpleSpinnerDropDownItemStyle, spinnerRangeOfYears);
			mSpinnerRangeOfYearsAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			mSpinnerYearsRange.Adapter = mSpinnerRangeOfYearsAdapter;
			mSpinnerTimeZones.ItemSelected += OnSpinnerItemSelectedTimeZoneOffset;
			mSpinnerYearsRange.ItemSelected += OnSpinnerItemSelectedYear;
			mListView.ItemClick += ListView_ItemClick;
			// The listener is added before layout so that OnPreDraw can run after the list is
			// measured.
			mListView.ViewTreeObserver.AddOnPreDrawListener(this);
			mListView.AddHeaderView(header);
			// Starts fully transparent, and the AlphaBy(1f) fade in anim_AnimationStartDown brings
			// it to fully opaque.
			settingsContainer.Alpha = 0f;
			chineseYearsListContainer.BringToFront();

			// Loads the saved settings before any list is built. The first list is built in
			// OnResume.
			RestoreCurrentSettingsForChineseCalendar();

			if (savedInstanceState != null)
			{
				if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
				{
					currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
				}

				if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
				{
					// The saved flag records mAnimatedDown. Setting mAnimatedDown to false makes
					// the ExpandSettingsBlock call from OnPreDraw take the opening branch again.
					isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);
					if (isExpandSettingsBlock)
					{
						mAnimatedDown = false;
					}
				}
			}
			else
			{
				DateTime dt = DateTime.Now;
				currentYear = dt.Year;
			}

			return rootView;
		}



		public override void OnPause()
		{

			base.OnPause();
		}

		public override void OnResume()
		{
			base.OnResume();
			// The list is rebuilt on every resume from the committed settings, not from the values
			// staged in the settings block.
			// Near restrictYearTo the span is cut to end there and the forward arrow hidden, as
			// ForwardInYears_Click does, so a resume or a rotation does not list past it.
			if (currentYear + rangeOfYears > restrictYearTo) imgForwardYears.Visibility = ViewStates.Invisible;
			UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, Math.Min(rangeOfYears, Math.Max(1, restrictYearTo - currentYear)));

		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutInt(KEY_CURRENT_YEAR, currentYear);
			// The open state is stored under the expand key, which OnCreateView reads back into
			// isExpandSettingsBlock.
			outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, mAnimatedDown);
			base.OnSaveInstanceState(outState);
		}

		public override void OnDestroy()
		{
			// Undoes what OnCreateView changed in the activity: the background image is shown
			// again and the toolbar view added there is looked up by id and removed.
			bg.Visibility = ViewStates.Visible;
			var toolbarHolder = Activity.FindViewById<ViewGroup>(Resource.Id.toolbar_holder);
			var scroll_view_toolbar = Activity.FindViewById<LinearLayout>(Resource.Id.toolbar_holder_for_chinese_calendar);
			toolbarHolder.RemoveView(scroll_view_toolbar);
			base.OnDestroy();
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
		{
			menuInflater.Inflate(Resource.Menu.chinese_calendar_menu, menu);
			base.OnCreateOptionsMenu(menu, menuInflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.action_settings_of_chinese_calendar:
					ExpandSettingsBlock();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		/// <summary>
		/// Runs only when a time-zone flag has been saved. A stored China flag matches neither
		/// branch, so GTimeZoneOffsetType keeps its current value in that case. The range is read
		/// inside the same block because SaveCurrentSettingsForChineseCalendar always writes both
		/// keys together.
		/// </summary>
		private void RestoreCurrentSettingsForChineseCalendar()
		{
			if (GetUserPreferences.Contains(KEY_TIME_ZONE_SETTINGS))
			{
				string timesetflag = GetUserPreferences.GetString(KEY_TIME_ZONE_SETTINGS, null);
				if (timesetflag == KEY_USE_CURRENT_TIMEZONE)
				{
					GTimeZoneOffsetType = ChineseCalendarMainOLD.GeoLocationFlags.CurrentLocation;
				}
				else if (timesetflag == KEY_USE_TIMEZONE_OF_USER)
				{
					GTimeZoneOffsetType = ChineseCalendarMainOLD.GeoLocationFlags.CustomLocation;
					GCustomTimeZoneOffsetValue = GetUserPreferences.GetString(KEY_USER_TIMEZONE_VALUE, GCustomTimeZoneOffsetValue);
					// Also passes the parsed offset to ChineseCalendarMainOLD, so that custom-zone
					// calculations use it.
					ChineseCalendarMainOLD.SetCustomTimeZoneOffsetForChineseCalendar(GCustomTimeZoneOffsetValue.GetDoubleTimeZoneFromString());
				}
				rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);
			}
		}

		/// <summary>
		/// Writes the flag string that matches locationType, plus the range. The custom offset is
		/// written, and passed to ChineseCalendarMainOLD, only for CustomLocation. Apply commits
		/// the edit without blocking the UI thread.
		/// </summary>
		private static void SaveCurrentSettingsForChineseCalendar(ChineseCalendarMainOLD.GeoLocationFlags locationType, int range, string customTimeZoneOffsetValue)
		{
			ISharedPreferencesEditor editor = GetUserPreferences.Edit();
			switch (locationType)
			{
				case ChineseCalendarMainOLD.GeoLocationFlags.ChineseLocation:
					editor.PutString(KEY_TIME_ZONE_SETTINGS, KEY_USE_TIMEZONE_OF_CHINA);
					break;
				case ChineseCalendarMainOLD.GeoLocationFlags.CurrentLocation:
					editor.PutString(KEY_TIME_ZONE_SETTINGS, KEY_USE_CURRENT_TIMEZONE);
					break;
				case ChineseCalendarMainOLD.GeoLocationFlags.CustomLocation:
					editor.PutString(KEY_TIME_ZONE_SETTINGS, KEY_USE_TIMEZONE_OF_USER);
					editor.PutString(KEY_USER_TIMEZONE_VALUE, customTimeZoneOffsetValue);
					ChineseCalendarMainOLD.SetCustomTimeZoneOffsetForChineseCalendar(customTimeZoneOffsetValue.GetDoubleTimeZoneFromString());
					break;
			}
			editor.PutInt(KEY_RANGE_OF_YEARS, range);
			editor.Apply();
		}

		private void YearPicker_Click(object sender, EventArgs e)
		{
			// The dialog returns the chosen year through the callback. The list update is posted
			// with RunOnUiThread so that it touches views on the main thread.
			DialogEnterYear.NewInstance((_currentYear) =>
			{
				activity.RunOnUiThread(() =>
				{
					currentYear = _currentYear;
					// Uses the same clamping as Settings_OnBtnClick. For example, picking 2497
					// with a range of 5 gives 2502 >= 2500, so the list gets delta 3 and shows
					// 2497 - 2500 with the forward arrow hidden.
					if (currentYear + rangeOfYears >= restrictYearTo)
					{
						if (currentYear >= restrictYearTo)
						{
							UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, 1);
						}
						else
						{
							int delta = Math.Abs(restrictYearTo - currentYear);
							UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, delta);
						}
						imgForwardYears.Visibility = ViewStates.Invisible;
						imgBackYears.Visibility = ViewStates.Visible;
					}
					else
					{
						UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, rangeOfYears);
						// Both arrows show again after a jump away from a bound.
						imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;
						if (currentYear <= restrictYearFrom)
						{
							imgBackYears.Visibility = ViewStates.Invisible;
							imgForwardYears.Visibility = ViewStates.Visible;
						}
					}
				});
			}, currentYear, restrictYearFrom, restrictYearTo).Show(activity.SupportFragmentManager, DialogEnterYear.TAG);
		}

		/// <summary>
		/// Each radio handler unchecks the other two itself. The CheckedChange events that this
		/// fires with IsChecked false are ignored. Only the staged type changes, and the committed
		/// settings change only when OK is pressed.
		/// </summary>
		private void OnCheckedChangeRadioBtn1(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked)
			{
				radioBtnTimeZoneOfChina.Checked = true;
				radioBtnCurrentTimeZone.Checked = false;
				radioBtnSetUserTimeZone.Checked = false;
				mSpinnerTimeZones.Visibility = ViewStates.Invisible;
				tmptimeZoneOffsetType = ChineseCalendarMainOLD.GeoLocationFlags.ChineseLocation;
			}
		}

		private void OnCheckedChangeRadioBtn2(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked)
			{
				radioBtnTimeZoneOfChina.Checked = false;
				radioBtnCurrentTimeZone.Checked = true;
				radioBtnSetUserTimeZone.Checked = false;
				mSpinnerTimeZones.Visibility = ViewStates.Invisible;
				tmptimeZoneOffsetType = ChineseCalendarMainOLD.GeoLocationFlags.CurrentLocation;
			}
		}

		private void OnCheckedChangeRadioBtn3(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked)
			{
				radioBtnTimeZoneOfChina.Checked = false;
				radioBtnCurrentTimeZone.Checked = false;
				radioBtnSetUserTimeZone.Checked = true;
				// Preselects the committed custom offset in the spinner before showing it.
				int pos = mSpinnerTimeZoneAdapter.GetPosition(GCustomTimeZoneOffsetValue);
				mSpinnerTimeZones.SetSelection(pos);
				mSpinnerTimeZones.Visibility = ViewStates.Visible;
				tmptimeZoneOffsetType = ChineseCalendarMainOLD.GeoLocationFlags.CustomLocation;
			}
		}
		private void OnSpinnerItemSelectedTimeZoneOffset(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			// Stages the chosen offset string. It becomes GCustomTimeZoneOffsetValue only when OK
			// is pressed.
			tmpCustomTimeZoneOffsetValue = (sender as Spinner).GetItemAtPosition(e.Position).ToString();
		}


		private void OnSpinnerItemSelectedYear(object sender, AdapterView.ItemSelectedEventArgs e)
		{

			// The entries are the numeric strings in spinnerRangeOfYears, so int.Parse yields 5,
			// 10 or 20.
			tmpRangeOfYears = int.Parse((sender as Spinner).GetItemAtPosition(e.Position).ToString());
		}

		/// <summary>
		/// Toggles the settings block. When opening, the list is animated to its height minus the
		/// block's height and its container is slid down by the block's height, and the spinners
		/// are preselected from the committed values. When closing, both moves are reversed. The
		/// block is made visible even when a toggle is skipped because an animation is running.
		/// </summary>
		bool ExpandSettingsBlock()
		{
			settingsContainer.Visibility = ViewStates.Visible;
			if (mIsAnimating)
			{
				return true;
			}
			if (!mAnimatedDown)
			{
				var anim = new MyAnimation(mListView, mListView.Height - settingsContainer.Height);
				anim.Duration = 500;
				mListView.StartAnimation(anim);

				anim.AnimationStart += anim_AnimationStartDown;
				anim.AnimationEnd += anim_AnimationEndDown;
				chineseYearsListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();

				if (mSpinnerTimeZones.Visibility == ViewStates.Visible)
				{
					int pos = mSpinnerTimeZoneAdapter.GetPosition(GCustomTimeZoneOffsetValue);
					mSpinnerTimeZones.SetSelection(pos);
				}
				string spinnerYearValue = rangeOfYears.ToString();
				int position = mSpinnerRangeOfYearsAdapter.GetPosition(spinnerYearValue);
				mSpinnerYearsRange.SetSelection(position);
			}
			else
			{
				var anim = new MyAnimation(mListView, mListView.Height + settingsContainer.Height);
				anim.Duration = 500;
				mListView.StartAnimation(anim);

				anim.AnimationStart += anim_AnimationStartUp;
				anim.AnimationEnd += anim_AnimationEndUp;
				chineseYearsListContainer.Animate().TranslationYBy(-settingsContainer.Height).SetDuration(500).Start();
			}
			// The toggle happens immediately, so the next call takes the other branch even before
			// this animation ends.
			mAnimatedDown = !mAnimatedDown;
			return true;
		}

		private void anim_AnimationEndUp(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			mIsAnimating = false;
			// Clears focus from the settings widgets once the block has closed.
			settingsContainer.ClearFocus();
		}

		private void anim_AnimationEndDown(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			mIsAnimating = false;
		}

		private void anim_AnimationStartDown(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
		{
			mIsAnimating = true;
			settingsContainer.Animate().AlphaBy(1f).SetDuration(500).Start();
		}

		private void anim_AnimationStartUp(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
		{
			mIsAnimating = true;
			settingsContainer.Animate().AlphaBy(-1f).SetDuration(300).Start();
		}


		/// <summary>
		/// OK first collapses the block, which is open whenever the button can be pressed. It then
		/// commits every staged tmp value and persists them, and refreshes the list with the new
		/// range, using the same clamping as the year picker.
		/// </summary>
		private void Settings_OnBtnClick(object sender, EventArgs e)
		{

			ExpandSettingsBlock();
			GTimeZoneOffsetType = tmptimeZoneOffsetType;
			rangeOfYears = tmpRangeOfYears;
			GCustomTimeZoneOffsetValue = tmpCustomTimeZoneOffsetValue;
			SaveCurrentSettingsForChineseCalendar(GTimeZoneOffsetType, rangeOfYears, GCustomTimeZoneOffsetValue);

			if (currentYear + rangeOfYears >= restrictYearTo)
			{
				if (currentYear >= restrictYearTo)
				{
					UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, 1);
				}
				else
				{
					int delta = Math.Abs( restrictYearTo - currentYear);
					UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, delta);
				}
				imgForwardYears.Visibility = ViewStates.Invisible;
				imgBackYears.Visibility = ViewStates.Visible;
			}
			else
			{
				UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, rangeOfYears);
				if (currentYear <= restrictYearFrom)
				{
					imgBackYears.Visibility = ViewStates.Invisible;
					imgForwardYears.Visibility = ViewStates.Visible;
				}
			}
		}


		/// <summary>
		/// Moves the span back by one range, clamping at restrictYearFrom. For example, 1650 with a
		/// range of 5 gives 1645, which is clamped and hides the back arrow. The list always gets a
		/// full range here.
		/// </summary>
		private void BackInYears_Click(object sender, EventArgs e)
		{
			currentYear -= rangeOfYears;
			if (currentYear <= restrictYearFrom)
			{
				currentYear = restrictYearFrom;
				imgBackYears.Visibility = ViewStates.Invisible;
			}
			else if (currentYear + rangeOfYears <= restrictYearTo)
			{
				imgForwardYears.Visibility = ViewStates.Visible;
			}
			UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, rangeOfYears);
		}

		private void ForwardInYears_Click(object sender, EventArgs e)
		{
			currentYear += rangeOfYears;
			// For example, with a range of 5, 2490 moves to 2495, and 2495 + 5 = 2500 is not
			// greater than 2500, so five years are listed. The next press moves to 2500, hides the
			// forward arrow and lists one year. Moving from 2493 instead gives 2498, which lists
			// delta 2.
			if (currentYear + rangeOfYears > restrictYearTo)
			{
				imgForwardYears.Visibility = ViewStates.Invisible;
				if (currentYear  >= restrictYearTo)
				{
					currentYear = restrictYearTo;
					UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, 1);
				}
				else
				{
					int delta = restrictYearTo - currentYear;
					UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, delta);
				}
			}
			else 
			{
				if (currentYear - rangeOfYears >= restrictYearFrom)
				{
					imgBackYears.Visibility = ViewStates.Visible;
				}
				UpdateChinesNewYearListView(GTimeZoneOffsetType, currentYear, rangeOfYears);
			}
		}
		
		/// <summary>
		/// Updates the title, re-checks the radio for the given type, and rebuilds the adapter from
		/// the calculated years. The title uses currentYear rather than year, and every caller
		/// passes currentYear. For example, 2020 with a range of 5 shows "2020 - 2025", and a range
		/// of 1 or less shows only "2020".
		/// </summary>
		private void UpdateChinesNewYearListView(ChineseCalendarMainOLD.GeoLocationFlags typeOfTimeZone, int year, int range)
		{

			txtChineseYears.Text = (range <= 1 ? currentYear.ToString() : currentYear.ToString() + " - " + (currentYear + range).ToString());
			// Checking a radio that was not already checked fires its handler, which resets the
			// staged type to this committed type.
			switch (typeOfTimeZone)
			{
				case ChineseCalendarMainOLD.GeoLocationFlags.ChineseLocation:
					radioBtnTimeZoneOfChina.Checked = true;
					break;
				case ChineseCalendarMainOLD.GeoLocationFlags.CurrentLocation:
					radioBtnCurrentTimeZone.Checked = true;
					break;
				case ChineseCalendarMainOLD.GeoLocationFlags.CustomLocation:
					radioBtnSetUserTimeZone.Checked = true;
					break;
			}
			mChineseNewYearsItems = ChineseCalendarListAdapter.GetListOfChineseNewYearsInSui(activity, year, range, typeOfTimeZone);
			mListView.Adapter = new ChineseNewYearAdapter(activity, mChineseNewYearsItems);

		}

		protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Position 0 is the empty header, so list position 3 maps to item index 2. Taps on the
			// header are ignored.
			if (e.Position - 1 >= 0)
			{
				var dt = mChineseNewYearsItems[e.Position - 1];
				GChoicedNewYearDetails = dt;
				DialogChineseCalendarMenuOfYear.NewInstance(dt.GregorianYear).Show(activity.SupportFragmentManager, DialogChineseCalendarMenuOfYear.TAG);
			}
		}

		static void ShowDialogAboutMoonInfo_OnClick()
		{
			DialogAboutMoonInfo.NewInstance().Show(activity.SupportFragmentManager, DialogAboutMoonInfo.TAG);
		}

		public bool OnPreDraw()
		{

			// Removed on the first call, so the block is reopened at most once per view, after
			// layout has given the list and the settings block their heights. Returning true lets
			// the frame draw.
			mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);
			if (isExpandSettingsBlock)
			{
				ExpandSettingsBlock();
			}
			return true;
		}
	}
}
