// Stands in for Google.Android.Material: the Snackbar is a bar of views (its text and action button) put at the foot of the
// window's content until its time is up; the floating action button is a plain image button.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Snackbar
{
	public class Snackbar : Java.Lang.Object
	{
		public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
		/// <summary>The library's ids of the bar's text and action views (snackbar_text, snackbar_action).</summary>
		internal const int TextId = 0x7e000001, ActionId = 0x7e000002;

		static Snackbar current;

		readonly ViewGroup parent;
		readonly LinearLayout bar;
		readonly Button action;
		readonly int duration;

		Snackbar(View view, string message, int duration)
		{
			View p = view;
			while (p.Parent is ViewGroup g && p.Id != global::Android.Resource.Id.Content) p = g;
			parent = p as ViewGroup ?? throw new Java.Lang.IllegalArgumentException("No suitable parent found from the given view. Please provide a valid view.");
			bar = new LinearLayout(view.Context);
			var text = new TextView(view.Context) { Text = message, Id = TextId };
			action = new Button(view.Context) { Visibility = ViewStates.Gone, Id = ActionId };
			bar.AddView(text);
			bar.AddView(action);
			this.duration = duration;
		}

		public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
		public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);

		public Snackbar SetAction(string text, Action<View> clickHandler)
		{
			action.Text = text;
			action.Visibility = string.IsNullOrEmpty(text) || clickHandler == null ? ViewStates.Gone : ViewStates.Visible;
			action.Click += (s, e) => { clickHandler(action); Dismiss(); };
			return this;
		}

		public Snackbar SetAction(int resId, Action<View> clickHandler) => SetAction(bar.Context.GetString(resId), clickHandler);

		public Snackbar SetActionTextColor(int color) { action.SetTextColor(new global::Android.Graphics.Color(color)); return this; }

		public void Show()
		{
			current?.Dismiss();
			current = this;
			parent.AddView(bar);
			if (duration != LengthIndefinite) AndroidHost.MainThread.PostDelayed(Dismiss, duration == LengthShort ? 1500 : duration == LengthLong ? 2750 : duration);
		}

		public void Dismiss()
		{
			if (current == this) current = null;
			parent.RemoveView(bar);
		}
	}
}

namespace Google.Android.Material.FloatingActionButton
{
	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }
		public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}

namespace Google.Android.Material.Tabs
{
	// Only imported by the app; nothing of it is used.
	public class TabLayout { }
}
