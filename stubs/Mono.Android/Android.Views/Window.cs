// Stands in for Mono.Android's Android.Views windows, menus and animations: Window, IWindowManager, Display, IMenu/IMenuItem, MenuInflater, Animation, InputMethodManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
	public enum WindowFeatures { NoTitle = 1 }

	[Flags]
	public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32 }

	public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
		public int WindowAnimations { get; set; }
		public GravityFlags Gravity { get; set; }
	}

	public abstract class Window : Java.Lang.Object
	{
		readonly HashSet<WindowFeatures> features = new HashSet<WindowFeatures>();
		public abstract View DecorView { get; }
		public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
		public SoftInput SoftInputMode { get; private set; }
		public virtual bool RequestFeature(WindowFeatures featureId) => features.Add(featureId) || true;
		public bool HasFeature(WindowFeatures feature) => features.Contains(feature);
		public virtual void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
	}

	public class Display : Java.Lang.Object
	{
		public SurfaceOrientation Rotation { get; set; }
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	public interface IMenuItem : Android.Runtime.IJavaObject
	{
		int ItemId { get; }
		int GroupId { get; }
		int Order { get; }
		Java.Lang.ICharSequence TitleFormatted { get; }
		IMenuItem SetTitle(string title);
		bool IsVisible { get; }
		IMenuItem SetVisible(bool visible);
		bool IsEnabled { get; }
		IMenuItem SetEnabled(bool enabled);
		bool IsChecked { get; }
		IMenuItem SetChecked(bool @checked);
		int IconResource { get; }
		IMenuItem SetIcon(int iconRes);
		bool HasSubMenu { get; }
		ISubMenu SubMenu { get; }
	}

	public interface IMenu : Android.Runtime.IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
		ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		void RemoveItem(int id);
		void Clear();
		bool HasVisibleItems { get; }
	}

	public interface ISubMenu : IMenu
	{
		IMenuItem Item { get; }
	}

	// Reads Resources/menu/<name>.xml: <item android:id android:title android:icon android:visible android:enabled
	// android:checked android:orderInCategory>, <group android:id> and nested <menu> submenus.
	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;
		public MenuInflater(Context context) { this.context = context; }

		public virtual void Inflate(int menuRes, IMenu menu)
		{
			string path = Path.Combine(AndroidHost.ResourceTable.ResDir, "menu", AndroidHost.ResourceTable.NameOf(menuRes) + ".xml");
			Fill(XDocument.Load(path).Root, menu, 0);
		}

		void Fill(XElement parent, IMenu menu, int groupId)
		{
			foreach (var e in parent.Elements())
			{
				if (e.Name.LocalName == "group") { Fill(e, menu, AndroidHost.Inflation.IdOf(e.Attribute(AndroidHost.Inflation.A + "id")?.Value)); continue; }
				if (e.Name.LocalName != "item") continue;
				string A(string n) => e.Attribute(AndroidHost.Inflation.A + n)?.Value;
				int id = AndroidHost.Inflation.IdOf(A("id")), order = int.TryParse(A("orderInCategory"), out int o) ? o : 0;
				string title = AndroidHost.Inflation.Text(context, A("title"));
				var sub = e.Element("menu");
				IMenuItem item = sub != null ? menu.AddSubMenu(groupId, id, order, title).Item : menu.Add(groupId, id, order, title);
				if (A("icon") != null) item.SetIcon(AndroidHost.Inflation.ResourceId(A("icon")));
				if (A("visible") == "false") item.SetVisible(false);
				if (A("enabled") == "false") item.SetEnabled(false);
				if (A("checked") == "true") item.SetChecked(true);
				if (sub != null) Fill(sub, item.SubMenu, 0);
			}
		}
	}
}

namespace AndroidHost
{
	using Android.Views;

	// The menu the host builds for OnCreateOptionsMenu and PopupMenu: items in order, found by id (submenus too).
	public class HostMenu : Java.Lang.Object, IMenu
	{
		readonly List<HostMenuItem> items = new List<HostMenuItem>();
		public IReadOnlyList<HostMenuItem> Items => items;
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new HostMenuItem(groupId, itemId, order, title);
			int i = items.FindLastIndex(x => x.Order <= order);
			items.Insert(i + 1, item);
			return item;
		}
		public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
		{
			var item = (HostMenuItem)Add(groupId, itemId, order, title);
			item.Sub = new HostSubMenu(item);
			return item.Sub;
		}
		public IMenuItem FindItem(int id)
		{
			foreach (var x in items)
			{
				if (x.ItemId == id) return x;
				var f = x.Sub?.FindItem(id);
				if (f != null) return f;
			}
			return null;
		}
		public IMenuItem GetItem(int index) => items[index];
		public int Size() => items.Count;
		public void RemoveItem(int id) { items.RemoveAll(x => x.ItemId == id); }
		public void Clear() { items.Clear(); }
		public bool HasVisibleItems => items.Any(x => x.IsVisible);
	}

	public class HostSubMenu : HostMenu, ISubMenu
	{
		public HostSubMenu(IMenuItem item) { Item = item; }
		public IMenuItem Item { get; }
	}

	public class HostMenuItem : Java.Lang.Object, IMenuItem
	{
		internal HostSubMenu Sub;
		string title;
		public HostMenuItem(int groupId, int itemId, int order, string title) { GroupId = groupId; ItemId = itemId; Order = order; this.title = title; }
		public int ItemId { get; }
		public int GroupId { get; }
		public int Order { get; }
		public string Title => title;
		public Java.Lang.ICharSequence TitleFormatted => title == null ? null : new Java.Lang.String(title);
		public IMenuItem SetTitle(string title) { this.title = title; return this; }
		public bool IsVisible { get; private set; } = true;
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
		public bool IsEnabled { get; private set; } = true;
		public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
		public bool IsChecked { get; private set; }
		public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
		public int IconResource { get; private set; }
		public IMenuItem SetIcon(int iconRes) { IconResource = iconRes; return this; }
		public bool HasSubMenu => Sub != null;
		public ISubMenu SubMenu => Sub;
		public override string ToString() => title;
	}

	// Context.WindowService: the stand-in device's screen, upright.
	public class HostWindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display();
	}

	// An activity's or dialog's window: a FrameLayout decor whose one child, id Android.Resource.Id.Content, takes the content view.
	public class HostWindow : Window
	{
		readonly Android.Widget.FrameLayout decor;
		public HostWindow(Android.Content.Context context)
		{
			decor = new Android.Widget.FrameLayout(context);
			ContentParent = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
			decor.AddView(ContentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}
		public override View DecorView => decor;
		public ViewGroup ContentParent { get; }
		public void SetContentView(View view) { ContentParent.RemoveAllViews(); if (view != null) ContentParent.AddView(view); }
		public void SetContentView(int layoutResId) { ContentParent.RemoveAllViews(); LayoutInflater.From(decor.Context).Inflate(layoutResId, ContentParent, true); }
	}
}

namespace Android.Views.Animations
{
	public class Transformation : Java.Lang.Object
	{
		public float Alpha { get; set; } = 1;
	}

	// Nothing is animated: as on Android the animation begins with the next frame, so Start posts AnimationStart,
	// and that posts the final frame (ApplyTransformation(1)) and AnimationEnd.
	public abstract class Animation : Java.Lang.Object
	{
		public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation animation) { Animation = animation; } public Animation Animation { get; } }
		public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation animation) { Animation = animation; } public Animation Animation { get; } }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public virtual long Duration { get; set; }
		public bool HasStarted { get; private set; }
		public bool HasEnded { get; private set; }

		public virtual bool WillChangeBounds() => true;
		protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
		public virtual void Start()
		{
			HasEnded = false;
			AndroidHost.MainThread.Post(() =>
			{
				HasStarted = true;
				AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
				AndroidHost.MainThread.Post(() =>
				{
					ApplyTransformation(1, new Transformation());
					HasEnded = true;
					AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
				});
			});
		}
		public virtual void Cancel() { HasEnded = true; }
	}
}

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
	[Flags]
	public enum ShowFlags { Implicit = 1, Forced = 2 }

	// The soft keyboard: only whether it is shown.
	public sealed class InputMethodManager : Java.Lang.Object
	{
		public bool IsSoftInputShown { get; private set; }
		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { bool was = IsSoftInputShown; IsSoftInputShown = false; return was; }
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { IsSoftInputShown = !IsSoftInputShown; }
	}
}

namespace Android.InputMethodServices
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}
