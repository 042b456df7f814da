/*
 * Receives batches of fused location results and hands the first location of each non-empty batch
 * to the main activity, which updates its display with it; availability changes are ignored.
 */
using Android.Gms.Location;
using Android.Locations;
using System.Linq;
using TheChronicle.Activities;

namespace TheChronicle.Helpers
{
    public class FusedLocationProviderCallback : LocationCallback
    {
        readonly MainActivity activity;
        public FusedLocationProviderCallback(MainActivity activity)
        {
            this.activity = activity;
        }
        public override void OnLocationAvailability(LocationAvailability locationAvailability)
        {
            ;
        }
        public override void OnLocationResult(LocationResult result)
        {
            // Empty batches are skipped, so the activity is only called with an actual location.
            if (result.Locations.Any())
            {
                var location = result.Locations.First();

                activity.UpdateLocationUI(location);
            }
        }
    }
}
