// Stands in for Mono.Android's Android.Views windows, menus and animations: Window, IWindowManager, Display, IMenu/IMenuItem, MenuInflater, Animation, InputMethodManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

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
	}

	public abstract class Window : Java.Lang.Object
	{
		public abstract View DecorView { get; }
		public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
		/// <summary>
		/// Any feature is accepted at any time and nothing is recorded. Android throws once content
		/// has been added to the window.
		/// </summary>
		public virtual bool RequestFeature(WindowFeatures featureId) => true;
	}

	public class Display : Java.Lang.Object
	{
		/// <summary>
		/// Always upright here. Android reports the display's current rotation.
		/// </summary>
		public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	public interface IMenuItem : Android.Runtime.IJavaObject
	{
		int ItemId { get; }
		bool IsVisible { get; }
		IMenuItem SetVisible(bool visible);
		bool IsEnabled { get; }
		IMenuItem SetEnabled(bool enabled);
	}

	public interface IMenu : Android.Runtime.IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem FindItem(int id);
	}

	// Reads Resources/menu/<name>.xml: <item android:id android:title android:visible android:enabled android:orderInCategory>, in <group>s too.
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
				string A(string n) => e.Attribute(AndroidHost.Inflation.A + n)?.Value;
				if (e.Name.LocalName == "group") Fill(e, menu, AndroidHost.Inflation.IdOf(A("id")));
				if (e.Name.LocalName != "item") continue;
				var item = menu.Add(groupId, AndroidHost.Inflation.IdOf(A("id")), int.TryParse(A("orderInCategory"), out int o) ? o : 0, AndroidHost.Inflation.Text(context, A("title")));
				if (A("visible") == "false") item.SetVisible(false);
				if (A("enabled") == "false") item.SetEnabled(false);
			}
		}
	}
}

namespace AndroidHost
{
	using Android.Views;

	// The menu the host builds for OnCreateOptionsMenu: items in order, found by id.
	public class HostMenu : Java.Lang.Object, IMenu
	{
		readonly List<HostMenuItem> items = new List<HostMenuItem>();
		public IReadOnlyList<HostMenuItem> Items => items;
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new HostMenuItem(groupId, itemId, order, title);
			items.Insert(items.FindLastIndex(x => x.Order <= order) + 1, item);
			return item;
		}
		public IMenuItem FindItem(int id) => items.FirstOrDefault(x => x.ItemId == id);
	}

	public class HostMenuItem : Java.Lang.Object, IMenuItem
	{
		public HostMenuItem(int groupId, int itemId, int order, string title) { ItemId = itemId; Order = order; Title = title; }
		public int ItemId { get; }
		public int Order { get; }
		public string Title { get; }
		public bool IsVisible { get; private set; } = true;
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
		public bool IsEnabled { get; private set; } = true;
		public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
		public override string ToString() => Title;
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
	public class Transformation : Java.Lang.Object { }

	// Nothing is animated: as on Android the animation begins with the next frame, so Start posts AnimationStart,
	// and that posts the final frame (ApplyTransformation(1)) and AnimationEnd.
	public abstract class Animation : Java.Lang.Object
	{
		public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation animation) { Animation = animation; } public Animation Animation { get; } }
		public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation animation) { Animation = animation; } public Animation Animation { get; } }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public virtual long Duration { get; set; }

		public virtual bool WillChangeBounds() => true;
		protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
		public virtual void Start()
		{
			AndroidHost.MainThread.Post(() =>
			{
				AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
				AndroidHost.MainThread.Post(() =>
				{
					ApplyTransformation(1, new Transformation());
					AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
				});
			});
		}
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
		/// <summary>
		/// The window token and flags are ignored here, so any token hides the keyboard. Android
		/// acts only for the window that is taking input.
		/// </summary>
		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { bool was = IsSoftInputShown; IsSoftInputShown = false; return was; }
		/// <summary>
		/// The flags are ignored, and each call only flips the shown state.
		/// </summary>
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { IsSoftInputShown = !IsSoftInputShown; }
	}
}

namespace Android.InputMethodServices
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}
