/*
 * Activity-result callback for a picked place: on an OK result that carries data, it builds a
 * Location from the "Latitude" and "Longitude" extras and passes it, with the "PlaceName" extra,
 * to the handler given at construction. Any other result is ignored.
 */
using System;
using Android.Locations;
using AndroidX.Activity.Result;
using Java.Lang;

namespace TheChronicle.Observers
{
	public class GoogleMapsResult : Java.Lang.Object, IActivityResultCallback
	{
		private Action<Location, string> updateLocationHandler;

		public GoogleMapsResult(Action<Location, string> handler)
		{
			updateLocationHandler = handler;
		}

		public void OnActivityResult(Java.Lang.Object requestResult)
		{
			if (requestResult is not ActivityResult result || result.ResultCode != (int)Android.App.Result.Ok || result.Data == null)
			{
				return;
			}

			// "location" is only the provider name of this new Location, and Bundle.GetDouble
			// returns 0 for a missing key.
			Location location = new Location("location");
			location.Latitude = result.Data.Extras.GetDouble("Latitude");
			location.Longitude = result.Data.Extras.GetDouble("Longitude");
			string placeName = result.Data.Extras.GetString("PlaceName");
			updateLocationHandler?.Invoke(location, placeName);
		}
	}
}
