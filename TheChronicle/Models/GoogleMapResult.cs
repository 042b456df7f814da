/*
 * Mirrors a geocoding JSON response for deserialization with Newtonsoft.Json: a status, an
 * optional error message and an array of results. Each result has address components, a formatted
 * address, a place id, types, and a geometry with location, bounds and viewport. Snake-case keys
 * are mapped with JsonProperty; the other properties bind by name, which Newtonsoft matches
 * without regard to case.
 */
using Newtonsoft.Json;

namespace TheChronicle.Models
{
    public class GoogleMapResult
    {
        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Stays null if the JSON has no results key; an empty array appears only when the response
        /// contains one.
        /// </summary>
        public GoogleMapResult.Result[] Results { get; set; }

        public string Status { get; set; }

        public class Geometry
        {
            /// <summary>
            /// Bounds and Viewport both reuse the same Northeast and Southwest classes.
            /// </summary>
            public GoogleMapResult.Bounds Bounds { get; set; }
            public GoogleMapResult.Location Location { get; set; }
            [JsonProperty("location_type")]
            public string LocationType { get; set; }
            public GoogleMapResult.Viewport Viewport { get; set; }
        }

        public class Bounds
        {
            public GoogleMapResult.Northeast Northeast { get; set; }

            public GoogleMapResult.Southwest Southwest { get; set; }
        }

        public class Northeast
        {
            public float Lat { get; set; }

            public float Lng { get; set; }
        }

        public class Southwest
        {
            public float Lat { get; set; }

            public float Lng { get; set; }
        }

        public class Location
        {
            public float Lat { get; set; }

            public float Lng { get; set; }
        }

        public class Viewport
        {
            public GoogleMapResult.Northeast Northeast { get; set; }

            public GoogleMapResult.Southwest Southwest { get; set; }
        }

        /// <summary>
        /// Each component gives a long name, a short name and type tags; Result holds the
        /// components as an array in response order.
        /// </summary>
        public class Address_Components
        {
            [JsonProperty("long_name")]
            public string LongName { get; set; }

            [JsonProperty("short_name")]
            public string ShortName { get; set; }

            public string[] Types { get; set; }
        }

        public class Result
        {
            [JsonProperty("address_components")]
            public GoogleMapResult.Address_Components[] AddressComponents { get; set; }

            [JsonProperty("formatted_address")]
            public string FormattedAddress { get; set; }
            public GoogleMapResult.Geometry Geometry { get; set; }

            [JsonProperty("place_id")]
            public string PlaceId { get; set; }
            public string[] Types { get; set; }
        }
    }
}
