/*
 * Turns a latitude and longitude into place names by downloading a geocoding response over HTTP,
 * deserializing it from JSON and reading its address components. GetGeocodeResponseAsync builds
 * the request URI, downloads it and keeps the response only when its status matches an expected
 * value. GetLocalityAsync and GetGeoPointInfoAsync both start from that response. When the device
 * language equals one particular code, they scan the results from last to first with
 * FindComponent. For other languages they read only the first result. A failed download is turned
 * into a sentinel string rather than an exception, so callers see null instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Gms.Maps.Model;
using Java.Util;
using Newtonsoft.Json;
using TheChronicle.Models;
using TheChronicle.Models.Geocoding;

namespace TheChronicle.Services
{
	internal class ReverseGeocoder
	{
		internal static async Task<GeocodeResponse> GetGeocodeResponseAsync(double lat, double lng)
		{
			string tsDoc = await ReverseGeocoder.DownloadStringAsync(ReverseGeocoder.BuildGeocodeUri(lat, lng));
			// The string compared here is the same value DownloadStringAsync returns from its
			// catch block, so a failed download skips parsing.
			if (tsDoc != yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(3704))
			{
				GeocodeResponse response = JsonConvert.DeserializeObject<GeocodeResponse>(tsDoc);
				if (response.status == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(3732))
				{
					return response;
				}
			}
			// Null covers both a failed download and a response whose status is not the expected
			// one.
			return null;
		}

		private static Uri BuildGeocodeUri(double lat, double lng)
		{
			string mLanguage = Locale.Default.Language ?? "";
			// A fixed decimal separator keeps the coordinates from following the device culture,
			// which could otherwise write a comma into the URI.
			NumberFormatInfo provider = new NumberFormatInfo
			{
				NumberDecimalSeparator = yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(942)
			};
			string strLat = lat.ToString(provider);
			string strLng = lng.ToString(provider);
			// The six arguments fill the format's placeholders in order, and the device language
			// is the fifth.
			return new Uri(string.Format(yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(948), new object[]
			{
				yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1044),
				yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1138),
				strLat,
				strLng,
				mLanguage,
				""
			}));
		}

		private static async Task<string> DownloadStringAsync(Uri strUri)
		{
			string result;
			using (WebClient webClient = new WebClient())
			{
				try
				{
					result = await webClient.DownloadStringTaskAsync(strUri);
				}
				catch
				{
					// Any exception from the download is swallowed here and replaced by the
					// sentinel that GetGeocodeResponseAsync checks for.
					result = yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(3704);
				}
			}
			return result;
		}

		public static async Task<string> GetLocalityAsync(double latitude, double longitude)
		{
			GeocodeResponse res = await ReverseGeocoder.GetGeocodeResponseAsync(latitude, longitude);
			if (res == null)
			{
				return null;
			}
			string lang = Locale.Default.Language ?? "";
			if (lang == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(3740))
			{
				// The enumerator only controls how many passes are made, while i indexes results
				// from the last one down to 0, so later results are searched first.
				int i = res.results.Count<GeocodeResult>() - 1;
				using (IEnumerator<GeocodeResult> enumerator = res.results.AsEnumerable<GeocodeResult>().Reverse<GeocodeResult>().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						foreach (AddressComponent current in res.results[i].address_components)
						{
							// Only the first entry of each component's types is compared.
							if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1168))
							{
								return current.long_name;
							}
						}
						i--;
					}
				}
				return null;
			}
			// Other languages read only the first result, so this path expects results to hold at
			// least one entry.
			foreach (AddressComponent current in res.results[0].address_components)
			{
				if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1168))
				{
					return current.long_name;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the long name of the first component whose first type equals strFind, searching
		/// results last to first, or null when none match.
		/// </summary>
		private static string FindComponent(GeocodeResponse res, string strFind)
		{
			int i = res.results.Count<GeocodeResult>() - 1;
			using (IEnumerator<GeocodeResult> enumerator = res.results.AsEnumerable<GeocodeResult>().Reverse<GeocodeResult>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					foreach (AddressComponent current in res.results[i].address_components)
					{
						if (current.types[0] == strFind)
						{
							return current.long_name;
						}
					}
					i--;
				}
				return null;
			}
		}

		public static async Task<GeoPointInfo> GetGeoPointInfoAsync(LatLng location)
		{
			double param0 = location.Latitude;
			double param2 = location.Longitude;
			string text = "";
			string text2 = "";
			string str = "";
			string str2 = "";
			GeocodeResponse res = await ReverseGeocoder.GetGeocodeResponseAsync(param0, param2);
			if (res == null)
			{
				return null;
			}
			string lang = Locale.Default.Language ?? "";
			if (lang != yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(3740))
			{
				return ReverseGeocoder.ParseGeoPointInfo(res);
			}
			text = ReverseGeocoder.FindComponent(res, yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1150));
			text2 = ReverseGeocoder.FindComponent(res, yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1168));
			str = ReverseGeocoder.FindComponent(res, yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1188));
			str2 = ReverseGeocoder.FindComponent(res, yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1202));
			// The separator prefix is added only when the component was found; Address
			// concatenates str, which may be null and then contributes nothing.
			if (str2 != null)
			{
				str2 = yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1232) + str2;
			}
			return new GeoPointInfo
			{
				Country = text,
				Locality = text2,
				Address = str + str2
			};
		}

		private static GeoPointInfo ParseGeoPointInfo(GeocodeResponse res)
		{
			string country_long = "";
			string address_l = "";
			string text = "";
			string address_s = "";
			// Components with a matching type overwrite earlier ones, so the last match in the
			// first result wins and unmatched fields stay empty.
			foreach (AddressComponent current in res.results[0].address_components)
			{
				if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1150))
				{
					country_long = current.long_name;
				}
				if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1168))
				{
					address_l = current.long_name;
				}
				if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1188))
				{
					text = current.long_name;
				}
				if (current.types[0] == yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1202))
				{
					address_s = current.long_name;
				}
			}
			// Unlike the other language path, the separator is always inserted here, even when one
			// or both parts are empty.
			return new GeoPointInfo
			{
				Country = country_long,
				Locality = address_l,
				Address = text + yuNveaRNk1g9u5V2Zy7.Eug68wRdMk87IZwR8OK.fSVqHWLGqJ(1232) + address_s
			};
		}
	}
}
