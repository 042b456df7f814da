// Stands in for the Afk.ZoneInfo package (IANA zones) over System.TimeZoneInfo.
using System;

namespace Afk.ZoneInfo
{
	public static class TzTimeInfo
	{
		public static TzTimeZone GetZone(string name) => new TzTimeZone(TimeZoneInfo.FindSystemTimeZoneById(name));
	}

	public sealed class TzTimeZone
	{
		readonly TimeZoneInfo zone;
		internal TzTimeZone(TimeZoneInfo zone) { this.zone = zone; }
		public string Name => zone.Id;

		// As the library does: a Local value is wall-clock time in this zone, a Utc value is returned as it is.
		public DateTime ToUniversalTime(DateTime datetime, bool optimize = false)
		{
			if (datetime.Kind == DateTimeKind.Unspecified) throw new ArgumentException("Unspecified date time kind", nameof(datetime));
			if (datetime.Kind == DateTimeKind.Utc) return datetime;
			return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(datetime, DateTimeKind.Unspecified), zone);
		}
	}
}
