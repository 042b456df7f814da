/*
 * Keeps the observer's location and the screen shown in the drawer. OnCreate loads the stored
 * latitude, longitude and place name into GlobalLocation before the base activity is built, brings
 * back the chosen screen and, unless the stored location carries the user-mode flag, starts device
 * location updates. The last known fix and the map screen's result both end in
 * SetLatLngToComputation. That method stores the location in GlobalLocation and preferences,
 * refreshes the main screen if it is visible and, for an unnamed place, asks the geocoder for a
 * name that later replaces the coordinates.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AstroModuleLibrary.Astrology;
using TheChronicle.DataAccessNative;
using TheChronicle.FragmentCreator;
using TheChronicle.Fragments;
using TheChronicle.Helpers;
using TheChronicle.Observers;

namespace TheChronicle.Activities
{
    /// <summary>
    /// Hosts the main screens: the drawer lists them in FragmentEnumType order and the chosen one
    /// fills fragmentContainer. It also owns the user's location: the last one chosen (by GPS,
    /// typed in or picked on the map) is kept in preferences and handed to the computations.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", Name = "TheChronicle.activities.MainActivity")]
    public class MainActivity : BaseActivity
    {
        /// <summary>
        /// Request code given to LocationHelper's permission check; OnRequestPermissionsResult acts
        /// only on answers that carry it.
        /// </summary>
        private const int RequestCodeOfLocationPermission = 1;
        /// <summary>
        /// Matched in OnActivityResult: only a result with this code and Result.Ok is read as a
        /// pick from the map.
        /// </summary>
        public static int GetRequestCodeOfMapActivity => 2;

        /// <summary>
        /// The current-fragment key goes into the instance-state bundle; the other keys go into the
        /// location preferences file.
        /// </summary>
        private const string KEY_CURRENT_FRAGMENT = "Current_fragment";
        /// <summary>
        /// Latitude and longitude are stored as round-trip ("R") invariant-culture strings and
        /// parsed back with the invariant culture, so a value survives a change of locale
        /// unchanged; the defaults below use the same form.
        /// </summary>
        private const string KEY_LATITUDE = "Latitude";
        private const string KEY_LONGITUDE = "Longitude";
        private const string KEY_LOCALITY = "Locality";
        /// <summary>
        /// True when the stored location came with the map result's user-mode flag and false for
        /// device fixes; OnCreate requests updates only when it is false.
        /// </summary>
        private const string KEY_USER_MODE = "IsUserMode";

        // Kyiv stands until a location is chosen.
        private const string DefaultLatitude = "50.45";
        private const string DefaultLongitude = "30.52";
        private const string DefaultLocality = "Kyiv";

        /// <summary>
        /// Set in OnCreate from the Google Play services check; internal, so other code in this
        /// assembly can read it.
        /// </summary>
        internal bool _isGooglePlayServicesInstalled;

        private DrawerLayout drawerLayout;
        /// <summary>
        /// The drawer screen now shown: saved in OnSaveInstanceState and restored in OnCreate, Main
        /// on a fresh start.
        /// </summary>
        private FragmentEnumType currentFragment = FragmentEnumType.Main;

        protected override int LayoutResource => Resource.Layout.activity_main;

        private static ISharedPreferences GetLocationPreferences
        {
            // Using Application.Context instead of the activity lets the static SaveLocation reach
            // the same private preferences file.
            get => Application.Context.GetSharedPreferences("AppPreferences_Location", FileCreationMode.Private);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs on every create: a language change disposes DataAccess and recreates this activity.
            DataAccess.Init(this);
            LocationHelper.Init(this);

            ISharedPreferences preferences = GetLocationPreferences;
            // Loaded before base.OnCreate and the first SwitchingFragments, so anything they
            // compute already sees the stored location; keys that are missing fall back to the
            // defaults.
            GlobalLocation.SetLocation(double.Parse(preferences.GetString(KEY_LATITUDE, DefaultLatitude), CultureInfo.InvariantCulture),
                double.Parse(preferences.GetString(KEY_LONGITUDE, DefaultLongitude), CultureInfo.InvariantCulture),
                TimeZoneInfo.Local.BaseUtcOffset.TotalHours, preferences.GetString(KEY_LOCALITY, DefaultLocality));

            base.OnCreate(savedInstanceState);

            _isGooglePlayServicesInstalled = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success;

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            drawerLayout.AddDrawerListener(new MyActionBarDrawerToggle(this, drawerLayout, Resource.String.app_name, Resource.String.app_name));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            Toolbar.SetNavigationOnClickListener(new MenuClickListener(this));

            ListView drawerList = FindViewById<ListView>(Resource.Id.nav_list);
            // Item positions are cast straight to FragmentEnumType, so position 0 opens the enum's
            // first screen, position 1 the second, and so on.
            drawerList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, Resources.GetStringArray(Resource.Array.drawer_items));
            drawerList.ItemClick += (sender, e) =>
            {
                SwitchingFragments((FragmentEnumType)e.Position);
                drawerLayout.CloseDrawer((int)GravityFlags.Left);
            };

            // After the activity is recreated, the screen shown before comes back instead of Main.
            if (savedInstanceState != null)
            {
                currentFragment = (FragmentEnumType)savedInstanceState.GetInt(KEY_CURRENT_FRAGMENT);
            }
            SwitchingFragments(currentFragment);

            // A location that came from GPS follows the device; the request does nothing without
            // the permission.
            if (!preferences.GetBoolean(KEY_USER_MODE, false))
            {
                _ = LocationHelper.StartRequestingLocationUpdates();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(KEY_CURRENT_FRAGMENT, (int)currentFragment);
            base.OnSaveInstanceState(outState);
        }

        public void SwitchingFragments(FragmentEnumType type)
        {
            FragmentLocator locator = FragmentLocator.GetInstance();
            AndroidX.Fragment.App.Fragment fragment = locator.GetFragment(type);
            // currentFragment is updated before the visibility test, so choosing the screen
            // already shown still records it for saving, without a second transaction.
            currentFragment = type;
            if (fragment.IsVisible)
                return;

            // Replace drops whatever fills the container and adds the locator's fragment under the
            // locator's tag.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragmentContainer, fragment, locator.TagOfFragment(type))
                .Commit();
        }

        /// <summary>
        /// Without the permission it only asks for it; the answer comes to OnRequestPermissionsResult.
        /// </summary>
        public void RequestLocationUpdatesButtonOnClick()
        {
            if (LocationHelper.CheckLocationPermission(RequestCodeOfLocationPermission))
            {
                FindDeviceLocation();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the first grant result is read; an empty array, as a cancelled request gives,
            // leaves the location unchanged.
            if (requestCode == RequestCodeOfLocationPermission && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                FindDeviceLocation();
            }
        }

        /// <summary>
        /// The device's last known fix is taken at once; without one, updates are requested and
        /// the first fix arrives through FusedLocationProviderCallback.
        /// </summary>
        private async void FindDeviceLocation()
        {
            Location lastLocation = await LocationHelper.GetLastLocationFromDevice();
            if (lastLocation != null)
            {
                UpdateLocationUI(lastLocation);
            }
            else
            {
                await LocationHelper.StartRequestingLocationUpdates();
            }
        }

        public void UpdateLocationUI(Location location)
        {
            // Updates stop at the first fix delivered here, and isUserMode false keeps OnCreate
            // requesting updates on the next start. RunOnUiThread makes the save and the screen
            // refresh run on the UI thread, whatever thread delivers the fix.
            LocationHelper.StopRequestLocationUpdates();
            RunOnUiThread(() => SetLatLngToComputation(location.Latitude, location.Longitude, false));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled pick or a result without extras leaves the location untouched.
            if (requestCode == GetRequestCodeOfMapActivity && resultCode == Result.Ok && data?.Extras != null)
            {
                SetLatLngToComputation(data.Extras.GetDouble("Latitude"), data.Extras.GetDouble("Longitude"),
                    data.Extras.GetBoolean("IsUserModeToComputation"), data.Extras.GetString("PlaceName"));
            }
        }

        /// <summary>
        /// Longitude east-positive, as the map and the GPS give it. The time-zone offset is the
        /// device zone's standard offset, the one GeoLocation takes.
        /// </summary>
        public void SetLatLngToComputation(double latitude, double longitude, bool isUserMode, string placeName = null)
        {
            // Example: -33.9, 18.4 with no place name is saved and shown at once under a
            // coordinate name ending in S and E, and then the geocoder is asked; when a name is
            // given, the geocoder is skipped.
            bool isNamed = !string.IsNullOrEmpty(placeName);
            SaveLocation(latitude, longitude, isNamed ? placeName : CoordinatesToString(latitude, longitude), isUserMode);
            UpdateMainScreen();
            if (!isNamed)
            {
                FindLocalityName(latitude, longitude, isUserMode);
            }
        }

        /// <summary>
        /// The coordinates stand as the name until the geocoder answers; a late answer for a place
        /// no longer chosen is dropped.
        /// </summary>
        private async void FindLocalityName(double latitude, double longitude, bool isUserMode)
        {
            string locality = null;
            try
            {
                locality = await MyGeoCode.GetLocalityName(latitude, longitude);
            }
            catch (Exception)
            {
                // an answer without results
            }
            // Exact equality works because SaveLocation stored these same doubles. The longitude
            // test compares with -longitude, so it matches only while GlobalLocation reads back
            // the negated longitude it was given. A failed lookup or an empty name keeps the
            // coordinates as the name.
            if (string.IsNullOrEmpty(locality) || GlobalLocation.Latitude != latitude || GlobalLocation.Longitude != -longitude)
                return;

            SaveLocation(latitude, longitude, locality, isUserMode);
            RunOnUiThread(UpdateMainScreen);
        }

        private static void SaveLocation(double latitude, double longitude, string locality, bool isUserMode)
        {
            // GlobalLocation always gets the device zone's standard offset, never the
            // daylight-saving one.
            GlobalLocation.SetLocation(latitude, longitude, TimeZoneInfo.Local.BaseUtcOffset.TotalHours, locality);

            ISharedPreferencesEditor editor = GetLocationPreferences.Edit();
            editor.PutString(KEY_LATITUDE, latitude.ToString("R", CultureInfo.InvariantCulture));
            editor.PutString(KEY_LONGITUDE, longitude.ToString("R", CultureInfo.InvariantCulture));
            editor.PutString(KEY_LOCALITY, locality);
            editor.PutBoolean(KEY_USER_MODE, isUserMode);
            // Apply writes to disk in the background, but the in-memory preferences change at
            // once, so a read straight after sees the new values.
            editor.Apply();
        }

        private static string CoordinatesToString(double latitude, double longitude)
        {
            // The hemisphere letter comes from the sign alone: 0 counts as N and as E.
            return latitude.LocationToString() + (latitude >= 0.0 ? "N" : "S") + ", " + longitude.LocationToString() + (longitude >= 0.0 ? "E" : "W");
        }

        private static void UpdateMainScreen()
        {
            // Only a visible main fragment is refreshed, using MainFragment's current time.
            if (FragmentLocator.GetInstance().GetFragment(FragmentEnumType.Main).IsVisible)
            {
                MainFragment.UpdateUIData(MainFragment.GetCurrentTime);
            }
        }
    }
}
