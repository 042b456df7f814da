// Stands in for AndroidX.Core: compat helpers over the stand-in's resources; permissions asked are granted at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		internal static readonly HashSet<string> granted = new HashSet<string>();

		public static int GetColor(Context context, int id) => context.Resources.GetColor(id, null);
		public static int CheckSelfPermission(Context context, string permission) => (int)(granted.Contains(permission) ? Permission.Granted : Permission.Denied);
	}
}

namespace AndroidX.Core.Content.Resources
{
	public sealed class ResourcesCompat : Java.Lang.Object
	{
		public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme);
		public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => new ResourceDrawable(id);
	}
}

namespace AndroidX.Core.Content.PM
{
	public class PackageInfoCompat : Java.Lang.Object
	{
		public static long GetLongVersionCode(PackageInfo info) => info.VersionCode;
	}
}

namespace AndroidX.Core.App
{
	public class ActivityCompat : AndroidX.Core.Content.ContextCompat
	{
		// The user is never asked twice here: every request is granted.
		public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;

		/// <summary>The user grants the permissions at once; the activity hears of it after this call, as on Android.</summary>
		public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
		{
			foreach (var p in permissions) granted.Add(p);
			if (activity is ComponentActivity c)
				AndroidHost.MainThread.Post(() => c.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
		}
	}

	public class NavUtils : Java.Lang.Object
	{
		/// <summary>Back to the parent activity ([Activity(ParentActivity = ...)]): the activities above it finish; it is started if not running.</summary>
		public static void NavigateUpFromSameTask(Android.App.Activity sourceActivity)
		{
			var parent = sourceActivity.GetType().GetCustomAttribute<ActivityAttribute>()?.ParentActivity
				?? throw new Java.Lang.IllegalArgumentException($"Activity {sourceActivity.GetType().Name} does not have a parent activity name specified.");
			var stack = AndroidHost.Device.Activities.ToList();
			int i = stack.FindLastIndex(a => a.GetType() == parent && !a.IsFinishing);
			if (i < 0) sourceActivity.StartActivity(new Intent(sourceActivity, parent).AddFlags(ActivityFlags.ClearTop));
			for (int j = stack.Count - 1; j > i; j--) stack[j].Finish();
		}
	}
}

namespace AndroidX.Core.Graphics
{
	public sealed class BlendModeCompat : Java.Lang.Enum
	{
		BlendModeCompat(PorterDuff.Mode mode) : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { Mode = mode; }
		internal PorterDuff.Mode Mode { get; }
		public static BlendModeCompat SrcAtop { get; } = new BlendModeCompat(PorterDuff.Mode.SrcAtop);
	}

	public class BlendModeColorFilterCompat : Java.Lang.Object
	{
		sealed class Filter : ColorFilter
		{
			internal Filter(int color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
			internal int Color { get; }
			internal PorterDuff.Mode Mode { get; }
		}

		public static ColorFilter CreateBlendModeColorFilterCompat(int color, BlendModeCompat blendModeCompat) => new Filter(color, blendModeCompat.Mode);
	}
}

namespace AndroidX.Core.Graphics.Drawable
{
	// Only imported by the app; nothing of it is used.
	public sealed class DrawableCompat : Java.Lang.Object { }
}

namespace AndroidX.Core.Text
{
	// Only imported by the app; nothing of it is used.
	public sealed class HtmlCompat : Java.Lang.Object { }
}
