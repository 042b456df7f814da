/*
 * Lists equinoxes and solstices for a span of years. A header shows the current astronomical and
 * meteorological seasons and the days until the next one, and a settings block chooses how many
 * years the span covers. currentYear and rangeOfYears are shared by the toolbar arrows, the year
 * dialog and the settings OK button. Each of these keeps the span within restrictYearMin and
 * restrictYearMax and then calls UpdateEquinoxesSolsticesListView. The settings block slides open
 * and closed through ExpandSettingsBlock, which tracks the open state in mAnimatedDown; that state
 * is saved with the instance and reapplied from OnPreDraw once the views have sizes. The chosen
 * range is stored in shared preferences and read back in OnCreateView.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Icu.Util;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using TheChronicle.Adapters;
using TheChronicle.Helpers;
using TheChronicle.Models;
using TheChronicle.DialogFragments;

using static Android.Views.ViewTreeObserver;

using Java.Util.Regex;

namespace TheChronicle.Fragments
{
	public class EquinoxesAndSolsticesFragment : AndroidX.Fragment.App.Fragment, IOnPreDrawListener
	{
		static AppCompatActivity activity;
		AndroidX.AppCompat.Widget.Toolbar mToolbar;
		ImageView bg;
		View header;
		ListView mListView;
		LinearLayout equinoxesSolsticesListContainer;
		static TextView txtEquinoxesSolsticesYears;
		static ImageView imgBackYears;
		static ImageView imgForwardYears;
		LinearLayout currentAstroSeasonIndicator;
		LinearLayout currentMeteoSeasonIndicator;
		TextView currentAstroSeasonName;
		TextView currentMeteoSeasonName;
		TextView untilAstroSeasonName;
		TextView untilMeteoSeasonName;
		TextView untilAstroSeasonValue;
		TextView untilMeteoSeasonValue;
		/// <summary>
		/// Static like the activity and toolbar references, so each OnCreateView replaces the
		/// shared instance.
		/// </summary>
		static Spinner mSpinner;
		/// <summary>
		/// The choices for the span. OnSpinnerItemSelected parses them as integers, and
		/// ExpandSettingsBlock looks up the current range by its text.
		/// </summary>
		string[] spinnerRangeOfYears = { "1", "5", "10", "20", "50" };
		static ArrayAdapter mSpinnerAdapter;
		static Button mSettingsBtnOk;
		static LinearLayout settingsContainer;
		/// <summary>
		/// True while the settings block is open and false while it is closed. ExpandSettingsBlock
		/// flips it on each call it accepts.
		/// </summary>
		bool mAnimatedDown;
		/// <summary>
		/// Set when a slide animation starts and cleared when it ends. ExpandSettingsBlock ignores
		/// calls while it is set.
		/// </summary>
		bool mIsAnimating;

		List<EquinoxesAndSolsticesInfoView> mEquinoxesSolsticesItem = new List<EquinoxesAndSolsticesInfoView>();
		/// <summary>
		/// Overwritten from preferences in OnCreateView when a stored value exists.
		/// </summary>
		int rangeOfYears = 1;
		/// <summary>
		/// The spinner choice that has not yet been applied. Settings_OnBtnClick copies it into
		/// rangeOfYears.
		/// </summary>
		static int tmpRangeOfYears;

		int currentYear;
		/// <summary>
		/// The open state read from saved instance state. OnPreDraw uses it to reopen the block
		/// after re-creation.
		/// </summary>
		bool isExpandSettingsBlock;
		protected const string KEY_EXPAND_SETTINGS_BLOCK = "Expand_settings_block";
		protected const string KEY_CURRENT_YEAR = "Current_year";

		protected const string KEY_RANGE_OF_YEARS = "RangeOfYearsToShow";
		/// <summary>
		/// Each access fetches the private preferences file by name.
		/// RestoreCurrentSettingsForEquinoxesSolstices reads this file and
		/// SaveCurrentSettingsForEquinoxesSolstices writes it.
		/// </summary>
		static ISharedPreferences GetUserPreferences => Application.Context.GetSharedPreferences("UserInfo_EquinoxesAndSolstices", FileCreationMode.Private);

		int restrictYearMax = 3000;
		/// <summary>
		/// Inclusive bounds for currentYear. They are passed to the year dialog and enforced by the
		/// arrow handlers.
		/// </summary>
		int restrictYearMin = -1999;

		public EquinoxesAndSolsticesFragment()
		{
			// Keeps the instance, and its year and range fields, across activity re-creation.
			RetainInstance = true;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.content_equinoxes_solstices, null);
			activity = (AppCompatActivity)Activity;
			// Required for OnCreateOptionsMenu and OnOptionsItemSelected to be called; the
			// settings item is what toggles the settings block.
			HasOptionsMenu = true;

			ViewGroup parentToolbar = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
			int resId = Resource.Layout.year_selector_title;
			View child = Activity.LayoutInflater.Inflate(resId, parentToolbar, false);
			// The child is not yet in the toolbar, so IndexOfChild returns -1, and AddView with -1
			// appends it.
			int index = parentToolbar.IndexOfChild(child);
			parentToolbar.AddView(child, index);

			mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			mToolbar.SetBackgroundColor(Android.Graphics.Color.ParseColor("#80002552"));

			bg = Activity.FindViewById<ImageView>(Resource.Id.ImageViewBg);
			bg.Visibility = ViewStates.Invisible;
			RelativeLayout parentBg = Activity.FindViewById<RelativeLayout>(Resource.Id.ContainerMain);
			parentBg.SetBackgroundResource(Resource.Color.colorPrimary);

			header = Activity.LayoutInflater.Inflate(Resource.Layout.equinoxe_solstices_list_header, null);
			mListView = view.FindViewById<ListView>(Resource.Id.EquinoxesSolsticesListView);
			equinoxesSolsticesListContainer = view.FindViewById<LinearLayout>(Resource.Id.EquinoxesSolsticesListContainer);
			settingsContainer = view.FindViewById<LinearLayout>(Resource.Id.SettingsContainer);
			txtEquinoxesSolsticesYears = activity.FindViewById<TextView>(Resource.Id.txtYearView);
			imgBackYears = activity.FindViewById<ImageView>(Resource.Id.imgBackYearView);
			imgForwardYears = activity.FindViewById<ImageView>(Resource.Id.imgForwardYearView);
			mSpinner = view.FindViewById<Spinner>(Resource.Id.RangeOfYearsSpinner);
			mSettingsBtnOk = view.FindViewById<Button>(Resource.Id.SettingsButtonOk);

			currentAstroSeasonIndicator = header.FindViewById<LinearLayout>(Resource.Id.ContainerCurrentAstroSeasonIndicator);
			currentMeteoSeasonIndicator = header.FindViewById<LinearLayout>(Resource.Id.ContainerCurrentMeteoSeasonIndicator);
			currentAstroSeasonName = header.FindViewById<TextView>(Resource.Id.TextViewCurrentAstroSeasonName);
			currentMeteoSeasonName = header.FindViewById<TextView>(Resource.Id.TextViewCurrentMeteoSeasonName);
			untilAstroSeasonName = header.FindViewById<TextView>(Resource.Id.TextViewUntilAstroSeasonName);
			untilMeteoSeasonName = header.FindViewById<TextView>(Resource.Id.TextViewUntilMeteoSeasonName);
			untilAstroSeasonValue = header.FindViewById<TextView>(Resource.Id.TextViewUntilAstroSeasonValue);
			untilMeteoSeasonValue = header.FindViewById<TextView>(Resource.Id.TextViewUntilMeteoSeasonValue);

			// The header views are found above, so the season texts are filled in before the
			// header is attached to the list.
			UpdateCurrentSeason();

			//Hide the ImageView only the first run
			imgBackYears.Visibility = ViewStates.Invisible;
			imgForwardYears.Visibility = ViewStates.Invisible;

			imgBackYears.Click += new EventHandler(BackInYears_Click);
			imgForwardYears.Click += new EventHandler(ForwardInYears_Click);
			txtEquinoxesSolsticesYears.Click += new EventHandler(YearPicker_Click);

			mSettingsBtnOk.Click += new EventHandler(Settings_OnBtnClick);

			mSpinnerAdapter = new ArrayAdapter<string>(activity, Resource.Layout.support_simple_spinner_dropdown_item, spinnerRangeOfYears);
			mSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			mSpinner.Adapter = mSpinnerAdapter;
			// Selecting an item only records it in tmpRangeOfYears. The list changes when OK is
			// pressed.
			mSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(OnSpinnerItemSelected);

			mListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(ListView_ItemClick);
			mListView.FastScrollEnabled = true;
			// OnPreDraw runs before the next draw, when the list and settings block have been
			// measured and their heights can be used for the slide.
			mListView.ViewTreeObserver.AddOnPreDrawListener(this);

			//A quick fix for update header after changed settings
			mListView.AddHeaderView(header);

			// Starts fully transparent. The opening animation raises alpha by 1 and the closing
			// one lowers it by 1, so both depend on this starting value.
			settingsContainer.Alpha = 0;

			equinoxesSolsticesListContainer.BringToFront();

			//Get settings from Preferences
			RestoreCurrentSettingsForEquinoxesSolstices();

			if (savedInstanceState != null)
			{
				if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
				{
					currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
				}
				if (savedInstanceState.KeySet().Contains(KEY_EXPAND_SETTINGS_BLOCK))
				{
					isExpandSettingsBlock = savedInstanceState.GetBoolean(KEY_EXPAND_SETTINGS_BLOCK);

					// set correcly boolean mAnimatedDown
					if (isExpandSettingsBlock)
					{
						// ExpandSettingsBlock toggles, so forcing the closed state here makes the
						// call from OnPreDraw open the block rather than close it. With
						// RetainInstance, the field may still hold its old true value.
						mAnimatedDown = false;
					}
				}
			}
			else
			{
				// A fresh start opens on the current calendar year, and isExpandSettingsBlock
				// keeps its field value.
				currentYear = DateTime.Now.Year;
			}

			return view;
		}


		void UpdateEquinoxesSolsticesListView(int year, int range)
		{
			//This will update the text for year when changing the state of the screen
			txtEquinoxesSolsticesYears.Text = (range <= 1) ? $"{currentYear}" : $"{currentYear} - {currentYear + range}";
			// year goes to the adapter helper, while the label above is built from currentYear;
			// every caller passes currentYear. For example, currentYear 2024 with range 5 gives
			// "2024 - 2029", and range 1 gives "2024".
			mEquinoxesSolsticesItem = EquinoxesAndSolsticesListAdapter.GetListEquinoxesAndSolstices(activity, year, range);
			mListView.Adapter = new EquinoxesAndSolsticesAdapter(activity, mEquinoxesSolsticesItem);
		}

		void UpdateCurrentSeason()
		{
			// Both seasons are computed from the device clock. UpdateCurrentSeason is called only
			// from OnCreateView, so the header reflects the moment the view was created.
			EquinoxesAndSolsticesListAdapter.CurrentSeasonDetails astroSeason = EquinoxesAndSolsticesListAdapter.GetCurrentAstronomicalSeason(activity, DateTime.Now);
			// Each case colours the indicator and sets the name of the following event from string
			// resources. Any other value leaves both unchanged.
			switch (astroSeason.Season)
			{
				case EquinoxesAndSolsticesListAdapter.SeasonType.Spring:
					currentAstroSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary5)));
					untilAstroSeasonName.Text = activity.GetString(Resource.String.SpringSolstice);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Summer:
					currentAstroSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary6)));
					untilAstroSeasonName.Text = activity.GetString(Resource.String.FallEquinox);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Fall:
					currentAstroSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary2)));
					untilAstroSeasonName.Text = activity.GetString(Resource.String.WinterSolstice);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Winter:
					currentAstroSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary7)));
					untilAstroSeasonName.Text = activity.GetString(Resource.String.SpringEquinox);
					break;
				default:
					break;
			}
			currentAstroSeasonName.Text = astroSeason.SeasonName;
			untilAstroSeasonValue.Text = astroSeason.NumberDaysUntilSeasonStart;

			EquinoxesAndSolsticesListAdapter.CurrentSeasonDetails meteoSeason = EquinoxesAndSolsticesListAdapter.GetCurrentMeteorologicalSeason(activity, DateTime.Now);
			switch (meteoSeason.Season)
			{
				case EquinoxesAndSolsticesListAdapter.SeasonType.Spring:
					currentMeteoSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary5)));
					untilMeteoSeasonName.Text = activity.GetString(Resource.String.MeteoSeasonSummer);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Summer:
					currentMeteoSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary6)));
					untilMeteoSeasonName.Text = activity.GetString(Resource.String.MeteoSeasonFall);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Fall:
					currentMeteoSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary2)));
					untilMeteoSeasonName.Text = activity.GetString(Resource.String.MeteoSeasonWinter);
					break;
				case EquinoxesAndSolsticesListAdapter.SeasonType.Winter:
					currentMeteoSeasonIndicator.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.themeColorPrimary7)));
					untilMeteoSeasonName.Text = activity.GetString(Resource.String.MeteoSeasonSpring);
					break;
				default:
					break;
			}
			currentMeteoSeasonName.Text = meteoSeason.SeasonName;
			untilMeteoSeasonValue.Text = meteoSeason.NumberDaysUntilSeasonStart;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Returning true marks the settings item as handled. Other items go to the base
			// implementation.
			if (item.ItemId == Resource.Id.action_settings)
			{
				ExpandSettingsBlock();
				return true;
			}
			else
			{
				return base.OnOptionsItemSelected(item);
			}
		}

		void YearPicker_Click(object sender, EventArgs e)
		{
			DialogEnterYear dialog = DialogEnterYear.NewInstance(
				delegate (int _currentYear)
				{
					activity.RunOnUiThread(() =>
					{
						currentYear = _currentYear;

						// Example with rangeOfYears 20: picking 2990 gives 3010 ≥ 3000, so diff is
						// 10 and the list shows 2990 - 3000.
						if ((currentYear + rangeOfYears) >= restrictYearMax)
						{
							if (currentYear >= restrictYearMax)
							{
								UpdateEquinoxesSolsticesListView(currentYear, 1);
							}
							else
							{
								int diff = Math.Abs(restrictYearMax - currentYear);
								UpdateEquinoxesSolsticesListView(currentYear, diff);
							}
							imgForwardYears.Visibility = ViewStates.Invisible;
							imgBackYears.Visibility = ViewStates.Visible;
						}
						else
						{
							UpdateEquinoxesSolsticesListView(currentYear, rangeOfYears);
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
			dialog.Show(activity.SupportFragmentManager, DialogEnterYear.TAG);

		}

		void OnSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			Spinner spinner = sender as Spinner;

			try
			{
				// If parsing fails, the previous value is kept.
				tmpRangeOfYears = int.Parse((spinner.GetItemAtPosition(e.Position)).ToString());
			}
			catch (FormatException)
			{
				return;
			}
		}

		bool ExpandSettingsBlock()
		{
			// Made visible before the animating check, so an ignored call still leaves the block
			// visible.
			settingsContainer.Visibility = ViewStates.Visible;

			if (mIsAnimating)
			{
				return true;
			}

			if (!mAnimatedDown) //down
			{
				// Opening passes the list height minus the block height, and shifts the list
				// container down by the block height. With a 1200 px list and a 300 px block, that
				// is 900 and 300 px.
				MyAnimation anim = new MyAnimation(mListView, (mListView.Height) - (settingsContainer.Height));
				anim.Duration = 500;
				mListView.StartAnimation(anim);
				anim.AnimationStart += anim_AnimationStartDown;
				anim.AnimationEnd += anim_AnimationEndDown;
				equinoxesSolsticesListContainer.Animate().TranslationYBy(settingsContainer.Height).SetDuration(500).Start();

				// set selected spinner items accoding to current range of years
				string currentRangeOfYears = rangeOfYears.ToString();
				// Preselects the spinner item that matches the active range, so the block opens
				// showing it. A changed position is reported through OnSpinnerItemSelected.
				var positionOfCurrentRangeOfYears = mSpinnerAdapter.GetPosition(currentRangeOfYears);
				mSpinner.SetSelection(positionOfCurrentRangeOfYears);
			}
			else //up
			{
				// Closing reverses the step: it passes the current list height plus the block
				// height and shifts the container back up.
				MyAnimation anim = new MyAnimation(mListView, (mListView.Height) + (settingsContainer.Height));
				anim.Duration = 500;
				mListView.StartAnimation(anim);
				anim.AnimationStart += anim_AnimationStartUp;
				anim.AnimationEnd += anim_AnimationEndUp;
				equinoxesSolsticesListContainer.Animate().TranslationYBy(-(settingsContainer.Height)).SetDuration(500).Start();
			}
			// Flipped when the animation is started, not when it ends.
			mAnimatedDown = !mAnimatedDown;
			return true;
		}

		void anim_AnimationEndUp(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			mIsAnimating = false;
			// Removes focus from the block's controls once it has closed.
			settingsContainer.ClearFocus();
		}

		void anim_AnimationEndDown(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			mIsAnimating = false;
		}

		void anim_AnimationStartDown(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
		{
			mIsAnimating = true;
			// The fade-in lasts 500 ms, matching the slide; the fade-out below takes 300 ms.
			settingsContainer.Animate().AlphaBy(1).SetDuration(500).Start();
		}


		void anim_AnimationStartUp(object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e)
		{
			mIsAnimating = true;
			settingsContainer.Animate().AlphaBy(-1).SetDuration(300).Start();
		}

		void RestoreCurrentSettingsForEquinoxesSolstices()
		{
			if (GetUserPreferences.Contains(KEY_RANGE_OF_YEARS))
			{
				rangeOfYears = GetUserPreferences.GetInt(KEY_RANGE_OF_YEARS, 0);
			}
		}

		static void SaveCurrentSettingsForEquinoxesSolstices(int range)
		{
			var editor = GetUserPreferences.Edit();
			editor.PutInt(KEY_RANGE_OF_YEARS, range);

			// Apply updates the in-memory preferences at once and writes the file in the
			// background.
			editor.Apply();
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
			// Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
			// ForwardInYears_Click does, so a resume or a rotation does not list past it.
			if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
			// Example with rangeOfYears 10 and currentYear 2995: Min(10, Max(1, 5)) = 5, so the
			// list ends at 3000 and the forward arrow is hidden.
			UpdateEquinoxesSolsticesListView(currentYear, Math.Min(rangeOfYears, Math.Max(1, restrictYearMax - currentYear)));
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutInt(KEY_CURRENT_YEAR, currentYear);
			// The open state is saved from mAnimatedDown and read back as isExpandSettingsBlock.
			outState.PutBoolean(KEY_EXPAND_SETTINGS_BLOCK, mAnimatedDown);
			base.OnSaveInstanceState(outState);
		}

		public override void OnDestroy()
		{
			// Undoes the hiding done in OnCreateView, so the activity's background image shows
			// again.
			bg.Visibility = ViewStates.Visible;
			//Remove the additional header for the fragment at destroy
			ViewGroup parentToolbar = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
			LinearLayout containerTitle = Activity.FindViewById<LinearLayout>(Resource.Id.containerTitle);
			parentToolbar.RemoveView(containerTitle);

			base.OnDestroy();
		}

		public bool OnPreDraw()
		{
			// Removed on the first call, so the block is reopened only once and not on every
			// frame.
			mListView.ViewTreeObserver.RemoveOnPreDrawListener(this);

			if (isExpandSettingsBlock)
			{
				ExpandSettingsBlock();
			}

			return true;
		}

		void Settings_OnBtnClick(object sender, EventArgs e)
		{
			// Toggles the block, then applies and stores the pending range.
			ExpandSettingsBlock();

			rangeOfYears = tmpRangeOfYears;

			// SAVE DATA
			SaveCurrentSettingsForEquinoxesSolstices(rangeOfYears);

			// Example with rangeOfYears 50 and currentYear 2960: 3010 ≥ 3000, so diff is 40 and
			// the list shows 2960 - 3000 with the forward arrow hidden. At 3000 or later, only
			// that year is listed.
			if ((currentYear + rangeOfYears) >= restrictYearMax)
			{
				if (currentYear >= restrictYearMax)
				{
					UpdateEquinoxesSolsticesListView(currentYear, 1);
				}
				else
				{
					int diff = Math.Abs(restrictYearMax - currentYear);
					UpdateEquinoxesSolsticesListView(currentYear, diff);
				}
				imgForwardYears.Visibility = ViewStates.Invisible;
				imgBackYears.Visibility = ViewStates.Visible;
			}
			else
			{
				UpdateEquinoxesSolsticesListView(currentYear, rangeOfYears);
				if (currentYear <= restrictYearMin)
				{
					imgBackYears.Visibility = ViewStates.Invisible;
					imgForwardYears.Visibility = ViewStates.Visible;
				}
			}
		}

		void BackInYears_Click(object sender, EventArgs e)
		{
			// Example with rangeOfYears 5: from -1996 the year becomes -2001, is clamped to -1999
			// and the back arrow hides. The list then covers -1999 - -1994.
			currentYear -= rangeOfYears;
			if (currentYear <= restrictYearMin)
			{
				currentYear = restrictYearMin;
				imgBackYears.Visibility = ViewStates.Invisible;
			}
			else if ((currentYear + rangeOfYears) <= restrictYearMax)
			{
				// Reached only above the minimum. The forward arrow returns once the span fits
				// under restrictYearMax.
				imgForwardYears.Visibility = ViewStates.Visible;
			}

			UpdateEquinoxesSolsticesListView(currentYear, rangeOfYears);
		}

		void ForwardInYears_Click(object sender, EventArgs e)
		{

			currentYear += rangeOfYears;
			// Example with rangeOfYears 1: from 2998 the year becomes 2999, and since 3000 does
			// not exceed 3000, 2999 - 3000 is listed. From 2999 it becomes 3000; 3001 exceeds the
			// limit, so the forward arrow hides and 3000 is listed alone.
			if ((currentYear + rangeOfYears) > restrictYearMax)
			{
				imgForwardYears.Visibility = ViewStates.Invisible;

				if (currentYear >= restrictYearMax)
				{
					currentYear = restrictYearMax;
					UpdateEquinoxesSolsticesListView(currentYear, 1);
				}
				else
				{
					int diff = restrictYearMax - currentYear;
					UpdateEquinoxesSolsticesListView(currentYear, diff);
				}
			}
			else
			{
				// The back arrow shows once stepping back a full span would stay at or above
				// restrictYearMin.
				if ((currentYear - rangeOfYears) >= restrictYearMin)
				{
					imgBackYears.Visibility = ViewStates.Visible;
				}

				UpdateEquinoxesSolsticesListView(currentYear, rangeOfYears);
			}
		}

		protected internal void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
		}
	}
}
