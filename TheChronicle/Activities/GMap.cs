/*
 * Lets the user pick a place on a Google map and returns it to the caller as an activity result.
 * Each text change in the search box queries the Places autocomplete endpoint, and choosing a
 * suggestion geocodes it to coordinates. Tapping the map or dragging the single marker sets the
 * position directly, and a background reverse geocode then looks up a locality name.
 * currentPosition and locationName are shared by all these paths and read by SetGlobalLocation,
 * which packs them into the result intent. Most map handlers need mMap, which is only set once
 * GetMapAsync calls back OnMapReady.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using TheChronicle.Helpers;
using TheChronicle.Models;
using static TheChronicle.Models.MapPlace;

using AstroModuleLibrary.Astrology;
using AndroidX.DrawerLayout.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Java.Util;
using TheChronicle.Fragments;

namespace TheChronicle.Activities
{
    [Activity(Label = "GMap")]
    public class GMap : AppCompatActivity, IOnMapReadyCallback, GoogleMap.IInfoWindowAdapter, View.IOnClickListener
    {
        /// <summary>
        /// Base endpoints. Query parameters and the key are appended per request.
        /// </summary>
        const string strGeoCodingUrl = "https://maps.googleapis.com/maps/api/geocode/json";
        const string strAutoCompleteGoogleApi = "https://maps.googleapis.com/maps/api/place/autocomplete/json?input=";
        
        /// <summary>
        /// Read from resources in OnCreate and appended to every request URL.
        /// </summary>
        private string strGoogleApiKey;
        private string locale;
        private AutoCompleteTextView txtSearch;
        private GoogleMap mMap;
        private GoogleMapPlace objMapClass;
        private GoogleMapResult googleMapResult;
        private string autoCompleteOptions;
        /// <summary>
        /// Rebuilt from scratch on each text change. index is reset to 0 before the fill.
        /// </summary>
        private string[] strPredictiveText;
        private int index = 0;
        SupportMapFragment mapFragment;
        /// <summary>
        /// These fields are static, so they hold the views of the most recently created GMap
        /// instance.
        /// </summary>
        private static TextView myMsgUseThisLoc;
        private static TextView myLatLong;
        private static ImageView myLocationIsOk;
        private static ImageView myLocationGoBack;
        private LatLng currentPosition;        
        private string locationName;        //Short name only, like Belgrade
        private Marker myMarker;                //Marker Info data holders
        private string mapMarkerCountry;        //Like "Serbia"
        private string mapMarkerLocality;       //Like "Belgrade"
        private string mapMarkerStreetAddress;  //Like "Belgrade, Republic of Serbia"

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_gmap);

            var resources = this.Resources;
            strGoogleApiKey = resources.GetString(Resource.String.GooglePlacesApiKey);

            locale = LocaleManager.GetLanguagePref(this);

            txtSearch = FindViewById<AutoCompleteTextView>(Resource.Id.actvMapSearch);
            txtSearch.ItemClick += AutoCompleteOption_Click;
            txtSearch.Hint = GetString(Resource.String.Locations);
            // A threshold of 1 lets the dropdown appear after a single typed character.
            txtSearch.Threshold = 1;

            myMsgUseThisLoc = FindViewById<TextView>(Resource.Id.tvGMapMessage);
            myLatLong = FindViewById<TextView>(Resource.Id.tvLatLong);
            myLocationIsOk = FindViewById<ImageView>(Resource.Id.imgLocationIsOk);
            myLocationIsOk.SetOnClickListener(this);
            myLocationGoBack = FindViewById<ImageView>(Resource.Id.imgLocationGoBack);
            myLocationGoBack.SetOnClickListener(this);
            mapFragment = SupportFragmentManager.FindFragmentById(Resource.Id.mapFragment) as SupportMapFragment;
            // OnMapReady is called later, once the map is available. Until then mMap stays null.
            mapFragment.GetMapAsync(this);

            this.txtSearch.TextChanged += SearchPlace_TextChanged;
            
        }

        //Attention: this method is a bit complex, because of bag string result when from server receive a predictive text, double language is when use simultaniosly Cyrillic and English
        private async void SearchPlace_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                // The typed text is URL-escaped and sent on every change. On network failure the
                // download helper returns the literal string "Exception" rather than throwing.
                autoCompleteOptions = await DownloadAutoCompleteString(strAutoCompleteGoogleApi + Uri.EscapeDataString(txtSearch.Text) + "&key=" + strGoogleApiKey);

                // On failure this returns early, and the dropdown keeps its previous suggestions.
                if (autoCompleteOptions == "Exception") {
                    Toast.MakeText(this, "Unable to connect to server!!!", ToastLength.Short).Show();
                    return;
                }                

                // Each prediction's description becomes one dropdown entry, in the order the
                // server returns them.
                objMapClass = JsonConvert.DeserializeObject<GoogleMapPlace>(autoCompleteOptions);
                strPredictiveText = new string[objMapClass.predictions.Count];
                index = 0;

                foreach (Prediction place in objMapClass.predictions)
                {
                    strPredictiveText[index] = place.description;
                    index++;
                }

                // A new ArrayAdapter is set each time rather than the old one updated (ArrayAdapter doesn't inherit IListAdapter on Android 5.1.1).
                txtSearch.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleDropDownItem1Line, strPredictiveText);
                ((ArrayAdapter)txtSearch.Adapter).NotifyDataSetChanged();
            }
            catch
            {
                // Any failure while parsing or building the adapter ends here. The search box text
                // is left as typed.
                Toast.MakeText(this, "Unable to process at this moment!!!", ToastLength.Short).Show();
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            // Stores the map; AutoCompleteOption_Click checks mMap for null before using it.
            mMap = googleMap;
            SetUpMap();
        }

        void SetUpMap()
        {
            mMap.MapType = GoogleMap.MapTypeNormal;
            mMap.BuildingsEnabled = true;
            mMap.UiSettings.ZoomControlsEnabled = true;
            mMap.UiSettings.CompassEnabled = false;
            mMap.UiSettings.MyLocationButtonEnabled = false;
            mMap.UiSettings.MapToolbarEnabled = false;

            // The handler fetches country, locality and address first and only then shows the info
            // window, so GetInfoWindow reads the fresh values.
            mMap.MarkerClick += async(s, e) =>
            {
                await GetInfoAbouMarkerLocation(e.Marker.Position);
                e.Marker.ShowInfoWindow();
            };

            mMap.MapClick += OnMap_Click;            
            mMap.MarkerDragEnd += OnMarkerDragEnd;
            // This activity supplies the info window view through its IInfoWindowAdapter methods.
            mMap.SetInfoWindowAdapter(this);

            SetUpMarkerDefault();
        }

        void SetUpMarkerDefault()
        {            
            // Seeds the marker from GlobalLocation. A stored (0, 0) is treated as no location, and
            // the map is left unpositioned.
            double latitude = GlobalLocation.Latitude;
            double longitude = GlobalLocation.Longitude;

            if (latitude == 0 && longitude == 0)
                return;
            
            // The stored longitude's sign is flipped before use. For example, a stored 20.46 is
            // placed at -20.46.
            longitude *= -1;

            LatLng position = new LatLng(latitude, longitude);
            
            SetLocationAlert(position);            
            MarkOnMap("MyLocation", position);

            currentPosition = position;

            // Jumps without animation to zoom 10, centred on the stored position.
            CameraUpdate cu = CameraUpdateFactory.NewLatLngZoom(position, 10);
            mMap.MoveCamera(cu);
        }

        private void OnMap_Click(object sender, GoogleMap.MapClickEventArgs e)
        {
            // The marker moves at once, but locationName changes only when the background reverse
            // geocode finishes. Until then it holds the previous name.
            LatLng position = e.Point;            
            currentPosition = position;            

            MarkOnMap("MyLocation", position);            
            SetLocationAlert(position);
        
            Task.Run(async () =>
            {
                string locality = await GetGeoDataFromGoogle(position);
                locationName = locality;
            });
        }

        private async Task GetInfoAbouMarkerLocation(LatLng position)
        {
            try
            {
                // If the lookup throws, the three marker fields keep their previous values and
                // only the message is written to the console.
                GeoPointInfo info = await MyGeoCode.GetMarkerGeoData(position);
                this.mapMarkerCountry = info.Country;
                this.mapMarkerLocality = info.Locality;
                this.mapMarkerStreetAddress = info.Address;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void OnMarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            // A dragged marker is handled the same way as a map tap: the position updates at once
            // and the name follows later.
            LatLng position = e.Marker.Position;
            currentPosition = position;

            MarkOnMap("MyLocation", position);
            SetLocationAlert(position);

            Task.Run(async () =>
            {
                string locality = await GetGeoDataFromGoogle(position);
                locationName = locality;
            });            
        }

        async void AutoCompleteOption_Click (object sender, AdapterView.ItemClickEventArgs e)
        {
            // Hides the keyboard before geocoding the chosen suggestion, so the map is not
            // covered.
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(this.txtSearch.WindowToken, HideSoftInputFlags.NotAlways);

            // Clearing removes every marker and overlay from the map before the new marker is
            // added.
            if (mMap != null)
                mMap.Clear();

            // Geocodes the whole text of the box, which after a selection is the chosen
            // suggestion's description.
            if (txtSearch.Text != String.Empty)
            {
                // Find on map position
                StringBuilder sb = new StringBuilder();
                sb.Append(strGeoCodingUrl);
                sb.Append("?address=" + Uri.EscapeDataString(txtSearch.Text));
                sb.Append("&key=" + strGoogleApiKey);

                try {
                    string strGeoCodingReq = await DownloadAutoCompleteString(sb.ToString());

                    if (strGeoCodingReq == "Exception") {
                        Toast.MakeText(this, "Unable to connect to server!!!", ToastLength.Short).Show();
                        return;
                    }
                        
                    this.googleMapResult = JsonConvert.DeserializeObject<GoogleMapResult>(strGeoCodingReq);
                    
                    // Only the first result is used. locationName becomes the short name of its
                    // "locality" component, or null if no component has that type.
                    if (googleMapResult.Results.Length > 0)
                    {
                        LatLng position = new LatLng((double)googleMapResult.Results[0].Geometry.Location.Lat, (double)googleMapResult.Results[0].Geometry.Location.Lng);
                        locationName = googleMapResult.Results[0]?.AddressComponents.FirstOrDefault((p) => p.Types.Contains("locality"))?.ShortName;
                        currentPosition = position;                        

                        // With no map ready yet, the geocoded position is returned straight to the
                        // caller and the activity finishes.
                        if (mMap != null)
                        {
                            UpdateCameraPosition(position);

                            MarkOnMap("MyLocation", position);
                            SetLocationAlert(position);
                        }
                        else
                        {
                            SetGlobalLocation();
                            return;
                        }
                    }
                }
                catch (Exception ex){}
            }
        }

        /// <summary>
        /// Keeps at most one marker by removing the previous one before adding a blue, draggable
        /// one. The work is queued on the UI thread.
        /// </summary>
        void MarkOnMap(string title, LatLng pos)
        {
            RunOnUiThread(() => {

                //If there is a marker on the map --> delete
                if (myMarker != null)
                    myMarker.Remove();

                //Marker 
                MarkerOptions markerOpt = new MarkerOptions();
                markerOpt.SetPosition(pos);
                markerOpt.SetIcon(BitmapDescriptorFactory.DefaultMarker(BitmapDescriptorFactory.HueBlue)); //HueMagenta, HueOrange, HueRose, HueViolet, HueYellow ... etc. float v
                // Being draggable is what lets MarkerDragEnd fire for this marker.
                markerOpt.Draggable(true);

                //Add marker on map
                myMarker = mMap.AddMarker(markerOpt);                         
            });            
        }

        /// <summary>
        /// Animates to the target at zoom 14, bearing 45 and tilt 90, as set on the builder below.
        /// </summary>
        void UpdateCameraPosition(LatLng pos)
        {
            //Camera Position
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            builder.Target(pos);  //You camera moves to your current position
            builder.Zoom(14);   //How big is the square in meters
            builder.Bearing(45); //The oriebtation your device want to point at
            builder.Tilt(90); //How much are you tiltig your device

            //Then use cameraUpdate
            CameraUpdate cu = CameraUpdateFactory.NewCameraPosition(builder.Build());
            mMap.AnimateCamera(cu);
        }

        //Attention: this method is a bit complex, because of bag string result when from server receive a predictive text
        private async Task<string> GetGeoDataFromGoogle(LatLng location)
        {
            // Builds a reverse geocode request. Coordinates are formatted with the invariant
            // culture so the decimal separator is always a dot (44.8, not 44,8), whatever the
            // device locale.
            StringBuilder sb = new StringBuilder();
            sb.Append(strGeoCodingUrl);
            sb.Append("?latlng=" + location.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + location.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Limits results to locality-type matches and asks for names in the user's stored
            // language.
            sb.Append("&result_type=locality");           
            sb.AppendFormat("&language={0}", locale);
            sb.Append("&key=" + strGoogleApiKey);

            try
            {
                string geoResponse = await DownloadAutoCompleteString(sb.ToString());

                // Returns null on download failure, on an empty result list, or on any parse
                // error. Callers then store null as locationName.
                if (geoResponse == "Exception") return null;

                googleMapResult = JsonConvert.DeserializeObject<GoogleMapResult>(geoResponse);

                if (googleMapResult.Results.Length > 0) {
                    string _locationName = googleMapResult.Results[0]?.AddressComponents.FirstOrDefault((p) => p.Types.Contains("locality"))?.ShortName;
                    return _locationName;
                }
            }
            catch (Exception ex){}

            return null;
        }

        //Attention: this method shoud be always async!!!
        private async Task<string> DownloadAutoCompleteString(string strUri)
        {
            // Uses a new WebClient for each call and disposes it in finally. On any failure it
            // returns the sentinel "Exception" and shows a toast on the UI thread.
            WebClient webclient = new WebClient();
            string strResult;

            try
            {
                strResult = await webclient.DownloadStringTaskAsync(new Uri(strUri));
            }
            catch (Exception e)
            {
                strResult = "Exception";

                RunOnUiThread(() => 
                {
                    Toast.MakeText(this, "Unable to connect to server!!!", ToastLength.Short).Show();
                });
            }
            finally
            {
                webclient.Dispose();
                webclient = null;
            }            

            return strResult;
        }

        void View.IOnClickListener.OnClick(View v)
        {
            // The OK image returns the chosen place, and the back image leaves without setting a
            // result.
            switch (v.Id)
            {
                case Resource.Id.imgLocationGoBack:
                    OnBackPressed();
                    break;
                case Resource.Id.imgLocationIsOk:
                    SetGlobalLocation();
                    break;
            }
        }
       
        private void SetLocationAlert(LatLng pos)
        {           
            // Does nothing for a null position. The hemisphere letter comes from the sign, so
            // latitude -33.9 gets "S" and longitude 18.4 gets "E", while zero counts as N or E.
            if (pos == null) return;
            
            double latitude = pos.Latitude;
            double longitude = pos.Longitude;
            string location = ExtMethods.LocationToString(latitude) + (latitude >= 0 ? "N" : "S") + ", " + ExtMethods.LocationToString(longitude) + (longitude >= 0 ? "E" : "W");
            
            myMsgUseThisLoc.Visibility = ViewStates.Visible;
            myLatLong.Text = location;
        }

        private void SetGlobalLocation()
        {   
            // With no position chosen yet, nothing is returned and the activity stays open.
            if (currentPosition == null) return;

            Intent intent = new Intent();
            // The caller reads these extras; PlaceName may be null if no locality was found.
            intent.PutExtra("IsUserModeToComputation", true);
            intent.PutExtra("Latitude", currentPosition.Latitude);
            intent.PutExtra("Longitude", currentPosition.Longitude);
            intent.PutExtra("PlaceName", locationName);

            // SetResult must come before Finish for the caller to receive the intent.
            SetResult(Result.Ok, intent);

            Finish();
        }

        /// <summary>
        /// Returning null here lets GetInfoWindow supply the whole info window.
        /// </summary>
        View GoogleMap.IInfoWindowAdapter.GetInfoContents(Marker marker)
        {
            return null;
        }

        /// <summary>
        /// A new view is inflated each time a window is shown and filled from the marker fields.
        /// Before the first lookup completes, those fields are null.
        /// </summary>
        View GoogleMap.IInfoWindowAdapter.GetInfoWindow(Marker marker)
        {
            //Inflate our custom view
            View view = LayoutInflater.Inflate(Resource.Layout.custom_info_window, null,false);

            view.FindViewById<TextView>(Resource.Id.tvInfoWindCountry).Text = mapMarkerCountry;
            view.FindViewById<TextView>(Resource.Id.tvInfoWindLocality).Text = mapMarkerLocality;
            view.FindViewById<TextView>(Resource.Id.tvInfoWindAddress).Text = mapMarkerStreetAddress;

            return view;
        }
    }
}
