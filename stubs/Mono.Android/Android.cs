// Stands in for Mono.Android's Android (Manifest, the framework Resource ids), Android.Net.Uri, Android.Locations.Location,
// and the namespaces the code only imports (Android.Telephony, Android.Media.Midi, Android.Icu.Util, Android.Provider).

namespace Android
{
	public sealed class Manifest : Java.Lang.Object
	{
		public sealed class Permission : Java.Lang.Object
		{
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
		}
	}

	/// <summary>The framework's resources the code names (android.R), with the framework's own ids.</summary>
	public sealed class Resource : Java.Lang.Object
	{
		public sealed class Color : Java.Lang.Object
		{
			public const int DarkerGray = 0x01060000;
			public const int Transparent = 0x0106000d;
			public const int HoloBlueDark = 0x01060013;
		}

		public sealed class Id : Java.Lang.Object
		{
			public const int Content = 0x01020002;
			public const int Text1 = 0x01020014;
			public const int Home = 0x0102002c;
		}

		public sealed class Layout : Java.Lang.Object
		{
			public const int SimpleListItem1 = 0x01090003;
			public const int SimpleSpinnerItem = 0x01090008;
			public const int SimpleSpinnerDropDownItem = 0x01090009;
			public const int SimpleDropDownItem1Line = 0x0109000a;
		}

		public sealed class String : Java.Lang.Object
		{
			public const int Cancel = 0x01040000;
			public const int Ok = 0x0104000a;
		}

		/// <summary>Framework ids by kind and Android name (NameOf / KindOf / IdOf know them).</summary>
		internal static readonly (string kind, string name, int id)[] Names =
		{
			("Color", "darker_gray", Color.DarkerGray), ("Color", "transparent", Color.Transparent), ("Color", "holo_blue_dark", Color.HoloBlueDark),
			("Id", "content", Id.Content), ("Id", "text1", Id.Text1), ("Id", "home", Id.Home),
			("Layout", "simple_list_item_1", Layout.SimpleListItem1), ("Layout", "simple_spinner_item", Layout.SimpleSpinnerItem),
			("Layout", "simple_spinner_dropdown_item", Layout.SimpleSpinnerDropDownItem), ("Layout", "simple_dropdown_item_1line", Layout.SimpleDropDownItem1Line),
			("String", "cancel", String.Cancel), ("String", "ok", String.Ok),
			("Id", "snackbar_text", Google.Android.Material.Snackbar.Snackbar.TextId), ("Id", "snackbar_action", Google.Android.Material.Snackbar.Snackbar.ActionId),
		};

		/// <summary>The framework's values: colours, and its two strings in the app's languages.</summary>
		internal static object Value(int id, string language)
		{
			switch (id)
			{
				case Color.DarkerGray: return "#aaaaaa";
				case Color.Transparent: return "#00000000";
				case Color.HoloBlueDark: return "#ff0099cc";
				case String.Ok: return language == "ru" ? "ОК" : "OK";
				case String.Cancel: return language == "de" ? "Abbrechen" : language == "ru" ? "Отмена" : language == "uk" ? "Скасувати" : "Cancel";
				default: return null;
			}
		}
	}
}

namespace Android.Net
{
	/// <summary>An RFC 2396 URI: scheme, path, and the whole text.</summary>
	public abstract class Uri : Java.Lang.Object
	{
		public static Uri Empty { get; } = new StringUri("");
		public static Uri Parse(string uriString) => new StringUri(uriString ?? "");
		public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);

		public abstract string Path { get; }

		sealed class StringUri : Uri
		{
			readonly string text;
			public StringUri(string text) { this.text = text; }
			string Scheme { get { int i = text.IndexOf(':'); return i > 0 && text.IndexOfAny(new[] { '/', '?', '#' }) is int s && (s < 0 || s > i) ? text.Substring(0, i) : null; } }
			public override string Path
			{
				get
				{
					var rest = Scheme == null ? text : text.Substring(Scheme.Length + 1);
					if (rest.StartsWith("//")) { int slash = rest.IndexOf('/', 2); rest = slash < 0 ? "" : rest.Substring(slash); }
					else if (Scheme != null) return null;
					int end = rest.IndexOfAny(new[] { '?', '#' });
					return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
				}
			}
			public override string ToString() => text;
			public override bool Equals(object o) => o is StringUri u && u.text == text;
			public override int GetHashCode() => text.GetHashCode();
		}
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location(string provider) { Provider = provider; }
		public string Provider { get; }
		public virtual double Latitude { get; set; }
		public virtual double Longitude { get; set; }
	}
}

namespace Android.Telephony
{
	/// <summary>Only named in a using static directive.</summary>
	public sealed class CarrierConfigManager : Java.Lang.Object { }
}

namespace Android.Media.Midi
{
	/// <summary>Only named in a using static directive.</summary>
	public sealed class MidiDeviceServer : Java.Lang.Object { }
}

namespace Android.Icu.Util
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}

namespace Android.Provider
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}

namespace Org.Json
{
	public class JSONException : Java.Lang.Exception
	{
		public JSONException(string message) : base(message) { }
	}
}
