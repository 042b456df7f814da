// Stands in for Mono.Android's Android.Content (Context, Intent, SharedPreferences) and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Uri = Android.Net.Uri;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, Append = 32768 }

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, NoHistory = 0x40000000 }

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
		public string PackageName { get; }
		public string ClassName { get; }
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string WindowService = "window";

		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

		public abstract Resources Resources { get; }
		public abstract Context ApplicationContext { get; }
		public virtual AssetManager Assets => AssetManager.Instance;
		public virtual string PackageName => AndroidHost.Device.PackageName;
		public virtual PackageManager PackageManager => PackageManager.Instance;
		public virtual Java.IO.File FilesDir => Dir("files");
		public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Dir("databases").Path, name);
		public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new AndroidHost.HostContext(new Resources(overrideConfiguration));
		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => AndroidHost.SharedPreferences.Get(name);
		public virtual Java.Lang.Object GetSystemService(string name) => AndroidHost.Device.SystemService(this, name);
		public virtual void StartActivity(Intent intent) => AndroidHost.Device.StartActivity(this, intent, -1, null);

		static Java.IO.File Dir(string name)
		{
			var dir = Path.Combine(AndroidHost.Device.DataDir, name);
			Directory.CreateDirectory(dir);
			return new Java.IO.File(dir);
		}
	}

	public class ContextWrapper : Context
	{
		Context mBase;
		public ContextWrapper() { }
		public ContextWrapper(Context @base) { mBase = @base; }
		public Context BaseContext => mBase;
		protected virtual void AttachBaseContext(Context @base) { mBase = @base; }
		internal void HostAttach(Context @base) => AttachBaseContext(@base);

		/// <summary>
		/// When no base context is attached, this stub falls back to the host's base context;
		/// Android's ContextWrapper calls the null base and throws.
		/// </summary>
		public override Resources Resources => mBase?.Resources ?? AndroidHost.Device.BaseContext.Resources;
		/// <summary>
		/// Always returns the host app here; Android's ContextWrapper asks its base context for the
		/// application context.
		/// </summary>
		public override Context ApplicationContext => AndroidHost.Device.App;
		public override Context CreateConfigurationContext(Configuration c) => (mBase ?? AndroidHost.Device.BaseContext).CreateConfigurationContext(c);
	}

	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public interface IDialogInterface : Android.Runtime.IJavaObject
	{
		void Cancel();
		void Dismiss();

		public interface IOnDismissListener : Android.Runtime.IJavaObject { void OnDismiss(IDialogInterface dialog); }
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(DialogButtonType which) { Which = which; }
		public DialogButtonType Which { get; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";

		Bundle extras;

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Uri uri) { Action = action; Data = uri; }
		/// <summary>
		/// The package context is ignored and the Type itself is stored as the component; Android
		/// builds a ComponentName from the context's package and the class name.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(Intent o) { Action = o.Action; Data = o.Data; Component = o.Component; Flags = o.Flags; Package = o.Package; if (o.extras != null) extras = new Bundle(o.extras); }

		public string Action { get; set; }
		public virtual Uri Data { get; set; }
		/// <summary>The activity class this Intent names (a Type, or a class name string), or null.</summary>
		internal object Component { get; set; }
		public ActivityFlags Flags { get; set; }
		internal string Package { get; private set; }
		public virtual Bundle Extras => extras == null ? null : new Bundle(extras);

		Intent Put(string name, object value) { (extras ??= new Bundle())[name] = value; return this; }
		public virtual Intent PutExtra(string name, bool value) => Put(name, value);
		public virtual Intent PutExtra(string name, int value) => Put(name, value);
		public virtual Intent PutExtra(string name, double value) => Put(name, value);
		public virtual Intent PutExtra(string name, string value) => Put(name, value);
		public virtual Intent PutExtra(string name, string[] value) => Put(name, value);
		public virtual bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
		public virtual string GetStringExtra(string name) => extras?.GetString(name);
		public virtual Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public virtual Intent SetData(Uri data) { Data = data; return this; }
		public virtual Intent SetPackage(string packageName) { Package = packageName; return this; }

		/// <summary>Only the app's own activities handle intents here.</summary>
		public virtual ComponentName ResolveActivity(PackageManager pm)
		{
			var type = AndroidHost.Device.ActivityType(this);
			return type == null ? null : new ComponentName(AndroidHost.Device.PackageName, type.FullName);
		}
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		bool Contains(string key);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
		void Apply();
	}
}

namespace Android.Content.PM
{
	public enum Permission { Granted = 0, Denied = -1 }

	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, ReverseLandscape = 8, ReversePortrait = 9 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager();

		public class NameNotFoundException : Java.Lang.Exception
		{
			public NameNotFoundException(string name) : base(name) { }
		}

		/// <summary>Only the app itself is installed; its version comes from Properties/AndroidManifest.xml (else 1.0 / 1, the Android build's defaults).</summary>
		public virtual PackageInfo GetPackageInfo(string packageName, int flags)
		{
			if (packageName != AndroidHost.Device.PackageName) throw new NameNotFoundException(packageName);
			return new PackageInfo { PackageName = packageName, VersionName = AndroidHost.Device.Manifest("versionName") ?? "1.0",
				VersionCode = int.TryParse(AndroidHost.Device.Manifest("versionCode"), out var c) ? c : 1 };
		}
	}
}

namespace AndroidHost
{
	using Android.Content;

	/// <summary>The base context of the app and of configuration contexts: its own Resources.</summary>
	public sealed class HostContext : Context
	{
		readonly Resources resources;
		public HostContext(Resources resources) { this.resources = resources; }
		public override Resources Resources => resources;
		public override Context ApplicationContext => Device.App ?? (Context)this;
	}

	/// <summary>SharedPreferences kept in DataDir/shared_prefs/&lt;name&gt;.json (one JSON object of key: value).</summary>
	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
		readonly string file;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static SharedPreferences Get(string name)
		{
			var file = Path.Combine(Device.DataDir, "shared_prefs", name + ".json");
			lock (open)
			{
				if (!open.TryGetValue(file, out var p)) open[file] = p = new SharedPreferences(file);
				return p;
			}
		}

		internal static void Forget() { lock (open) open.Clear(); }

		SharedPreferences(string file)
		{
			this.file = file;
			if (!System.IO.File.Exists(file)) return;
			using var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(file));
			foreach (var p in doc.RootElement.EnumerateObject())
			{
				var v = p.Value;
				values[p.Name] = v.ValueKind switch
				{
					System.Text.Json.JsonValueKind.String => v.GetString(),
					System.Text.Json.JsonValueKind.True => true,
					System.Text.Json.JsonValueKind.False => false,
					System.Text.Json.JsonValueKind.Number => v.GetInt32(),
					_ => null
				};
			}
		}

		T Get<T>(string key, T def) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : def; }
		public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
		public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
		public int GetInt(string key, int defValue) => Get(key, defValue);
		public string GetString(string key, string defValue) => Get(key, defValue);
		public ISharedPreferencesEditor Edit() => new Editor(this);

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			readonly HashSet<string> removed = new HashSet<string>();
			public Editor(SharedPreferences prefs) { this.prefs = prefs; }
			ISharedPreferencesEditor Put(string key, object v) { changes[key] = v; removed.Remove(key); return this; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutString(string key, string value) { if (value != null) return Put(key, value); changes.Remove(key); removed.Add(key); return this; }
			public void Apply()
			{
				lock (prefs.values)
				{
					foreach (var k in removed) prefs.values.Remove(k);
					foreach (var kv in changes) prefs.values[kv.Key] = kv.Value;
					Directory.CreateDirectory(Path.GetDirectoryName(prefs.file));
					System.IO.File.WriteAllText(prefs.file, System.Text.Json.JsonSerializer.Serialize(prefs.values));
				}
			}
		}
	}
}
