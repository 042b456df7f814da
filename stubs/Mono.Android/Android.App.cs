// Stands in for Mono.Android's Android.App: Application, Activity (run by AndroidHost.Device), dialogs and their attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
	/// <summary>
	/// Imitates the Android.App types on the host. Activity keeps its intent, result, window and
	/// lifecycle flags, and hands starting, finishing and recreating to AndroidHost.Device, which
	/// drives the protected lifecycle through the internal Do entry points. Dialogs join
	/// Device.Dialogs on Show and leave it on Dismiss. AlertDialog keeps each button as text and
	/// handler and builds the Button views on request. The date and time dialogs put a picker in
	/// their view and report its value from the positive button.
	/// </summary>
	public class ContextThemeWrapper : ContextWrapper
	{
		Configuration overrideConfiguration;
		Resources resources;

		public ContextThemeWrapper() { }
		/// <summary>
		/// The theme id is ignored here, whereas on Android this constructor applies that theme to
		/// the wrapper.
		/// </summary>
		public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { }

		/// <summary>Resources of the base context with this configuration over them (before Resources is first read).</summary>
		public virtual void ApplyOverrideConfiguration(Configuration overrideConfiguration)
		{
			// Android throws if Resources was already read or an override was already set; this
			// stub instead replaces the override and drops the cached Resources, so the next read
			// rebuilds them.
			this.overrideConfiguration = overrideConfiguration;
			resources = null;
		}

		public override Resources Resources =>
			overrideConfiguration == null ? base.Resources : resources ??= base.CreateConfigurationContext(overrideConfiguration).Resources;
	}
}

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		/// <summary>The activity's Java name (the manifest's android:name).</summary>
		public string Name { get; set; }
		public bool NoHistory { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public Type ParentActivity { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Value { get; set; }
		public string Resource { get; set; }
	}

	public class Application : ContextWrapper
	{
		public interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityStarted(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityStopped(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityDestroyed(Activity activity);
		}

		internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

		public Application() { }
		protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

		public static Context Context => (Context)AndroidHost.Device.App ?? AndroidHost.Device.BaseContext;

		public virtual void OnCreate() { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
		public virtual void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);
	}

	public class Activity : ContextThemeWrapper
	{
		internal AndroidHost.HostWindow window;
		internal Intent intent;
		internal Result resultCode;
		internal Intent resultData;
		internal AndroidHost.Device.Request launch;
		internal AndroidHost.HostMenu menu;
		internal bool resumed, started, finishing, destroyed;

		public Activity() { }

		public virtual Application Application => AndroidHost.Device.App;
		public virtual Intent Intent { get => intent; set => intent = value; }
		public virtual Window Window => window ??= new AndroidHost.HostWindow(this);
		public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public virtual MenuInflater MenuInflater => new MenuInflater(this);
		public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
		public virtual View CurrentFocus { get { foreach (var v in Window.DecorView.Descendants()) if (v.HasFocus) return v; return null; } }
		public virtual string Title { get; set; }
		public bool IsFinishing => finishing;
		/// <summary>The options menu the host built after OnResume (null before).</summary>
		public IMenu OptionsMenu => menu;

		public virtual View FindViewById(int id) => Window.DecorView.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		public virtual void SetContentView(int layoutResID) => ((AndroidHost.HostWindow)Window).SetContentView(layoutResID);

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }

		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual void InvalidateOptionsMenu() { if (resumed) AndroidHost.Device.BuildMenu(this); }

		/// <summary>Pops the fragment back stack if there is one (AndroidHost.Device.FragmentBack), else finishes.</summary>
		public virtual void OnBackPressed()
		{
			if (AndroidHost.Device.FragmentBack?.Invoke(this) == true) return;
			Finish();
		}

		public virtual void Finish() => AndroidHost.Device.Finish(this);
		public virtual void Recreate() => AndroidHost.Device.Recreate(this);

		public override void StartActivity(Intent intent) => AndroidHost.Device.StartActivity(this, intent, -1, this);
		public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.Device.StartActivity(this, intent, requestCode, this);

		public void SetResult(Result resultCode) => SetResult(resultCode, null);
		public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

		public void RunOnUiThread(Action action)
		{
			if (AndroidHost.MainThread.IsMainThread) action(); else AndroidHost.MainThread.Post(action);
		}

		// Entry points for AndroidHost.Device (the lifecycle methods are protected, as on Android).
		internal void DoCreate(Bundle b) => OnCreate(b);
		internal void DoStart() => OnStart();
		internal void DoResume() { OnResume(); OnPostResume(); }
		internal void DoPause() => OnPause();
		internal void DoStop() => OnStop();
		internal void DoDestroy() => OnDestroy();
		internal void DoSave(Bundle b) => OnSaveInstanceState(b);
		internal void DoResult(int requestCode, Result code, Intent data) => OnActivityResult(requestCode, code, data);
	}

	/// <summary>A window over the activity: Show registers it in AndroidHost.Device.Dialogs, Dismiss removes it.</summary>
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		public interface IOnDismissListener : IDialogInterface.IOnDismissListener { }


		AndroidHost.HostWindow window;
		bool created;

		public Dialog(Context context) : this(context, 0) { }
		/// <summary>
		/// The theme id is ignored here, whereas Android styles the dialog window with it.
		/// </summary>
		public Dialog(Context context, int themeResId) { Context = context; }

		public Context Context { get; }
		public virtual Window Window => window ??= new AndroidHost.HostWindow(Context);
		public bool IsShowing { get; private set; }
		public bool CanceledOnTouchOutside { get; private set; } = true;
		public string Title { get; private set; }
		IDialogInterface.IOnDismissListener dismissListener;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }

		public virtual void SetTitle(string title) { Title = title; }
		public virtual void SetTitle(int titleId) { Title = Context.GetString(titleId); }
		public virtual void SetContentView(View view) => ((AndroidHost.HostWindow)Window).SetContentView(view);
		public virtual void SetContentView(int layoutResID) => ((AndroidHost.HostWindow)Window).SetContentView(layoutResID);
		public virtual View FindViewById(int id) => Window.DecorView.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
		public virtual void SetCanceledOnTouchOutside(bool cancel) { CanceledOnTouchOutside = cancel; }
		public virtual void SetOnDismissListener(IDialogInterface.IOnDismissListener listener) { dismissListener = listener; }

		public virtual void Show()
		{
			if (IsShowing) return;
			if (!created) { created = true; OnCreate(null); }
			IsShowing = true;
			AndroidHost.Device.Dialogs.Add(this);
			OnStart();
		}

		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			AndroidHost.Device.Dialogs.Remove(this);
			OnStop();
			dismissListener?.OnDismiss(this);
		}

		public virtual void Cancel()
		{
			if (!IsShowing) return;
			// Cancel only dismisses here; Android's also sends the cancel event to an
			// OnCancelListener before dismissing, and this stub keeps no such listener.
			Dismiss();
		}
	}

	/// <summary>Title, message, icon, an optional view, and up to three buttons that call their handler, then dismiss.</summary>
	public class AlertDialog : Dialog
	{
		public const int ThemeHoloLight = 3;

		readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler)> buttons =
			new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
		readonly Dictionary<DialogButtonType, Button> views = new Dictionary<DialogButtonType, Button>();

		public AlertDialog(Context context) : base(context) { }
		public AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

		public string Message { get; private set; }
		public int IconId { get; private set; }
		public View View { get; private set; }

		public void SetMessage(string message) { Message = message; }
		public void SetIcon(int iconId) { IconId = iconId; }
		public void SetView(View view) { View = view; SetContentView(view); }

		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButton((DialogButtonType)whichButton, text, handler);
		public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons[whichButton] = (text, handler); views.Remove(whichButton); }
		public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text, handler);

		/// <summary>The button's view (made when the dialog is created), or null if the dialog has no such button.</summary>
		public Button GetButton(int whichButton)
		{
			var which = (DialogButtonType)whichButton;
			if (!buttons.TryGetValue(which, out var b)) return null;
			// The Button is built on first request, even before Show, whereas Android's getButton
			// gives null until the dialog has been created; SetButton drops the built view, so the
			// next request rebuilds it with the new text and handler.
			if (!views.TryGetValue(which, out var v))
			{
				views[which] = v = new Button(Context) { Text = b.text };
				// The dialog's own listener: a Click += on the button replaces it, as on Android.
				v.SetOnClickListener(new ButtonListener(() => { b.handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); }));
			}
			return v;
		}

		sealed class ButtonListener : Java.Lang.Object, View.IOnClickListener { readonly Action run; public ButtonListener(Action run) { this.run = run; } public void OnClick(View v) => run(); }

		/// <summary>The buttons there are, as (which, text).</summary>
		public IEnumerable<(DialogButtonType which, string text)> Buttons
		{
			get { foreach (var kv in buttons) yield return (kv.Key, kv.Value.text); }
		}

		/// <summary>What a tap on the button does: its view's click listeners.</summary>
		public bool PressButton(DialogButtonType which) => GetButton((int)which)?.PerformClick() ?? false;

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

			public Builder(Context context) { this.context = context; }

			Builder Step(Action<AlertDialog> a) { steps.Add(a); return this; }
			public virtual Builder SetTitle(int titleId) => Step(d => d.SetTitle(titleId));
			public virtual Builder SetMessage(int messageId) => Step(d => d.SetMessage(context.GetString(messageId)));
			public virtual Builder SetIcon(int iconId) => Step(d => d.SetIcon(iconId));
			public virtual Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Positive, context.GetString(textId), handler));

			public virtual AlertDialog Create()
			{
				var d = new AlertDialog(context);
				foreach (var s in steps) s(d);
				return d;
			}
		}
	}

	/// <summary>Keeps the chosen date (month from 0); the positive button calls the listener with it.</summary>
	public class DatePickerDialog : AlertDialog
	{
		public interface IOnDateSetListener : Android.Runtime.IJavaObject
		{
			void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
		}

		public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
		{
			DatePicker = new DatePicker(context);
			DatePicker.UpdateDate(year, month, dayOfMonth);
			SetView(DatePicker);
			SetButton(DialogButtonType.Positive, context.GetString(Android.Resource.String.Ok),
				(s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			SetButton(DialogButtonType.Negative, context.GetString(Android.Resource.String.Cancel), null);
		}

		public DatePicker DatePicker { get; }
		public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
	}

	/// <summary>Keeps the chosen time; the positive button calls the listener with it.</summary>
	public class TimePickerDialog : AlertDialog
	{
		public interface IOnTimeSetListener : Android.Runtime.IJavaObject
		{
			void OnTimeSet(TimePicker view, int hourOfDay, int minute);
		}

		public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			TimePicker = new TimePicker(context) { Hour = hourOfDay, Minute = minute, Is24HourView = is24HourView };
			SetView(TimePicker);
			SetButton(DialogButtonType.Positive, context.GetString(Android.Resource.String.Ok),
				(s, e) => listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute));
			SetButton(DialogButtonType.Negative, context.GetString(Android.Resource.String.Cancel), null);
		}

		public TimePicker TimePicker { get; }
	}
}
