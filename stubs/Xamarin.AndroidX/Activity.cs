// Stands in for AndroidX.Activity and AndroidX.Core.App's ComponentActivity: activity results through launchers
// (the started activity's SetResult reaches the callback when it finishes) and permission results.
using System;
using Android.Content;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;

namespace AndroidX.Core.App
{
	public class ComponentActivity : Android.App.Activity
	{
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
	}
}

namespace AndroidX.Activity
{
	public class ComponentActivity : AndroidX.Core.App.ComponentActivity
	{
		/// <summary>
		/// The contract is ignored, so every launcher starts an activity for a result. AndroidX
		/// acts by the contract given, and it throws if registration comes once the owner has
		/// started.
		/// </summary>
		public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback)
			=> new ActivityResultLauncher.Host(() => this, callback);
	}
}

namespace AndroidX.Activity.Result
{
	public interface IActivityResultCallback : Android.Runtime.IJavaObject
	{
		void OnActivityResult(Java.Lang.Object result);
	}

	public class ActivityResult : Java.Lang.Object
	{
		public ActivityResult(int resultCode, Intent data) { ResultCode = resultCode; Data = data; }
		public virtual int ResultCode { get; }
		public virtual Intent Data { get; }
	}

	public abstract class ActivityResultLauncher : Java.Lang.Object
	{
		public abstract void Launch(Java.Lang.Object input);

		// StartActivityForResult's launcher: the Intent is started from the owner's activity; its result goes to the callback.
		internal sealed class Host : ActivityResultLauncher
		{
			readonly Func<Android.App.Activity> activity;
			readonly IActivityResultCallback callback;
			internal Host(Func<Android.App.Activity> activity, IActivityResultCallback callback) { this.activity = activity; this.callback = callback; }

			public override void Launch(Java.Lang.Object input)
			{
				var a = activity() ?? throw new Java.Lang.IllegalStateException("The launcher's owner is not attached to an activity");
				AndroidHost.Device.StartActivity(a, (Intent)input, -1, a, (code, data) => callback.OnActivityResult(new ActivityResult((int)code, data)));
			}
		}
	}
}

namespace AndroidX.Activity.Result.Contract
{
	public abstract class ActivityResultContract : Java.Lang.Object { }

	public sealed class ActivityResultContracts : Java.Lang.Object
	{
		public sealed class StartActivityForResult : ActivityResultContract { }
	}
}
