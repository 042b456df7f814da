// Stands in for AndroidX.AppCompat.App: AppCompatActivity with its support action bar over a Toolbar, the AppCompat
// AlertDialog (an Android.App.AlertDialog, so the device presses its buttons alike), and the drawer toggle.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace AndroidX.AppCompat.App
{
	public class AppCompatActivity : FragmentActivity
	{
		ActionBar actionBar;

		public virtual ActionBar SupportActionBar => actionBar;

		/// <summary>The toolbar becomes the action bar: its navigation button, with no listener of its own, selects Home.</summary>
		public virtual void SetSupportActionBar(Toolbar toolbar)
		{
			actionBar = toolbar == null ? null : new ToolbarActionBar(toolbar);
			if (toolbar == null) return;
			toolbar.HomeSelected = () => AndroidHost.Device.SelectMenuItem(Android.Resource.Id.Home);
			if (toolbar.Title == null && Title != null) toolbar.Title = Title;
		}
	}

	public abstract class ActionBar : Java.Lang.Object
	{
		public abstract string Title { get; set; }
		public abstract void SetTitle(int resId);
		public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
		public abstract void SetHomeAsUpIndicator(int resId);
	}

	sealed class ToolbarActionBar : ActionBar
	{
		readonly Toolbar toolbar;
		bool homeAsUp;
		int indicator;
		internal ToolbarActionBar(Toolbar toolbar) { this.toolbar = toolbar; }
		public override string Title { get => toolbar.Title; set => toolbar.Title = value; }
		public override void SetTitle(int resId) => toolbar.Title = toolbar.Context.GetString(resId);
		public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { homeAsUp = showHomeAsUp; Apply(); }
		// 0: the theme's up arrow.
		public override void SetHomeAsUpIndicator(int resId) { indicator = resId; Apply(); }

		// Home as up puts the indicator in the toolbar's navigation button.
		void Apply()
		{
			toolbar.NavigationButton.SetImageResource(homeAsUp ? indicator : 0);
			toolbar.NavigationButton.Visibility = homeAsUp ? ViewStates.Visible : ViewStates.Gone;
		}
	}

	public class AppCompatDialog : Dialog
	{
		public AppCompatDialog(Context context) : base(context) { }
		public AppCompatDialog(Context context, int theme) : base(context, theme) { }
	}

	public class AppCompatDialogFragment : DialogFragment
	{
		/// <summary>
		/// The dialog gets no theme here, while AppCompat passes the fragment's Theme.
		/// </summary>
		public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(Context);
	}

	public class AlertDialog : Android.App.AlertDialog
	{
		protected internal AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

		/// <summary>
		/// Only a title, a view and the positive and negative buttons can be set here. AppCompat's
		/// builder offers many more setters.
		/// </summary>
		public new class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly int theme;
			readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

			public Builder(Context context) : this(context, 0) { }
			public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

			Builder Step(Action<AlertDialog> a) { steps.Add(a); return this; }
			public virtual Builder SetTitle(int titleId) => Step(d => d.SetTitle(titleId));
			public virtual Builder SetView(View view) => Step(d => d.SetView(view));
			public virtual Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Positive, context.GetString(textId), handler));
			public virtual Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Negative, context.GetString(textId), handler));

			public virtual AlertDialog Create()
			{
				var d = new AlertDialog(context, theme);
				foreach (var s in steps) s(d);
				return d;
			}
		}
	}

	/// <summary>
	/// The constructor and the four drawer callbacks do nothing in this stub. AppCompat's toggle
	/// animates the menu icon into an arrow as the drawer slides and updates its content
	/// description.
	/// </summary>
	public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
	{
		public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }

		public virtual void OnDrawerOpened(View drawerView) { }
		public virtual void OnDrawerClosed(View drawerView) { }
		public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged(int newState) { }
	}
}
