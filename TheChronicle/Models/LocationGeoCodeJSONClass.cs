/*
 * Mirrors a geocoding JSON response for Newtonsoft.Json, with property names written exactly as
 * the JSON keys. RootObject holds a status and a list of results, and each result has address
 * components, a formatted address, a place id, types and a geometry. Coordinates are doubles.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TheChronicle.Models
{
    internal class LocationGeoCodeJSONClass
    {
        public LocationGeoCodeJSONClass() { }

        public class AddressComponent
        {
            public string long_name { get; set; }
            public string short_name { get; set; }
            public List<string> types { get; set; }
        }

        public class Northeast
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Southwest
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Bounds
        {
            public Northeast northeast { get; set; }
            public Southwest southwest { get; set; }
        }

        public class Location
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        /// <summary>
        /// Northeast2 and Southwest2 have the same two fields as Northeast and Southwest but are
        /// separate types, used only by Viewport. A value of one type therefore cannot be assigned
        /// to the other.
        /// </summary>
        public class Northeast2
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Southwest2
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Viewport
        {
            public Northeast2 northeast { get; set; }
            public Southwest2 southwest { get; set; }
        }

        public class Geometry
        {
            public Bounds bounds { get; set; }
            public Location location { get; set; }
            public string location_type { get; set; }
            public Viewport viewport { get; set; }
        }

        public class Result
        {
            public List<AddressComponent> address_components { get; set; }
            public string formatted_address { get; set; }
            public Geometry geometry { get; set; }
            public string place_id { get; set; }
            public List<string> types { get; set; }
        }

        /// <summary>
        /// Top-level type for deserializing a whole response; results stays null when the key is
        /// absent.
        /// </summary>
        public class RootObject
        {
            public List<Result> results { get; set; }
            [JsonProperty("status")]
            public string status { get; set; }
        }
    }
}
