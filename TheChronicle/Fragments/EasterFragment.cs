/*
 * Shows a scrollable list of Easter dates for a span of years. The user moves the span with arrows
 * in the toolbar or jumps to a year through a dialog. OnCreateView takes over the activity's
 * toolbar: it adds a year selector to it and hides the activity's background image, and OnDestroy
 * restores the image and removes a view from the toolbar. currentYear and rangeOfYears are the
 * shared state. Each handler changes currentYear, keeps the span inside restrictYearMin and
 * restrictYearMax, and sets which arrows are visible. It then calls UpdateEasterListView, which
 * relabels the toolbar and replaces the list adapter. The first list is built in OnResume, after
 * OnCreateView has set currentYear.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Content.PM;
using Android.Icu.Util;
using Android.Provider;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using TheChronicle.Adapters;
using TheChronicle.Helpers;
using TheChronicle.Models;
using TheChronicle.DialogFragments;

using static Android.Views.ViewTreeObserver;
using AndroidX.Core.App;

namespace TheChronicle.Fragments
{
	public class EasterFragment : AndroidX.Fragment.App.Fragment
	{
		/// <summary>
		/// These fields are static, so they are shared by every instance of the class. Each
		/// OnCreateView overwrites them with the current activity and the year views found in its
		/// toolbar.
		/// </summary>
		static AppCompatActivity activity;
		AndroidX.AppCompat.Widget.Toolbar mToolbar;
		ImageView bg;
		View header;
		ListView mListView;
		LinearLayout easterListContainer;
		static TextView txtEasterYears;
		static ImageView imgBackYears;
		static ImageView imgForwardYears;

		List<EasterInfoView> mEasterItem = new List<EasterInfoView>();
		/// <summary>
		/// The span of years listed after currentYear. OnCreateView sets it to 3, so this initial
		/// value is replaced before any list is built.
		/// </summary>
		int rangeOfYears = 10;

		int currentYear;
		protected const string KEY_CURRENT_YEAR = "Current_year";

		/// <summary>
		/// Inclusive bounds for currentYear. They are passed to the year dialog and enforced by the
		/// arrow handlers.
		/// </summary>
		int restrictYearMax = 3000;
		int restrictYearMin = -442;

		public EasterFragment()
		{
			// Keeps this instance, and so its currentYear, across activity re-creation such as a
			// rotation.
			RetainInstance = true;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.content, null);
			activity = (AppCompatActivity)Activity;

			ViewGroup parentToolbar = (ViewGroup)Activity.FindViewById(Resource.Id.toolbar);
			int resId = Resource.Layout.year_selector_title;
			// Inflated with the toolbar as parent only to get its layout parameters. attachToRoot
			// is false, so the view is added explicitly below.
			View child = Activity.LayoutInflater.Inflate(resId, parentToolbar, false);
			// The child is not yet in the toolbar, so IndexOfChild returns -1, and AddView with -1
			// appends it after the toolbar's existing children.
			int index = parentToolbar.IndexOfChild(child);
			parentToolbar.AddView(child, index);

			mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			// The leading 80 is the alpha byte, which makes the toolbar colour semi-transparent.
			mToolbar.SetBackgroundColor(Android.Graphics.Color.ParseColor("#80002552"));

			bg = Activity.FindViewById<ImageView>(Resource.Id.ImageViewBg);
			bg.Visibility = ViewStates.Invisible;
			RelativeLayout parentBg = Activity.FindViewById<RelativeLayout>(Resource.Id.ContainerMain);
			parentBg.SetBackgroundResource(Resource.Color.colorPrimary);

			header = Activity.LayoutInflater.Inflate(Resource.Layout.easter_list_header, null);
			mListView = view.FindViewById<ListView>(Resource.Id.EasterListView);
			easterListContainer = view.FindViewById<LinearLayout>(Resource.Id.EasterListContainer);
			txtEasterYears = activity.FindViewById<TextView>(Resource.Id.txtYearView);
			imgBackYears = activity.FindViewById<ImageView>(Resource.Id.imgBackYearView);
			imgForwardYears = activity.FindViewById<ImageView>(Resource.Id.imgForwardYearView);
			//Hide the ImageView only the first run
			imgBackYears.Visibility = ViewStates.Invisible;
			imgForwardYears.Visibility = ViewStates.Invisible;

			imgBackYears.Click += new EventHandler(BackInYears_Click);
			imgForwardYears.Click += new EventHandler(ForwardInYears_Click);
			txtEasterYears.Click += new EventHandler(YearPicker_Click);

			rangeOfYears = 3;

			//A quick fix for update header after changed settings
			mListView.AddHeaderView(header);

			easterListContainer.BringToFront();

			// If saved state exists but holds no year, currentYear keeps its current field value.
			if (savedInstanceState != null)
			{
				if (savedInstanceState.KeySet().Contains(KEY_CURRENT_YEAR))
				{
					currentYear = savedInstanceState.GetInt(KEY_CURRENT_YEAR);
				}
			}
			else
			{
				currentYear = DateTime.Now.Year;
			}
			return view;
		}

		void UpdateEasterListView(int year, int range)
		{
			//This will update the text for year when changing the state of the screen
			txtEasterYears.Text = (range <= 1) ? $"{currentYear}" : $"{currentYear} - {currentYear + range}";
			// year is passed to the adapter helper, while the label above is built from
			// currentYear; every caller passes currentYear as year. For example, currentYear 2024
			// with range 3 gives the label "2024 - 2027". A new adapter replaces the list on each
			// call.
			mEasterItem = EasterListAdapter.GetListEasterDates(activity, year, range);
			mListView.Adapter = new EasterAdapter(activity, mEasterItem);
		}

		void YearPicker_Click(object sender, EventArgs e)
		{
			DialogEnterYear dialog = DialogEnterYear.NewInstance(
				delegate (int _currentYear)
				{
					// The dialog's callback switches to the UI thread before it touches any views.
					activity.RunOnUiThread(() =>
					{
						currentYear = _currentYear;

						// Example with rangeOfYears 3: picking 2998 gives 3001 ≥ 3000, so diff is
						// 2 and the list shows 2998 - 3000 with the forward arrow hidden. Picking
						// 3000 lists that year alone.
						if ((currentYear + rangeOfYears) >= restrictYearMax)
						{
							if (currentYear >= restrictYearMax)
							{
								UpdateEasterListView(currentYear, 1);
							}
							else
							{
								int diff = Math.Abs(restrictYearMax - currentYear);
								UpdateEasterListView(currentYear, diff);
							}

							imgForwardYears.Visibility = ViewStates.Invisible;
							imgBackYears.Visibility = ViewStates.Visible;
						}
						else
						{
							UpdateEasterListView(currentYear, rangeOfYears);
							// Both arrows show again after a jump away from a bound.
							imgBackYears.Visibility = imgForwardYears.Visibility = ViewStates.Visible;
							// At or below restrictYearMin the back arrow is hidden again. This
							// branch does not move currentYear up to the bound.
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

		public override void OnPause()
		{
			base.OnPause();
		}

		public override void OnResume()
		{
			base.OnResume();
			// The list is built here rather than in OnCreateView, so it is rebuilt on every return
			// to the page.
			// Near restrictYearMax the span is cut to end there and the forward arrow hidden, as
			// ForwardInYears_Click does, so a resume or a rotation does not list past it.
			if (currentYear + rangeOfYears > restrictYearMax) imgForwardYears.Visibility = ViewStates.Invisible;
			// Example with rangeOfYears 3: currentYear 2998 gives Min(3, Max(1, 2)) = 2.
			// currentYear 3000 gives Min(3, Max(1, 0)) = 1. currentYear 2024 keeps 3.
			UpdateEasterListView(currentYear, Math.Min(rangeOfYears, Math.Max(1, restrictYearMax - currentYear)));
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Only the year is saved; OnCreateView resets rangeOfYears to 3.
			outState.PutInt(KEY_CURRENT_YEAR, currentYear);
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

		void BackInYears_Click(object sender, EventArgs e)
		{
			// Example with rangeOfYears 3: from -440 the year becomes -443, is clamped to -442 and
			// the back arrow hides. The list then covers -442 - -439.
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

			UpdateEasterListView(currentYear, rangeOfYears);
		}

		void ForwardInYears_Click(object sender, EventArgs e)
		{

			currentYear += rangeOfYears;
			// Example with rangeOfYears 3: from 2995 the year becomes 2998. Since 3001 exceeds
			// 3000, the forward arrow hides and the list is cut to 2998 - 3000.
			if ((currentYear + rangeOfYears) > restrictYearMax)
			{
				imgForwardYears.Visibility = ViewStates.Invisible;

				if (currentYear >= restrictYearMax)
				{
					currentYear = restrictYearMax;
					UpdateEasterListView(currentYear, 1);
				}
				else
				{
					int diff = restrictYearMax - currentYear;
					UpdateEasterListView(currentYear, diff);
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

				UpdateEasterListView(currentYear, rangeOfYears);
			}
		}
	}
}
