// Stands in for the Android-Image-Cropper library (TheArtOfDev.Edmodo.Cropper): its crop activity returns the device's picture
// (AndroidHost.Gallery) as the cropped image, or is cancelled when there is none.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Uri = Android.Net.Uri;

namespace TheArtOfDev.Edmodo.Cropper
{
	public sealed class CropImage : Java.Lang.Object
	{
		public static ActivityBuilder Activity() => new ActivityBuilder();

		public static ActivityResult GetActivityResult(Intent data) => data?.Data == null ? null : new ActivityResult(data.Data);

		public sealed class ActivityBuilder : Java.Lang.Object
		{
			internal ActivityBuilder() { }
			/// <summary>
			/// These setters ignore their arguments and just return the builder, so the shape,
			/// aspect ratio and sizes never reach the crop, unlike the library, which applies them
			/// to the cropped image.
			/// </summary>
			public ActivityBuilder SetAllowFlipping(bool allowFlipping) => this;
			public ActivityBuilder SetCropShape(CropImageView.CropShape cropShape) => this;
			public ActivityBuilder SetFixAspectRatio(bool fixAspectRatio) => this;
			public ActivityBuilder SetMinCropResultSize(int minCropResultWidth, int minCropResultHeight) => this;
			public ActivityBuilder SetRequestedSize(int reqWidth, int reqHeight, CropImageView.RequestSizeOptions options) => this;
			public Intent GetIntent(Context context) => new Intent(context, typeof(CropImageActivity));
		}

		public class ActivityResult : Java.Lang.Object
		{
			internal ActivityResult(Uri uri) { Uri = uri; }
			public Uri Uri { get; }
		}
	}

	public class CropImageActivity : Android.App.Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var cropped = AndroidHost.Gallery.Take("cropped");
			if (cropped == null) SetResult(Result.Canceled);
			else SetResult(Result.Ok, new Intent().SetData(Uri.FromFile(new Java.IO.File(cropped))));
			Finish();
		}
	}

	public class CropImageView : FrameLayout
	{
		public CropImageView(Context context) : base(context) { }
		public CropImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public sealed class CropShape : Java.Lang.Enum
		{
			CropShape() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
			public static CropShape Oval { get; } = new CropShape();
		}

		public sealed class RequestSizeOptions : Java.Lang.Enum
		{
			RequestSizeOptions() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
			public static RequestSizeOptions ResizeInside { get; } = new RequestSizeOptions();
		}
	}
}
