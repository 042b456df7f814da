// Stands in for the Dhaval2404 ImagePicker library: its picking activity returns the device's picture (AndroidHost.Gallery)
// as the result's data Uri, or is cancelled when there is none.
using Android.App;
using Android.Content;
using Android.OS;

namespace Dhaval2404.ImagePickerLib
{
	public sealed class ImagePicker : Java.Lang.Object
	{
		public static Companion MCompanion { get; } = new Companion();

		public sealed class Companion : Java.Lang.Object
		{
			public Builder With(Activity activity) => new Builder(activity);
		}

		public sealed class Builder : Java.Lang.Object
		{
			readonly Activity activity;
			internal Builder(Activity activity) { this.activity = activity; }
			public Builder Provider(Constants.ImageProvider imageProvider) => this;
			public Builder Crop() => this;
			public Builder Compress(int maxSize) => this;
			public Builder MaxResultSize(int width, int height) => this;
			public void Start(int reqCode) => activity.StartActivityForResult(new Intent(activity, typeof(Dhaval2404.ImagePicker.ImagePickerActivity)), reqCode);
		}
	}

}

namespace Dhaval2404.ImagePicker
{
	public class ImagePickerActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var picked = AndroidHost.Gallery.Take("IMG_");
			if (picked == null) SetResult(Result.Canceled);
			else SetResult(Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(picked))));
			Finish();
		}
	}
}

namespace Dhaval2404.ImagePickerLib.Constants
{
	public sealed class ImageProvider : Java.Lang.Enum
	{
		ImageProvider() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
		public static ImageProvider Gallery { get; } = new ImageProvider();
	}
}

namespace Dhaval2404.ImagePicker.Util
{
	// Only imported by the app; nothing of it is used.
	public static class FileUtil { }
}
