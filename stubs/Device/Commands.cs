// The device's commands (the README's command list): what a person does on the phone to the top window, one line each, for the start and the tests.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;

namespace AndroidHost
{
	public static class Commands
	{
		/// <summary>Does one command on the top window (the top dialog, else the top activity), lets the main loop settle and
		/// returns what came up: for `screen` the window's dump, and a `toast "..."` line for each toast shown meanwhile.
		/// A command that cannot be done (unknown command or id, a view not shown, no such row) throws ArgumentException.</summary>
		public static string Run(string line)
		{
			line = line.Trim();
			var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return "";
			int toasts = Device.Toasts.Count;
			switch (a[0])
			{
				case "screen": break;
				case "tap": case "longtap":
					Tap(Find(Arg(a, 1)), a.Length > 2 ? Int(a[2]) : -1, a[0] == "longtap");
					break;
				case "type":
					Type(Find(Arg(a, 1)), Rest(line, 2));
					break;
				case "pick":
					if (!(Find(Arg(a, 1)) is Spinner spinner)) throw new ArgumentException(a[1] + " is not a spinner");
					int item = Int(Arg(a, 2));
					if (item < 0 || item >= spinner.Count) throw new ArgumentException($"{a[1]} has no row {item}");
					spinner.SetSelection(item);
					break;
				case "check":
					if (!(Find(Arg(a, 1)) is CompoundButton box)) throw new ArgumentException(a[1] + " is neither a check box nor a radio button");
					Tap(box, -1, false);
					break;
				case "fling":
					Fling(Find(Arg(a, 1)), a.Length > 3 ? Int(a[2]) : -1, Arg(a, a.Length > 3 ? 3 : 2));
					break;
				case "menu": Arg(a, 1); Menu(Rest(line, 1)); break;
				case "button":
					if (!Enum.TryParse(Arg(a, 1), true, out DialogButtonType which) || !TopAlert().PressButton(which)) throw new ArgumentException("the dialog has no button " + a[1]);
					break;
				case "date":
					if (!(Device.Dialogs.LastOrDefault() is DatePickerDialog dd)) throw new ArgumentException("no date picker is shown");
					dd.UpdateDate(Int(Arg(a, 1)), Int(Arg(a, 2)) - 1, Int(Arg(a, 3)));
					dd.PressButton(DialogButtonType.Positive);
					break;
				case "time":
					if (!(Device.Dialogs.LastOrDefault() is TimePickerDialog td)) throw new ArgumentException("no time picker is shown");
					td.TimePicker.Hour = Int(Arg(a, 1));
					td.TimePicker.Minute = Int(Arg(a, 2));
					td.PressButton(DialogButtonType.Positive);
					break;
				case "location": FusedLocationStandIn.SetLocation(Num(Arg(a, 1)), Num(Arg(a, 2))); break;
				case "maptap": (GoogleMap.Current ?? throw new ArgumentException("no map is shown")).Tap(Num(Arg(a, 1)), Num(Arg(a, 2))); break;
				case "image": Arg(a, 1); Gallery.NextImage = System.IO.Path.GetFullPath(Rest(line, 1)); break;
				case "back": Device.Back(); break;
				case "wait": MainThread.RunFor(Int(Arg(a, 1))); break;
				default: throw new ArgumentException("unknown command " + a[0]);
			}
			Device.Settle();
			var sb = new StringBuilder(a[0] == "screen" ? ScreenText() : "");
			foreach (var t in Device.Toasts.Skip(toasts).ToArray()) sb.Append("toast \"").Append(t).AppendLine("\"");
			return sb.ToString();
		}

		// The top dialog, else the top activity: its name and views, then its options menu's shown items.
		static string ScreenText()
		{
			var d = Device.Dialogs.LastOrDefault();
			if (d != null) return Screen.DumpDialog(d);
			var top = Device.Top;
			if (top == null) return "no activity\n";
			var sb = new StringBuilder("activity ").AppendLine(top.GetType().Name).Append(Screen.Dump(top.Window.DecorView));
			foreach (var i in (top.OptionsMenu as HostMenu)?.Items.Where(i => i.IsVisible) ?? Enumerable.Empty<HostMenuItem>())
				sb.Append("menu ").Append(ResourceTable.NameOf(i.ItemId) ?? i.ItemId.ToString()).Append(" \"").Append(i.Title).AppendLine("\"");
			return sb.ToString();
		}

		static string Arg(string[] a, int i) => i < a.Length ? a[i] : throw new ArgumentException($"{a[0]}: argument {i} is missing");
		// The line after its first n words (a typed text, a drawer entry's name), spaces kept.
		static string Rest(string line, int n) => Regex.Match(line, @"^\s*(?:\S+\s+){" + n + @"}(.*)$").Groups[1].Value;
		static int Int(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : throw new ArgumentException("not a whole number: " + s);
		static double Num(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : throw new ArgumentException("not a number: " + s);

		static View Find(string idName)
		{
			if (ResourceTable.IdOf("Id", idName) == 0) throw new ArgumentException("no id " + idName);
			return Screen.Find(idName) ?? throw new ArgumentException(idName + " is not on the screen");
		}

		static AlertDialog TopAlert() => Device.Dialogs.LastOrDefault() as AlertDialog ?? throw new ArgumentException("no dialog with buttons is shown");

		static View Row(ViewGroup list, int row) => list.GetChildAt(row) ?? throw new ArgumentException($"the list has no row {row}");

		// A finger on the view: a press held briefly (long: a second), or a row of a list chosen as its widget takes it.
		static void Tap(View v, int row, bool longPress)
		{
			if (row >= 0)
				switch (v)
				{
					case RecyclerView rv:
						Row(rv, row);
						if (longPress) rv.LongTapRow(row); else rv.TapRow(row);
						return;
					case Spinner sp: sp.SetSelection(row); return;
					case AdapterView av:
						if (longPress) av.PerformItemLongClick(Row(av, row), row, av.GetItemIdAtPosition(row));
						else av.PerformItemClick(Row(av, row), row, av.GetItemIdAtPosition(row));
						return;
					case AutoCompleteTextView ac: ac.PerformCompletion(row); return;
					default: throw new ArgumentException("the view has no rows");
				}
			Touch(v, 10, 10, 0, 0, longPress ? 1000 : 50);
		}

		// A swipe of 400 px in 100 ms; a RecyclerView row with a swipe helper is swiped by it.
		static void Fling(View v, int row, string direction)
		{
			int dir = Array.IndexOf(new[] { "left", "right", "up", "down" }, direction);
			if (dir < 0) throw new ArgumentException("fling: left, right, up or down, not " + direction);
			float dx = dir == 0 ? -400 : dir == 1 ? 400 : 0, dy = dir == 2 ? -400 : dir == 3 ? 400 : 0, y = 500;
			if (row >= 0)
			{
				if (v is RecyclerView rv)
				{
					Row(rv, row);
					if (rv.SwipeRow(row, new[] { ItemTouchHelper.Left, ItemTouchHelper.Right, ItemTouchHelper.Up, ItemTouchHelper.Down }[dir])) return;
					y = row * RecyclerView.RowHeight + RecyclerView.RowHeight / 2f;
				}
				else if (v is ViewGroup list) v = Row(list, row);
			}
			Touch(v, 540, y, dx, dy, 100);
		}

		// Down, four moves and up over ms; the events go to the view, or up to the first ancestor that takes the down, as on Android.
		static void Touch(View v, float x, float y, float dx, float dy, long ms)
		{
			long t = Java.Lang.JavaSystem.CurrentTimeMillis();
			while (v != null && !v.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, x, y, 0))) v = v.Parent as View;
			if (v == null) return;
			if (dx != 0 || dy != 0)
				for (int i = 1; i <= 4; i++) v.DispatchTouchEvent(MotionEvent.Obtain(t, t + ms * i / 5, MotionEventActions.Move, x + dx * i / 5, y + dy * i / 5, 0));
			v.DispatchTouchEvent(MotionEvent.Obtain(t, t + ms, MotionEventActions.Up, x + dx, y + dy, 0));
		}

		static void Type(View v, string text)
		{
			switch (v)
			{
				case Florent37.SingleDateAndTimePickerLib.SingleDateAndTimePicker p: p.Type(text); break;
				case Com.Github.Shchurov.HorizontalWheelView w: w.Type(text); break;
				case Android.Webkit.WebView wv when RichEditorLibrary.IsEditor(wv): RichEditorLibrary.Type(wv, text); break;
				case EditText e: e.RequestFocus(); e.Text = text; break;
				default: throw new ArgumentException("nothing can be typed into a " + v.GetType().Name);
			}
		}

		// An options-menu item of the top activity (by id name or title), else a drawer entry: a row of nav_list whose text
		// or FragmentEnumType member is the name; the drawer is opened first, as by a swipe from the edge.
		static void Menu(string name)
		{
			var top = Device.Top ?? throw new ArgumentException("no activity");
			int id = ResourceTable.IdOf("Id", name);
			var item = (id != 0 ? top.OptionsMenu?.FindItem(id) : null)
				?? (top.OptionsMenu as HostMenu)?.Items.FirstOrDefault(i => Same(i.Title, name));
			if (item != null && item.IsVisible && item.IsEnabled) { Device.SelectMenuItem(item.ItemId); return; }
			if (!(top.FindViewById(ResourceTable.IdOf("Id", "nav_list")) is AdapterView list)) throw new ArgumentException("no menu item " + name);
			int row = Enumerable.Range(0, list.ChildCount).FirstOrDefault(r => list.GetChildAt(r).Descendants().OfType<TextView>().Any(t => Same(t.Text, name)), -1);
			var entries = top.GetType().Assembly.GetTypes().FirstOrDefault(t => t.IsEnum && t.Name == "FragmentEnumType");
			if (row < 0 && entries != null && Enum.TryParse(entries, name, true, out var entry)) row = Convert.ToInt32(entry);
			if (row < 0 || row >= list.ChildCount) throw new ArgumentException("no menu item or drawer entry " + name);
			if (!list.IsShown)
				for (var p = list.Parent as View; p != null; p = p.Parent as View)
					if (p is DrawerLayout drawer) { drawer.OpenDrawer((int)GravityFlags.Start); break; }
			list.PerformItemClick(list.GetChildAt(row), row, list.GetItemIdAtPosition(row));
		}

		static bool Same(string text, string name) => text != null && string.Equals(text.Replace(" ", ""), name.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
	}
}
