/*
 * Activity-result callback for an image crop: on an OK result that carries data, it reads the crop
 * result through CropImage.GetActivityResult and hands the cropped image's Uri to the handler
 * given at construction. Any other result is ignored.
 */
using System;
using Android.Net;
using AndroidX.Activity.Result;
using Java.Lang;
using TheArtOfDev.Edmodo.Cropper;

namespace TheChronicle.Observers
{
	public class CropImageResult : Java.Lang.Object, IActivityResultCallback
	{
		private Action<Android.Net.Uri> cropImageHandler;

		public CropImageResult(Action<Android.Net.Uri> handler)
		{
			cropImageHandler = handler;
		}

		public void OnActivityResult(Java.Lang.Object requestResult)
		{
			if (requestResult is not ActivityResult result || result.ResultCode != (int)Android.App.Result.Ok || result.Data == null)
			{
				return;
			}
			
			var cropResult = CropImage.GetActivityResult (result.Data);
			cropImageHandler?.Invoke (cropResult.Uri);
		}
	}
}
