// Stands in for Mono.Android's Android.Text and Android.Text.Format: Html.FromHtml (tags stripped, entities decoded), TextUtils, TextChangedEventArgs.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence { }

	public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

	public class Html : Java.Lang.Object
	{
		// The text a TextView would show: <br> and block ends become line breaks, other tags go, entities are decoded.
		public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
		public static ISpanned FromHtml(string source, FromHtmlOptions flags)
		{
			string s = Regex.Replace(source ?? "", @"\s+", " ");
			s = Regex.Replace(s, @"<(script|style|head)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"</?(p|div|h[1-6]|li|ul|ol|blockquote)\b[^>]*>", "\n\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<[^>]*>", "");
			s = Regex.Replace(Regex.Replace(s, @" *\n *", "\n"), @"\n{3,}", "\n\n").Trim(' ', '\n');
			s = WebUtility.HtmlDecode(s);
			return new SpannedString(s);
		}
	}

	public class SpannedString : Java.Lang.Object, ISpanned
	{
		readonly string text;
		public SpannedString(string text) { this.text = text ?? ""; }
		public override string ToString() => text;
	}

	public class TextUtils : Java.Lang.Object
	{
		public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text) { Text = text; }
		public IEnumerable<char> Text { get; }
	}
}

namespace Android.Text.Format
{
	public class DateFormat : Java.Lang.Object
	{
		public static bool Is24HourFormat(Context context) => !System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t");
	}
}

namespace Android.Text.Method
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}
