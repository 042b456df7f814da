// The stand-in device: starts the app, keeps the activity back stack and runs each activity's lifecycle, as Android's ActivityManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidHost
{
	/// <summary>
	/// The device. Start and finish are posted to the main thread (as on Android), so they run when it is pumped
	/// (<see cref="MainThread.RunPending"/>, <see cref="Settle"/>). Hooks for the AndroidX part: <see cref="FragmentBack"/>,
	/// <see cref="FragmentMenus"/>, <see cref="FragmentMenuSelected"/>, and the result callback of
	/// <see cref="StartActivity(Context, Intent, int, Activity, Action{Result, Intent})"/> for ActivityResultLaunchers.
	/// </summary>
	public static class Device
	{
		internal sealed class Request
		{
			public int RequestCode;
			public Activity Caller;
			public Action<Result, Intent> OnResult;
		}

		static readonly List<Activity> stack = new List<Activity>();
		static Assembly appAssembly;
		static readonly InputMethodManagerHolder services = new InputMethodManagerHolder();

		public static Application App { get; private set; }
		/// <summary>The device's own context: the system configuration's Resources.</summary>
		public static Context BaseContext { get; private set; } = new HostContext(new Resources(new Configuration()));
		public static IReadOnlyList<Activity> Activities => stack;
		public static Activity Top => stack.Count == 0 ? null : stack[stack.Count - 1];
		public static List<Dialog> Dialogs { get; } = new List<Dialog>();
		public static List<string> Toasts { get; } = new List<string>();
		/// <summary>The app's data folder (files, shared_prefs, databases); set before Launch.</summary>
		public static string DataDir { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".thechronicle");
		/// <summary>Intents naming no class of the app: true if handled, else StartActivity throws ActivityNotFoundException.</summary>
		public static Func<Intent, bool> ExternalIntentHandler { get; set; }
		/// <summary>Activity.OnBackPressed asks this first (pop the fragment back stack; true if it did).</summary>
		public static Func<Activity, bool> FragmentBack { get; set; }
		/// <summary>Called after the activity's OnCreateOptionsMenu, to add its fragments' items.</summary>
		public static Action<Activity, IMenu> FragmentMenus { get; set; }
		/// <summary>Called when the activity's OnOptionsItemSelected returns false: the fragments' turn.</summary>
		public static Func<Activity, IMenuItem, bool> FragmentMenuSelected { get; set; }

		public static string PackageName => Manifest("package") ?? appAssembly?.GetName().Name.ToLowerInvariant();

		/// <summary>An attribute of the manifest element of the app's Properties/AndroidManifest.xml (android: or plain), or null.</summary>
		public static string Manifest(string attribute)
		{
			var file = appAssembly == null ? null : Path.Combine(Path.GetDirectoryName(appAssembly.Location), "Properties", "AndroidManifest.xml");
			if (file == null || !File.Exists(file)) return null;
			var root = XDocument.Load(file).Root;
			return (string)root.Attribute(XName.Get(attribute, "http://schemas.android.com/apk/res/android")) ?? (string)root.Attribute(attribute);
		}

		/// <summary>Starts the app afresh on the calling thread (which becomes the main thread): resources, the [Application] class (AttachBaseContext, OnCreate), then the MainLauncher activity.</summary>
		public static void Launch(Assembly app)
		{
			MainThread.Attach();
			// The last launch's activities end (their fragments are let go), as when the user leaves the app.
			foreach (var a in stack.ToArray()) Destroy(a);
			stack.Clear(); Dialogs.Clear(); Toasts.Clear();
			SharedPreferences.Forget(); ResourceValues.Forget();
			Java.Util.Locale.Default = new Java.Util.Locale("en", "US");
			appAssembly = app;
			ResourceTable.Load(app);
			BaseContext = new HostContext(new Resources(new Configuration()));
			var types = app.GetTypes();
			var appType = types.FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute)) && typeof(Application).IsAssignableFrom(t)) ?? typeof(Application);
			App = (Application)Activator.CreateInstance(appType, true);
			App.HostAttach(BaseContext);
			App.OnCreate();
			var main = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException("The app has no [Activity(MainLauncher = true)]");
			StartActivity(App, new Intent(App, main) { Action = "android.intent.action.MAIN" }, -1, null);
			Settle();
		}

		/// <summary>The activity class the Intent names (a Type, or a class name or [Activity(Name)]), or null.</summary>
		public static Type ActivityType(Intent intent)
		{
			if (intent?.Component is Type t) return typeof(Activity).IsAssignableFrom(t) ? t : null;
			if (!(intent?.Component is string name)) return null;
			return new[] { appAssembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null)
				.Select(a => a.GetType(name)).FirstOrDefault(x => x != null && typeof(Activity).IsAssignableFrom(x))
				?? appAssembly?.GetTypes().FirstOrDefault(x => x.GetCustomAttribute<ActivityAttribute>()?.Name == name);
		}

		public static void StartActivity(Context from, Intent intent, int requestCode, Activity caller) => StartActivity(from, intent, requestCode, caller, null);

		/// <summary>Starts the activity the Intent names; its result (SetResult, then Finish) goes to onResult if given,
		/// else to caller.OnActivityResult when requestCode &gt;= 0.</summary>
		public static void StartActivity(Context from, Intent intent, int requestCode, Activity caller, Action<Result, Intent> onResult)
		{
			var type = ActivityType(intent);
			if (type == null)
			{
				if (ExternalIntentHandler?.Invoke(intent) == true) return;
				throw new ActivityNotFoundException($"No Activity found to handle Intent {{ act={intent?.Action} dat={intent?.Data} }}");
			}
			var request = new Request { RequestCode = requestCode, Caller = caller, OnResult = onResult };
			MainThread.Post(() => Create(type, new Intent(intent), request, null, stack.Count));
		}

		static void Each(Action<Application.IActivityLifecycleCallbacks> f)
		{
			if (App != null) foreach (var c in App.callbacks.ToArray()) f(c);
		}

		static void Create(Type type, Intent intent, Request request, Bundle saved, int index)
		{
			var below = index > 0 ? stack[index - 1] : null;
			if (below != null && below.resumed && index == stack.Count) Pause(below);
			var a = (Activity)Activator.CreateInstance(type, true);
			a.intent = intent;
			a.launch = request;
			stack.Insert(index, a);
			a.HostAttach(BaseContext);
			a.ApplyOverrideConfiguration(new Configuration(a.BaseContext?.Resources.Configuration ?? BaseContext.Resources.Configuration));
			// The title is the activity's label, as the manifest gives it.
			a.Title = Inflation.Text(a, type.GetCustomAttribute<ActivityAttribute>()?.Label);
			a.DoCreate(saved);
			Each(c => c.OnActivityCreated(a, saved));
			if (a.finishing || Top != a) return;
			Resume(a);
			if (below == null || below.destroyed) return;
			if (below.started) Stop(below);
			if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
			{
				below.finishing = true;
				stack.Remove(below);
				Destroy(below);
			}
		}

		static void Pause(Activity a) { a.resumed = false; a.DoPause(); Each(c => c.OnActivityPaused(a)); }
		static void Stop(Activity a) { a.started = false; a.DoStop(); Each(c => c.OnActivityStopped(a)); }

		static void Resume(Activity a)
		{
			if (!a.started)
			{
				a.started = true;
				a.DoStart();
				Each(c => c.OnActivityStarted(a));
			}
			a.resumed = true;
			a.DoResume();
			Each(c => c.OnActivityResumed(a));
			if (a.resumed) BuildMenu(a);
		}

		static void Destroy(Activity a)
		{
			a.destroyed = true;
			a.DoDestroy();
			Each(c => c.OnActivityDestroyed(a));
			Dialogs.RemoveAll(d => d.Context == a);
		}

		/// <summary>Builds the activity's options menu: OnCreateOptionsMenu, then the fragments' items.</summary>
		public static void BuildMenu(Activity a)
		{
			var menu = new HostMenu();
			a.OnCreateOptionsMenu(menu);
			FragmentMenus?.Invoke(a, menu);
			a.menu = menu;
		}

		/// <summary>Chooses the item of the top activity's options menu (or a toolbar item such as Android.Resource.Id.Home).</summary>
		public static bool SelectMenuItem(int id)
		{
			var a = Top;
			if (a == null) return false;
			var item = a.menu?.FindItem(id) ?? new HostMenuItem(0, id, 0, null);
			return a.OnOptionsItemSelected(item) || (FragmentMenuSelected?.Invoke(a, item) ?? false);
		}

		internal static void Finish(Activity a)
		{
			if (a.finishing) return;
			a.finishing = true;
			MainThread.Post(() =>
			{
				if (a.destroyed) return;
				bool top = Top == a;
				if (a.resumed) Pause(a);
				stack.Remove(a);
				var below = Top;
				if (top && below != null)
				{
					if (!below.started) { below.started = true; below.DoStart(); Each(c => c.OnActivityStarted(below)); }
				}
				DeliverResult(a);
				if (top && below != null) Resume(below);
				if (a.started) Stop(a);
				Destroy(a);
			});
		}

		static void DeliverResult(Activity a)
		{
			var r = a.launch;
			if (r == null) return;
			if (r.OnResult != null) r.OnResult(a.resultCode, a.resultData);
			else if (r.RequestCode >= 0 && r.Caller != null && !r.Caller.destroyed) r.Caller.DoResult(r.RequestCode, a.resultCode, a.resultData);
		}

		/// <summary>Destroys the activity and creates its class anew in its place, with the Bundle OnSaveInstanceState filled.</summary>
		internal static void Recreate(Activity a)
		{
			MainThread.Post(() =>
			{
				int index = stack.IndexOf(a);
				if (index < 0 || a.destroyed) return;
				var saved = new Bundle();
				if (a.resumed) Pause(a);
				a.DoSave(saved);
				Each(c => c.OnActivitySaveInstanceState(a, saved));
				if (a.started) Stop(a);
				stack.RemoveAt(index);
				Destroy(a);
				Create(a.GetType(), a.intent, a.launch, saved, index);
			});
		}

		/// <summary>The Back key: cancels the dialog on top, else the top activity's OnBackPressed.</summary>
		public static void Back()
		{
			var d = Dialogs.LastOrDefault();
			if (d != null) d.Cancel();
			else Top?.OnBackPressed();
			Settle();
		}

		/// <summary>Runs what is due, then a layout pass (PreDraw, GlobalLayout) over the top window and the dialogs, then what that posted.</summary>
		public static void Settle()
		{
			MainThread.RunPending();
			var windows = new List<View>();
			if (Top?.window != null) windows.Add(Top.window.DecorView);
			windows.AddRange(Dialogs.ToArray().Select(d => d.Window.DecorView));
			foreach (var w in windows)
			{
				w.ViewTreeObserver.DispatchOnPreDraw();
				w.ViewTreeObserver.DispatchOnGlobalLayout();
			}
			MainThread.RunPending();
		}

		/// <summary>Context.GetSystemService: layout_inflater, input_method, window.</summary>
		public static Java.Lang.Object SystemService(Context context, string name)
		{
			switch (name)
			{
				case Context.LayoutInflaterService: return LayoutInflater.From(context);
				case Context.InputMethodService: return services.InputMethod;
				case Context.WindowService: return services.Window;
				default: return null;
			}
		}

		sealed class InputMethodManagerHolder
		{
			public readonly Android.Views.InputMethods.InputMethodManager InputMethod = new Android.Views.InputMethods.InputMethodManager();
			public readonly HostWindowManager Window = new HostWindowManager();
		}
	}
}
