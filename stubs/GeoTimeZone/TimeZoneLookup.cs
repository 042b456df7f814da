// Stands in for the GeoTimeZone package: no zone boundaries are to be had here, so the zone is the Etc/GMT zone of the longitude.
using System;

namespace GeoTimeZone
{
	public static class TimeZoneLookup
	{
		// Etc/GMT zones count the other way: 30.5° east is UTC+2, "Etc/GMT-2".
		public static TimeZoneResult GetTimeZone(double latitude, double longitude)
		{
			int hours = (int)Math.Round(Math.Clamp(longitude, -180, 180) / 15.0, MidpointRounding.AwayFromZero);
			return new TimeZoneResult(hours == 0 ? "Etc/GMT" : "Etc/GMT" + (hours > 0 ? "-" : "+") + Math.Abs(hours));
		}
	}

	public class TimeZoneResult
	{
		internal TimeZoneResult(string result) { Result = result; }
		public string Result { get; }
	}
}
