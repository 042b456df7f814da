/*
 * Wraps the fused location provider in static state shared by all its methods, so Init must run
 * with the main activity before any other call. Init builds a high-accuracy request asking for an
 * update about every 24 hours and at most every 12 hours. It also builds the callback that
 * forwards results to the activity. The permission methods ask for fine location and show a
 * rationale first when Android says one is due. The start and stop methods register and remove
 * that callback only while the permission is granted.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Google.Android.Material.Snackbar;
using System;
using System.Threading.Tasks;
using TheChronicle.Activities;

namespace TheChronicle.Helpers
{
    public class LocationHelper
    {
        public const long UPDATE_INTERVAL_IN_MILLISECONDS = 1000 * 60 * 60 * 24;   // 24 hours
        public const long FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS = 1000 * 60 * 60 * 12;  // 12 hours

        private static FusedLocationProviderClient fusedLocationProviderClient;
        private static MainActivity _activity;
        private static LocationCallback locationCallback;
        private static LocationRequest locationRequest;

        public static void Init(MainActivity activity)
        {
            _activity = activity;
            locationRequest = LocationRequest.Create()
                .SetInterval(UPDATE_INTERVAL_IN_MILLISECONDS)
                .SetFastestInterval(FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS)
                .SetPriority(LocationRequest.PriorityHighAccuracy);
            locationCallback = new FusedLocationProviderCallback(activity);
            fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(activity);
        }
        /// <summary>
        /// Returns true only when fine location is already granted. Otherwise it starts a request
        /// and returns false, going through a dialog first when a rationale is due. The user's
        /// answer comes back to the activity's permission-result handling with requestCode.
        /// </summary>
        public static bool CheckLocationPermission(int requestCode)
        {
            if (ContextCompat.CheckSelfPermission(_activity, Manifest.Permission.AccessFineLocation) != (int)Android.Content.PM.Permission.Granted)
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(_activity, Manifest.Permission.AccessFineLocation))
                {
                    var builder = new AlertDialog.Builder(_activity);
                    builder.SetTitle(Resource.String.str_dlg_title_attention);
                    builder.SetIcon(Resource.Drawable.logo);
                    builder.SetMessage(Resource.String.str_dlg_msg_rational_of_location_permission);
                    builder.SetPositiveButton(Android.Resource.String.Ok, (senderAlert, args) =>
                    {
                        ActivityCompat.RequestPermissions(_activity, new String[] { Manifest.Permission.AccessFineLocation }, requestCode);
                    });
                    var dialog = builder.Create();
                    dialog.Show();
                }
                else
                {
                    ActivityCompat.RequestPermissions(_activity, new String[] { Manifest.Permission.AccessFineLocation }, requestCode);
                }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Unlike CheckLocationPermission, it does not check the current grant. It shows the
        /// rationale as an indefinite snackbar, which stays on screen instead of timing out.
        /// </summary>
        internal static void RequestLocationPermission(int requestCode)
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(_activity, Manifest.Permission.AccessFineLocation))
            {
                Snackbar.Make(_activity.Window.DecorView, Resource.String.str_dlg_msg_rational_of_location_permission, Snackbar.LengthIndefinite)
                        .SetAction(Android.Resource.String.Ok, b =>
                        {
                            ActivityCompat.RequestPermissions(_activity, new string[] { Manifest.Permission.AccessFineLocation }, requestCode);
                        })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(_activity, new string[] { Manifest.Permission.AccessFineLocation }, requestCode);
            }
        }
        internal static async Task<Location> GetLastLocationFromDevice()
        {
            // The provider can return null when it has no cached location, so callers must handle
            // a null result.
            var lastLocation = await fusedLocationProviderClient.GetLastLocationAsync();

            return lastLocation;
        }
        internal static async Task StartRequestingLocationUpdates()
        {
            // Without the permission this completes without registering anything, so no updates
            // arrive.
            if (ContextCompat.CheckSelfPermission(_activity, Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
            {
                await fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, locationCallback, null);
            }
        }
        /// <summary>
        /// Declared async void, so callers cannot await the removal. Any exception inside the try,
        /// including one from the permission check, is discarded by the empty catch.
        /// </summary>
        internal static async void StopRequestLocationUpdates()
        {
            try
            {
                if (ContextCompat.CheckSelfPermission(_activity, Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
                {
                    await fusedLocationProviderClient.RemoveLocationUpdatesAsync(locationCallback);
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
