// Stands in for AndroidX.DrawerLayout: the first child is the content, the others are drawers, invisible while closed;
// opening and closing happen at once and are reported to the drawer listeners.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
	public class DrawerLayout : ViewGroup
	{
		public const int StateIdle = 0, StateDragging = 1, StateSettling = 2;

		public interface IDrawerListener
		{
			void OnDrawerClosed(View drawerView);
			void OnDrawerOpened(View drawerView);
			void OnDrawerSlide(View drawerView, float slideOffset);
			void OnDrawerStateChanged(int newState);
		}

		readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
		readonly HashSet<View> open = new HashSet<View>();

		public DrawerLayout(Context context) : base(context) { }
		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public override void AddView(View child, int index)
		{
			base.AddView(child, index);
			if (IndexOfChild(child) > 0) child.Visibility = ViewStates.Invisible;
		}

		public virtual void AddDrawerListener(IDrawerListener listener) { listeners.Add(listener); }

		// A start (left) gravity names the first drawer, an end (right) one the last.
		View Drawer(int gravity)
		{
			if (ChildCount < 2) return null;
			var g = (GravityFlags)gravity;
			return g == GravityFlags.End || g == GravityFlags.Right ? GetChildAt(ChildCount - 1) : GetChildAt(1);
		}

		public virtual void OpenDrawer(int gravity) => Move(Drawer(gravity), true);
		public virtual void CloseDrawer(int gravity) => Move(Drawer(gravity), false);

		void Move(View drawer, bool opening)
		{
			if (drawer == null || open.Contains(drawer) == opening) return;
			if (opening) { open.Add(drawer); drawer.Visibility = ViewStates.Visible; } else open.Remove(drawer);
			foreach (var l in listeners.ToArray())
			{
				l.OnDrawerStateChanged(StateSettling);
				l.OnDrawerSlide(drawer, opening ? 1f : 0f);
			}
			if (!opening) drawer.Visibility = ViewStates.Invisible;
			foreach (var l in listeners.ToArray())
			{
				if (opening) l.OnDrawerOpened(drawer); else l.OnDrawerClosed(drawer);
				l.OnDrawerStateChanged(StateIdle);
			}
		}
	}
}
