// The device's screen as text: what the top window shows, view by view (for the `screen` command and tests).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	/// <summary>
	/// Renders the shown view tree of an activity or dialog as indented text. Dump and DumpDialog
	/// pass a root to Walk, which skips views that are not Visible or have zero alpha and asks
	/// Describe for a line of id, type, text and widget state. Walk lists the children of adapter
	/// views and RecyclerViews, but not spinners, as numbered rows. Find resolves an id name
	/// through ResourceTable and searches the top dialog before the top activity.
	/// </summary>
	public static class Screen
	{
		/// <summary>One line per shown (visible, not fully transparent) view that has an id or text: `id [Type] "text" state`, indented by depth; rows of
		/// lists as `row N:` with their views beneath.</summary>
		public static string Dump(View root)
		{
			var sb = new StringBuilder();
			Walk(root, 0, sb);
			return sb.ToString();
		}

		/// <summary>A dialog: its title and message, its view tree, and its buttons.</summary>
		public static string DumpDialog(Android.App.Dialog d)
		{
			var sb = new StringBuilder("dialog");
			if (!string.IsNullOrEmpty(d.Title)) sb.Append(" \"").Append(d.Title).Append('"');
			sb.AppendLine();
			if (d is Android.App.AlertDialog a && !string.IsNullOrEmpty(a.Message)) sb.Append("  message \"").Append(a.Message).AppendLine("\"");
			Walk(d.Window.DecorView, 1, sb);
			if (d is Android.App.AlertDialog b)
				foreach (var (which, text) in b.Buttons) sb.Append("  button ").Append(which.ToString().ToLowerInvariant()).Append(" \"").Append(text).AppendLine("\"");
			return sb.ToString();
		}

		/// <summary>The shown view with the id name, searching the top dialog's window, else the top activity's (null if none).</summary>
		public static View Find(string idName)
		{
			int id = ResourceTable.IdOf("Id", idName);
			var d = Device.Dialogs.LastOrDefault();
			var root = d != null ? d.Window.DecorView : Device.Top?.Window.DecorView;
			return root?.Descendants().FirstOrDefault(v => v.Id == id && v.IsShown);
		}

		static void Walk(View v, int depth, StringBuilder sb)
		{
			if (v.Visibility != ViewStates.Visible || v.Alpha == 0) return;
			string line = Describe(v);
			if (line != null) { sb.Append(' ', 2 * depth).AppendLine(line); depth++; }
			if (!(v is ViewGroup g)) return;
			bool rows = g is AdapterView || g is AndroidX.RecyclerView.Widget.RecyclerView;
			for (int i = 0; i < g.ChildCount; i++)
			{
				var c = g.GetChildAt(i);
				if (rows && !(g is Spinner)) { if (c.Visibility != ViewStates.Visible) continue; sb.Append(' ', 2 * depth).Append("row ").Append(i).AppendLine(":"); Walk(c, depth + 1, sb); }
				else Walk(c, depth, sb);
			}
		}

		static string Flat(string html) => Android.Text.Html.FromHtml(html).ToString().Trim().Replace("\n", "\\n");

		static string Describe(View v)
		{
			string name = v.Id != -1 ? ResourceTable.NameOf(v.Id) : null;
			var state = new List<string>();
			string text = (v as TextView)?.Text;
			if (v is EditText && string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(((TextView)v).Hint)) state.Add("hint \"" + ((TextView)v).Hint + "\"");
			if (v is CompoundButton c && c.Checked) state.Add("checked");
			if (v is ImageView img && img.Drawable != null) state.Add("image " + (img.ImageResource != 0 ? ResourceTable.NameOf(img.ImageResource) : System.IO.Path.GetFileName(img.ImageBitmap?.Path)));
			if (v is Spinner sp && sp.SelectedItemPosition >= 0) state.Add("selected " + sp.SelectedItemPosition + " \"" + sp.SelectedItem + "\"");
			if (v is DatePicker dp) state.Add(string.Format(CultureInfo.InvariantCulture, "date {0:D4}-{1:D2}-{2:D2}", dp.Year, dp.Month + 1, dp.DayOfMonth));
			if (v is TimePicker tp) state.Add(string.Format(CultureInfo.InvariantCulture, "time {0:D2}:{1:D2}", tp.Hour, tp.Minute));
			if (v is Android.Webkit.WebView wv && RichEditorLibrary.IsEditor(wv)) state.Add("document \"" + Flat(RichEditorLibrary.Html(wv)) + "\"");
			else if (v is Android.Webkit.WebView w && (w.Html ?? w.Url) != null) state.Add(w.Html != null ? "page \"" + Flat(w.Html) + "\"" : "url " + w.Url);
			if (v is AndroidX.AppCompat.Widget.Toolbar tb && !string.IsNullOrEmpty(tb.Title)) state.Add("title \"" + tb.Title + "\"");
			if (v is Florent37.SingleDateAndTimePickerLib.SingleDateAndTimePicker sd) state.Add("date \"" + sd.Displayed + "\"");
			if (v is Com.Github.Shchurov.HorizontalWheelView hw) state.Add("angle " + hw.RadiansAngle.ToString("0.###", CultureInfo.InvariantCulture));
			if (!v.Enabled) state.Add("disabled");
			if (name == null && string.IsNullOrEmpty(text) && state.Count == 0) return null;
			var sb = new StringBuilder(name ?? v.GetType().Name);
			if (name != null) sb.Append(" [").Append(v.GetType().Name).Append(']');
			if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
			foreach (var s in state) sb.Append(' ').Append(s);
			return sb.ToString();
		}
	}
}
