// Stands in for Mono.Android's Android.Content.Res: Configuration, AssetManager over Assets/, and Resources reading
// the app's Resources/values*/ XML at run time (strings with Java format arguments, string-arrays, colours, dimens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.OS;
using Android.Util;
using Java.Util;

namespace Android.Content.Res
{
	public enum ConfigurationOrientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	public sealed class Configuration : Java.Lang.Object
	{
		public Configuration() { Locale = Java.Util.Locale.Default; }
		public Configuration(Configuration o) { Locale = o?.Locale ?? Java.Util.Locale.Default; Orientation = o?.Orientation ?? ConfigurationOrientation.Portrait; }

		public Locale Locale { get; set; }
		public LocaleList Locales => new LocaleList(Locale);
		public ConfigurationOrientation Orientation { get; set; } = ConfigurationOrientation.Portrait;
		public void SetLocale(Locale loc) { Locale = loc; }
		/// <summary>
		/// Has an empty body in this stub, so no layout direction is stored; Android sets the
		/// layout-direction bits of the configuration from the locale.
		/// </summary>
		public void SetLayoutDirection(Locale loc) { }
	}

	public sealed class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();

		public Stream Open(string fileName)
		{
			var path = Path.Combine(AndroidHost.ResourceTable.AssetsDir, fileName);
			if (!System.IO.File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
			return System.IO.File.OpenRead(path);
		}

		public string[] List(string path)
		{
			var dir = Path.Combine(AndroidHost.ResourceTable.AssetsDir, path);
			return Directory.Exists(dir) ? Directory.EnumerateFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
		}
	}

	public class Resources : Java.Lang.Object
	{
		public sealed class Theme : Java.Lang.Object { }

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException(string message) : base(message) { }
		}

		Configuration configuration;
		readonly DisplayMetrics metrics = new DisplayMetrics();

		internal Resources(Configuration configuration) { this.configuration = new Configuration(configuration); }

		public virtual Configuration Configuration => configuration;
		public virtual DisplayMetrics DisplayMetrics => metrics;

		/// <summary>
		/// The metrics argument is ignored in this stub, so DisplayMetrics stays at its defaults;
		/// Android updates the display metrics from it as well as the configuration.
		/// </summary>
		public virtual void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
		{
			if (config != null) configuration = new Configuration(config);
		}

		object Value(int id, string kind)
		{
			if ((id >> 24) == 0x01) return Android.Resource.Value(id, configuration.Locale?.Language) ?? throw new NotFoundException($"Resource ID #0x{id:x}");
			var name = AndroidHost.ResourceTable.NameOf(id);
			var k = AndroidHost.ResourceTable.KindOf(id);
			if (name == null || k != kind) throw new NotFoundException($"Resource ID #0x{id:x}");
			var v = AndroidHost.ResourceValues.Find(configuration.Locale?.Language, kind, name);
			return v ?? throw new NotFoundException($"{kind} resource {name} (#0x{id:x})");
		}

		public virtual string GetString(int id) => AndroidHost.ResourceValues.Unescape((string)Value(id, "String"));

		public virtual string GetString(int id, params Java.Lang.Object[] formatArgs) =>
			AndroidHost.ResourceValues.JavaFormat(GetString(id), formatArgs?.Select(a => (object)a).ToArray() ?? new object[0]);

		public virtual string[] GetStringArray(int id) => ((List<string>)Value(id, "Array")).Select(AndroidHost.ResourceValues.Unescape).ToArray();

		public virtual int GetColor(int id) => GetColor(id, null);
		/// <summary>
		/// The theme argument is ignored in this stub; Android uses it to resolve theme attributes
		/// inside colour state lists.
		/// </summary>
		public virtual int GetColor(int id, Theme theme) => AndroidHost.ResourceValues.ParseColor((string)Value(id, "Color"), configuration.Locale?.Language);

		/// <summary>
		/// Android scales the value by the display metrics of this Resources object; here those
		/// metrics are the fixed ones above, because UpdateConfiguration never replaces them.
		/// </summary>
		public virtual float GetDimension(int id) => AndroidHost.ResourceValues.ParseDimension((string)Value(id, "Dimension"), metrics);
		/// <summary>
		/// Math.Round rounds halves to even (2.5 gives 2) and can turn a small non-zero size into
		/// 0; Android rounds halves away from zero (2.5 gives 3) and gives at least one pixel for
		/// any non-zero size.
		/// </summary>
		public virtual int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
	}
}

namespace Android.Util
{
	public interface IAttributeSet : Android.Runtime.IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

	public enum DisplayMetricsDensity { Default = 160, Low = 120, Medium = 160, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640 }

	/// <summary>A 1080 x 1920 phone at xhdpi (density 2).</summary>
	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 2f;
		public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xhigh;
		public int WidthPixels { get; set; } = 1080;
		public int HeightPixels { get; set; } = 1920;
	}

	public sealed class Log : Java.Lang.Object
	{
		/// <summary>
		/// Always returns 0 in this stub and writes to the .NET debug output; Android's Log.d
		/// returns the number of bytes written to the log.
		/// </summary>
		public static int Debug(string tag, string msg) { System.Diagnostics.Debug.WriteLine($"D/{tag}: {msg}"); return 0; }
	}

	public class TypedValue : Java.Lang.Object
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			float dpi = (float)metrics.DensityDpi;
			switch (unit)
			{
				case ComplexUnitType.Dip: case ComplexUnitType.Sp: return value * metrics.Density; // font scale 1
				case ComplexUnitType.Pt: return value * dpi / 72f;
				case ComplexUnitType.In: return value * dpi;
				case ComplexUnitType.Mm: return value * dpi / 25.4f;
				default: return value;
			}
		}
	}
}

namespace AndroidHost
{
	/// <summary>The values of Resources/values*/ *.xml, read once per folder; values-&lt;lang&gt; first, then values.</summary>
	public static class ResourceValues
	{
		static readonly Dictionary<string, Dictionary<string, object>> folders = new Dictionary<string, Dictionary<string, object>>();
		static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
		{
			["string"] = "String", ["string-array"] = "Array", ["array"] = "Array", ["integer-array"] = "Array",
			["color"] = "Color", ["dimen"] = "Dimension", ["style"] = "Style",
		};

		internal static void Forget() { lock (folders) folders.Clear(); }

		static Dictionary<string, object> Folder(string name)
		{
			lock (folders)
			{
				if (folders.TryGetValue(name, out var f)) return f;
				folders[name] = f = new Dictionary<string, object>();
				var dir = Path.Combine(ResourceTable.ResDir ?? "", name);
				if (!Directory.Exists(dir)) return f;
				foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(x => x, StringComparer.Ordinal))
					foreach (var e in XDocument.Load(file).Root.Elements())
					{
						var tag = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
						if (tag == null || !kinds.TryGetValue(tag, out var kind)) continue;
						var key = kind + "/" + (string)e.Attribute("name");
						f[key] = kind == "Array" ? e.Elements("item").Select(Inner).ToList() : (object)Inner(e);
					}
				return f;
			}
		}

		// The text without markup (<b>, <xliff:g>), as getString gives it.
		static string Inner(XElement e) => string.Concat(e.DescendantNodes().OfType<XText>().Select(t => t.Value));

		/// <summary>The raw value of kind/name (String, Array, Color, Dimension) for a language, following @kind/name references.</summary>
		public static object Find(string language, string kind, string name)
		{
			for (int depth = 0; depth < 10; depth++)
			{
				object v = null;
				if (!string.IsNullOrEmpty(language)) Folder("values-" + language).TryGetValue(kind + "/" + name, out v);
				if (v == null) Folder("values").TryGetValue(kind + "/" + name, out v);
				if (v is string s && s.Trim().StartsWith("@") && s.Contains('/') && !s.Contains("android:"))
				{
					var r = s.Trim().Substring(1).Split('/');
					kind = KindOfXml(r[0]); name = r[1];
					continue;
				}
				if (v is List<string> list) return list.Select(i => i.Trim().StartsWith("@string/") ? (string)Find(language, "String", i.Trim().Substring(8)) : i).ToList();
				return v;
			}
			return null;
		}

		/// <summary>"string" -> "String", "dimen" -> "Dimension", "array" -> "Array": the Resource class's nested class names.</summary>
		public static string KindOfXml(string xmlKind)
		{
			switch (xmlKind)
			{
				case "dimen": return "Dimension";
				case "string-array": case "array": return "Array";
				default: return char.ToUpperInvariant(xmlKind[0]) + xmlKind.Substring(1);
			}
		}

		/// <summary>Android's string unescaping: outer quotes, \' \" \n \t \\ \@ \? and \uXXXX; runs of blanks collapse outside quotes.</summary>
		public static string Unescape(string s)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			bool quoted = false, space = false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '"') { quoted = !quoted; continue; }
				if (!quoted && char.IsWhiteSpace(c)) { space = sb.Length > 0; continue; }
				if (space) { sb.Append(' '); space = false; }
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					if (n == 'n') sb.Append('\n');
					else if (n == 't') sb.Append('\t');
					else if (n == 'u' && i + 4 < s.Length) { sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16)); i += 4; }
					else sb.Append(n);
					continue;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		static readonly Regex spec = new Regex(@"%(\d+\$)?([-#+ 0,(]*)(\d+)?(\.\d+)?([a-zA-Z%])");

		/// <summary>java.lang.String.format: %s %d %f %x %c %b %n %%, with argument indexes (%1$s), width, flags and precision.</summary>
		public static string JavaFormat(string format, object[] args)
		{
			int next = 0;
			return spec.Replace(format, m =>
			{
				char conv = m.Groups[5].Value[0];
				if (conv == '%') return "%";
				if (conv == 'n') return "\n";
				var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1 : next++;
				var arg = index < args.Length ? args[index] : null;
				arg = arg is Java.Lang.Integer ji ? ji.IntValue() : arg is Java.Lang.Boolean jb ? jb.BooleanValue() : arg;
				var flags = m.Groups[2].Value;
				var inv = CultureInfo.InvariantCulture;
				string text;
				switch (char.ToLowerInvariant(conv))
				{
					case 'd': text = Convert.ToInt64(arg, inv).ToString(flags.Contains(',') ? "#,0" : "0", inv); if (flags.Contains('+') && !text.StartsWith("-")) text = "+" + text; break;
					case 'f': case 'e':
						var p = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : 6;
						text = Convert.ToDouble(arg, inv).ToString((conv == 'e' ? "0." + new string('0', p) + "e+00" : (flags.Contains(',') ? "#,0." : "0.") + new string('0', p)).TrimEnd('.'), inv);
						if (flags.Contains('+') && !text.StartsWith("-")) text = "+" + text; break;
					case 'x': text = Convert.ToInt64(arg, inv).ToString("x", inv); break;
					case 'c': text = Convert.ToChar(arg, inv).ToString(); break;
					case 'b': text = arg == null ? "false" : arg is bool b ? (b ? "true" : "false") : "true"; break;
					default: text = arg == null ? "null" : arg is bool bb ? (bb ? "true" : "false") : Convert.ToString(arg, inv); break;
				}
				if (m.Groups[4].Success && char.ToLowerInvariant(conv) == 's') text = text.Substring(0, Math.Min(text.Length, int.Parse(m.Groups[4].Value.Substring(1))));
				if (char.IsUpper(conv)) text = text.ToUpperInvariant();
				if (m.Groups[3].Success)
				{
					int w = int.Parse(m.Groups[3].Value);
					text = flags.Contains('-') ? text.PadRight(w) : flags.Contains('0') ? (text.StartsWith("-") ? "-" + text.Substring(1).PadLeft(w - 1, '0') : text.PadLeft(w, '0')) : text.PadLeft(w);
				}
				return text;
			});
		}

		/// <summary>#RGB, #ARGB, #RRGGBB, #AARRGGBB or @color/name, as an ARGB int.</summary>
		public static int ParseColor(string value, string language)
		{
			value = value.Trim();
			if (value.StartsWith("@")) return ParseColor((string)Find(language, "Color", value.Substring(value.IndexOf('/') + 1)), language);
			var h = value.TrimStart('#');
			if (h.Length <= 4) h = string.Concat(h.Select(c => new string(c, 2)));
			if (h.Length == 6) h = "ff" + h;
			return unchecked((int)uint.Parse(h, NumberStyles.HexNumber));
		}

		/// <summary>"16dp", "14sp", "2px", "1.5dip" in pixels.</summary>
		public static float ParseDimension(string value, DisplayMetrics metrics)
		{
			var m = Regex.Match(value.Trim(), @"^(-?[\d.]+)\s*([a-z]*)$");
			var n = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
			switch (m.Groups[2].Value)
			{
				case "dp": case "dip": return TypedValue.ApplyDimension(ComplexUnitType.Dip, n, metrics);
				case "sp": return TypedValue.ApplyDimension(ComplexUnitType.Sp, n, metrics);
				default: return n;
			}
		}
	}
}
