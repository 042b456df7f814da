// Stands in for Play services' fused location provider: no fix until the device gives one (FusedLocationStandIn.SetLocation);
// each fix becomes the last location and goes to every callback that asked for updates.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Android.Gms.Location
{
	public static class FusedLocationStandIn
	{
		// Callbacks belong to the app's process: a new launch of the app starts with none.
		internal static readonly List<(LocationCallback callback, Application app)> callbacks = new List<(LocationCallback, Application)>();
		internal static Locations.Location last;

		/// <summary>The device's position fix: the last location, and a result for each LocationCallback asking for updates.</summary>
		public static void SetLocation(double latitude, double longitude)
		{
			last = new Locations.Location("fused") { Latitude = latitude, Longitude = longitude };
			foreach (var c in callbacks.ToArray()) if (c.app == AndroidHost.Device.App) Deliver(c.callback);
		}

		internal static void Deliver(LocationCallback callback)
		{
			var fix = last;
			AndroidHost.MainThread.Post(() => { if (callbacks.Any(c => c.callback == callback)) callback.OnLocationResult(new LocationResult(new List<Locations.Location> { fix })); });
		}
	}

	public sealed class LocationServices : Java.Lang.Object
	{
		public static FusedLocationProviderClient GetFusedLocationProviderClient(Activity activity) => new FusedLocationProviderClient();
	}

	public class FusedLocationProviderClient : Java.Lang.Object
	{
		internal FusedLocationProviderClient() { }

		public Task<Locations.Location> GetLastLocationAsync() => Task.FromResult(FusedLocationStandIn.last);

		public Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper)
		{
			if (!FusedLocationStandIn.callbacks.Any(c => c.callback == callback)) FusedLocationStandIn.callbacks.Add((callback, AndroidHost.Device.App));
			if (FusedLocationStandIn.last != null) FusedLocationStandIn.Deliver(callback);
			return Task.CompletedTask;
		}

		public Task RemoveLocationUpdatesAsync(LocationCallback callback)
		{
			FusedLocationStandIn.callbacks.RemoveAll(c => c.callback == callback);
			return Task.CompletedTask;
		}
	}

	public class LocationCallback : Java.Lang.Object
	{
		public virtual void OnLocationAvailability(LocationAvailability locationAvailability) { }
		public virtual void OnLocationResult(LocationResult result) { }
	}

	public sealed class LocationAvailability : Java.Lang.Object { }

	public sealed class LocationResult : Java.Lang.Object
	{
		internal LocationResult(IList<Locations.Location> locations) { Locations = locations; }
		public IList<Locations.Location> Locations { get; }
	}

	public sealed class LocationRequest : Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;
		LocationRequest() { }
		public static LocationRequest Create() => new LocationRequest();
		public LocationRequest SetInterval(long millis) => this;
		public LocationRequest SetFastestInterval(long millis) => this;
		public LocationRequest SetPriority(int priority) => this;
	}
}

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
	}

	/// <summary>Play services are there.</summary>
	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
		public virtual int IsGooglePlayServicesAvailable(Android.Content.Context context) => ConnectionResult.Success;
	}
}
