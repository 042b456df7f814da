// Stands in for Mono.Android's Java.Util and Java.Text: Locale, Date, Calendar, TimeZone, SimpleDateFormat with Java's meaning.
using System;
using System.Text;

namespace Java.Util
{
	public sealed class Locale : Java.Lang.Object
	{
		public Locale(string language) : this(language, "") { }
		public Locale(string language, string country)
		{
			Language = (language ?? "").ToLowerInvariant();
			Country = (country ?? "").ToUpperInvariant();
		}

		/// <summary>
		/// Starts as en_US in this stub, unlike Java, whose default comes from the device.
		/// </summary>
		public static Locale Default { get; set; } = new Locale("en", "US");

		public string Language { get; }
		public string Country { get; }

		public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
		public override bool Equals(object o) => o is Locale l && l.Language == Language && l.Country == Country;
		public override int GetHashCode() => ToString().GetHashCode();
	}

	/// <summary>A point in time: milliseconds since 1970-01-01T00:00Z.</summary>
	public class Date : Java.Lang.Object
	{
		public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
		public Date(long time) { Time = time; }
		public virtual long Time { get; set; }
		internal DateTime Utc => DateTime.UnixEpoch.AddMilliseconds(Time);
		/// <summary>
		/// Unlike Java's Date.toString, this string leaves out the zone name.
		/// </summary>
		public override string ToString() => TimeZone.Default.ToLocal(this).ToString("ddd MMM dd HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture);
	}

	public class TimeZone : Java.Lang.Object
	{
		internal readonly TimeZoneInfo zone;
		TimeZone(TimeZoneInfo zone) { this.zone = zone; }

		public static TimeZone Default { get; set; } = new TimeZone(TimeZoneInfo.Local);
		public static TimeZone GetTimeZone(string id)
		{
			try { return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id)); }
			catch (TimeZoneNotFoundException) { return new TimeZone(TimeZoneInfo.Utc); }
		}

		public virtual string ID => zone.Id;
		/// <summary>
		/// Setting RawOffset does nothing here, while Java's setRawOffset changes the zone's
		/// offset.
		/// </summary>
		public virtual int RawOffset { get => (int)zone.BaseUtcOffset.TotalMilliseconds; set { } }
		public virtual int DSTSavings
		{
			get
			{
				foreach (var r in zone.GetAdjustmentRules()) if (r.DaylightDelta != TimeSpan.Zero) return (int)r.DaylightDelta.TotalMilliseconds;
				return 0;
			}
		}
		public virtual bool InDaylightTime(Date date) => zone.IsDaylightSavingTime(date.Utc);
		internal DateTime ToLocal(Date d) => TimeZoneInfo.ConvertTimeFromUtc(d.Utc, zone);
		internal long ToMillis(DateTime local) =>
			new DateTimeOffset(local, zone.GetUtcOffset(DateTime.SpecifyKind(local, DateTimeKind.Unspecified))).ToUnixTimeMilliseconds();
	}

	public enum CalendarField { Era = 0, Year = 1, Month = 2, DayOfMonth = 5, Date = 5, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

	/// <summary>The Gregorian calendar in the default zone; months count from 0, as in Java.</summary>
	public abstract class Calendar : Java.Lang.Object
	{
		long millis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		readonly TimeZone zone = TimeZone.Default;

		public static Calendar Instance => new GregorianCalendar();

		public Date Time { get => new Date(millis); set => millis = value.Time; }

		public virtual int Get(CalendarField field)
		{
			var t = zone.ToLocal(new Date(millis));
			switch (field)
			{
				case CalendarField.Era: return t.Year > 0 ? 1 : 0;
				case CalendarField.Year: return t.Year;
				case CalendarField.Month: return t.Month - 1;
				case CalendarField.DayOfMonth: return t.Day;
				case CalendarField.HourOfDay: return t.Hour;
				case CalendarField.Minute: return t.Minute;
				case CalendarField.Second: return t.Second;
				// Any other field gives the millisecond here. Java answers each field it defines,
				// such as the day of the week.
				default: return t.Millisecond;
			}
		}

		public void Set(int year, int month, int date, int hourOfDay, int minute, int second)
		{
			var ms = zone.ToLocal(new Date(millis)).Millisecond;
			// A year outside 1 to 9999 throws here, while Java's lenient calendar accepts it.
			var local = new DateTime(year, 1, 1).AddMonths(month).AddDays(date - 1).AddHours(hourOfDay).AddMinutes(minute).AddSeconds(second).AddMilliseconds(ms);
			millis = zone.ToMillis(local);
		}
	}

	sealed class GregorianCalendar : Calendar { }
}

namespace Java.Util.Regex
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}

namespace Java.Util.Concurrent
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}

namespace Java.Sql
{
	/// <summary>Placeholder: the library only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}

namespace Java.Text
{
	/// <summary>Java date patterns (y M d H h k K m s S E a z Z X, 'quoted') in the default locale and zone.</summary>
	public class SimpleDateFormat : Java.Lang.Object
	{
		readonly string pattern;
		public SimpleDateFormat(string pattern) { this.pattern = pattern; }

		public string Format(Java.Util.Date date)
		{
			// The zone is read on each call here. Java's formatter keeps the zone it had when it
			// was built, and only setTimeZone changes it.
			var zone = Java.Util.TimeZone.Default;
			var t = zone.ToLocal(date);
			var culture = Culture();
			var sb = new StringBuilder();
			for (int i = 0; i < pattern.Length;)
			{
				char c = pattern[i];
				if (c == '\'')
				{
					int end = pattern.IndexOf('\'', i + 1);
					if (end == i + 1) sb.Append('\'');
					else sb.Append(pattern, i + 1, (end < 0 ? pattern.Length : end) - i - 1);
					i = end < 0 ? pattern.Length : end + 1;
					continue;
				}
				int n = 1;
				while (i + n < pattern.Length && pattern[i + n] == c) n++;
				i += n;
				string num(int v) => v.ToString(new string('0', n));
				switch (c)
				{
					case 'y': case 'u': sb.Append(n == 2 ? num(t.Year % 100) : num(t.Year)); break;
					case 'M': case 'L':
						sb.Append(n >= 4 ? culture.DateTimeFormat.GetMonthName(t.Month) : n == 3 ? culture.DateTimeFormat.GetAbbreviatedMonthName(t.Month) : num(t.Month)); break;
					case 'd': sb.Append(num(t.Day)); break;
					case 'D': sb.Append(num(t.DayOfYear)); break;
					case 'E': sb.Append(n >= 4 ? culture.DateTimeFormat.GetDayName(t.DayOfWeek) : culture.DateTimeFormat.GetAbbreviatedDayName(t.DayOfWeek)); break;
					case 'H': sb.Append(num(t.Hour)); break;
					case 'k': sb.Append(num(t.Hour == 0 ? 24 : t.Hour)); break;
					case 'K': sb.Append(num(t.Hour % 12)); break;
					case 'h': sb.Append(num(t.Hour % 12 == 0 ? 12 : t.Hour % 12)); break;
					case 'm': sb.Append(num(t.Minute)); break;
					case 's': sb.Append(num(t.Second)); break;
					case 'S': sb.Append(num(t.Millisecond)); break;
					// Always AM or PM here, unlike Java, which takes the locale's words.
					case 'a': sb.Append(t.Hour < 12 ? "AM" : "PM"); break;
					case 'z': case 'Z': case 'X':
						var off = zone.zone.GetUtcOffset(date.Utc);
						var sign = off < TimeSpan.Zero ? "-" : "+";
						off = off.Duration();
						sb.Append(c == 'Z' ? $"{sign}{off.Hours:00}{off.Minutes:00}" : c == 'X' && off == TimeSpan.Zero ? "Z" : $"{(c == 'z' ? "GMT" : "")}{sign}{off.Hours:00}:{off.Minutes:00}");
						break;
					default: sb.Append(c, n); break;
				}
			}
			return sb.ToString();
		}

		static System.Globalization.CultureInfo Culture()
		{
			try { return new System.Globalization.CultureInfo(Java.Util.Locale.Default.Language); }
			catch (System.Globalization.CultureNotFoundException) { return System.Globalization.CultureInfo.InvariantCulture; }
		}
	}
}
