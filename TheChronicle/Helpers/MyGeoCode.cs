/*
 * Turns a latitude and longitude into place names through the Google Geocoding web API.
 * FnGeoCodeApi builds the request URI, downloads the JSON with FnHttpRequest and deserializes it.
 * It returns the root object only when the status is "OK", and null otherwise. GetLocalityName and
 * GetMarkerGeoData then choose a search strategy by device language. For "ru" they scan the
 * results from last to first; for any other language they read only the first result. Each request
 * creates and disposes the WebClient kept in a static field.
 */
using Android.App;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using TheChronicle.Models;

namespace TheChronicle.Helpers
{
    internal class MyGeoCode
    {

        /// <summary>
        /// Refilled from string resources every time a URI is built.
        /// </summary>
        private static string _googleKey = "";
        private const string _googleUri = "https://maps.googleapis.com/maps/api/geocode/";

        private const string _outputType = "json";

        /// <summary>
        /// FnHttpRequest returns this sentinel instead of throwing. The equality check in
        /// FnGeoCodeApi therefore turns any download failure into a null result.
        /// </summary>
        private const string strException = "WebException";

        static WebClient webclient;

        internal async static Task<LocationGeoCodeJSONClass.RootObject> FnGeoCodeApi(double latitude, double longitude)
        {
            string apiResponse = await FnHttpRequest(GetGeocodeUri(latitude, longitude));
            if (apiResponse != strException)
            {
                LocationGeoCodeJSONClass.RootObject rootObject = JsonConvert.DeserializeObject<LocationGeoCodeJSONClass.RootObject>(apiResponse);

                // Any other status, such as "ZERO_RESULTS", falls through to null.
                if (rootObject.status == "OK")
                {
                    return rootObject;
                }
            }
            return null;
        }

        private static Uri GetGeocodeUri(double locLatitude, double locLongitude)
        {
            // The default locale's language code, for example "en", is sent so the API returns
            // names in that language.
            string language = Java.Util.Locale.Default.Language ?? "";


            // Forces a dot as the decimal separator. Otherwise a comma locale would render 55.75
            // as "55,75", which would break the comma-separated latlng pair.
            NumberFormatInfo nfi = new NumberFormatInfo
            {
                NumberDecimalSeparator = ".",
            };
            string lat = locLatitude.ToString(nfi);
            string lng = locLongitude.ToString(nfi);
            _googleKey = Application.Context.GetString(Resource.String.GoogleApiKey);

            // For example, 55.75, 37.62 and "ru" give
            // ".../geocode/json?latlng=55.75,37.62&language=ru&key=<resource key>".
            return new Uri(string.Format("{0}{1}?latlng={2:d},{3:d}&language={4}&key={5}",
                _googleUri, _outputType, lat, lng, language, _googleKey));
        }

        private static async Task<string> FnHttpRequest(Uri strUri)
        {
            // A fresh client is made per call, and the finally block disposes it and clears the
            // field on every path.
            webclient = new WebClient();
            try
            {
                string result = await webclient.DownloadStringTaskAsync(strUri);
                return result;
            }
            catch
            {
                return strException;
            }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
        }

        public static async Task<string> GetLocalityName(double latitude, double longitude)
        {
            LocationGeoCodeJSONClass.RootObject geoData = await FnGeoCodeApi(latitude, longitude);
            if (geoData == null)
            {
                return null;
            }

            {
                string languageCode = Java.Util.Locale.Default.Language ?? "";
                string countryCode = Java.Util.Locale.Default.Country;

                if (languageCode == "ru")
                {
                    // i starts at the last index and drops by one per pass, in step with the
                    // reversed enumeration. With three results it visits results[2], [1], then
                    // [0]. The first locality found wins.
                    int i = geoData.results.Count() - 1;
                    foreach (var result in geoData.results.AsEnumerable().Reverse())
                    {
                        foreach (LocationGeoCodeJSONClass.AddressComponent item in geoData.results[i].address_components)
                        {

                            // Only the first entry of each component's type list is compared.
                            if (item.types[0] == "locality")
                            {
                                return item.long_name;
                            }

                        }
                        i--;
                    }
                }
                else
                {
                    // For other languages only the first result is searched, and null comes back
                    // when it has no locality.
                    foreach (LocationGeoCodeJSONClass.AddressComponent item in geoData.results[0].address_components)
                    {

                        if (item.types[0] == "locality")
                        {
                            return item.long_name;
                        }

                    }
                }
            }
            return null;
        }

        public static async Task<GeoPointInfo> GetMarkerGeoData(LatLng location)
        {
            var latitude = location.Latitude;
            var longitude = location.Longitude;
            var country = "";
            var locality = "";
            var address1 = "";
            var address2 = "";

            LocationGeoCodeJSONClass.RootObject geoData = await FnGeoCodeApi(latitude, longitude);
            if (geoData == null)
            {
                return null;
            }

            {
                var languageCode = Java.Util.Locale.Default.Language ?? "";
                var countryCode = Java.Util.Locale.Default.Country;

                if (languageCode == "ru")
                {
                    // Each field is searched separately across all results from last to first.
                    // Country and locality can therefore come from different results, and a field
                    // with no match stays null.
                    country = FindGeoElement(geoData, "country");
                    locality = FindGeoElement(geoData, "locality");
                    address1 = FindGeoElement(geoData, "route");
                    address2 = FindGeoElement(geoData, "street_number");
                    // The street number gets a comma prefix only when found, so route R with
                    // number 5 gives "R,5".
                    if (address2 != null) { address2 = "," + address2; }
                }
                else
                {
                    // For other languages the first result alone supplies every field (see
                    // SearchFieldType).
                    return SearchFieldType(geoData);

                }

            }
            var geoPoint= new GeoPointInfo() { Country = country, Locality = locality, Address = address1 + address2 };
            return geoPoint;
        }

        private static string FindGeoElement(LocationGeoCodeJSONClass.RootObject geo, string type)
        {
            int i = geo.results.Count() - 1;
            foreach (var result in geo.results.AsEnumerable().Reverse())
            {
                foreach (LocationGeoCodeJSONClass.AddressComponent item in geo.results[i].address_components)
                {

                    if (item.types[0] == type)
                    {
                        return item.long_name;
                    }

                }
                i--;
            }
            return null;
        }

        /// <summary>
        /// Walks the first result's components, and a later component of the same type overwrites
        /// an earlier one. The comma is always inserted, so a missing number gives "R," and missing
        /// route and number give ",".
        /// </summary>
        private static GeoPointInfo SearchFieldType(LocationGeoCodeJSONClass.RootObject geo)
        {
            var country = "";
            var locality = "";
            var address1 = "";
            var address2 = "";
            foreach (LocationGeoCodeJSONClass.AddressComponent item in geo.results[0].address_components)
            {
                if (item.types[0] == "country")
                {
                    country = item.long_name;
                }
                if (item.types[0] == "locality")
                {
                    locality = item.long_name;
                }
                if (item.types[0] == "route")
                {
                    address1 = item.long_name;
                }

                if (item.types[0] == "street_number")
                {
                    address2 = item.long_name;
                }
            }

            return new GeoPointInfo() { Country = country, Locality = locality, Address = address1 + "," + address2 };
        }
    }
}
