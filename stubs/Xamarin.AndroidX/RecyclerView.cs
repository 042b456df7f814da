// Stands in for AndroidX.RecyclerView: the adapter's rows are created and bound at once (no measuring or scrolling) and
// held as the view's children, row i lying at y in [i*RowHeight, (i+1)*RowHeight); ItemTouchHelper swipes by the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
	public class RecyclerView : ViewGroup
	{
		public const int NoPosition = -1;
		public const int RowHeight = 100;

		public interface IOnItemTouchListener
		{
			bool OnInterceptTouchEvent(RecyclerView recyclerView, MotionEvent @event);
			void OnTouchEvent(RecyclerView recyclerView, MotionEvent @event);
			void OnRequestDisallowInterceptTouchEvent(bool disallow);
		}

		public abstract class ItemDecoration : Java.Lang.Object { }

		public abstract class LayoutManager : Java.Lang.Object { }

		public abstract class ViewHolder : Java.Lang.Object
		{
			internal RecyclerView owner;
			internal int position = NoPosition;
			protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public View ItemView { get; set; }
			public int BindingAdapterPosition => owner == null ? NoPosition : position;
		}

		public abstract class Adapter : Java.Lang.Object
		{
			internal readonly List<RecyclerView> views = new List<RecyclerView>();
			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public void NotifyItemChanged(int position) { foreach (var v in views.ToArray()) v.Changed(position); }
			public void NotifyItemInserted(int position) { foreach (var v in views.ToArray()) v.Inserted(position); }
			public void NotifyItemRemoved(int position) { foreach (var v in views.ToArray()) v.Removed(position); }
		}

		Adapter adapter;
		readonly List<ViewHolder> holders = new List<ViewHolder>();
		readonly List<IOnItemTouchListener> touchListeners = new List<IOnItemTouchListener>();
		IOnItemTouchListener intercepting;
		internal ItemTouchHelper touchHelper;

		public RecyclerView(Context context) : base(context) { }
		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual bool NestedScrollingEnabled { get; set; } = true;
		/// <summary>
		/// The layout manager is ignored, and rows are always laid out as a vertical list, unlike
		/// AndroidX, which lays out no rows while none is set.
		/// </summary>
		public virtual void SetLayoutManager(LayoutManager layout) { }
		public virtual void AddItemDecoration(ItemDecoration decor) { }
		public virtual void AddOnItemTouchListener(IOnItemTouchListener listener) { touchListeners.Add(listener); }
		public virtual void ScrollToPosition(int position) { }

		public virtual void SetAdapter(Adapter adapter)
		{
			this.adapter?.views.Remove(this);
			this.adapter = adapter;
			adapter?.views.Add(this);
			BindAll();
		}

		public virtual View FindChildViewUnder(float x, float y) => y < 0 ? null : GetChildAt((int)(y / RowHeight));

		public virtual int GetChildAdapterPosition(View child) => holders.FirstOrDefault(h => h.ItemView == child)?.position ?? NoPosition;

		internal ViewHolder HolderAt(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

		ViewHolder Make(int position)
		{
			// The view type is always 0 here, unlike AndroidX, which asks the adapter's
			// GetItemViewType for each position.
			var h = adapter.OnCreateViewHolder(this, 0);
			h.owner = this;
			h.position = position;
			adapter.OnBindViewHolder(h, position);
			return h;
		}

		/// <summary>
		/// Every row gets a new holder each time, with no recycling, unlike AndroidX, which reuses
		/// holders and creates views only for the rows on screen.
		/// </summary>
		internal void BindAll()
		{
			foreach (var h in holders) h.owner = null;
			holders.Clear();
			RemoveAllViews();
			for (int i = 0, n = adapter?.ItemCount ?? 0; i < n; i++) { var h = Make(i); holders.Add(h); AddView(h.ItemView); }
		}

		void Renumber() { for (int i = 0; i < holders.Count; i++) holders[i].position = i; }

		internal void Inserted(int position)
		{
			var h = Make(position);
			holders.Insert(position, h);
			Renumber();
			AddView(h.ItemView, position);
		}

		internal void Removed(int position)
		{
			var h = HolderAt(position);
			if (h == null) return;
			holders.RemoveAt(position);
			h.owner = null;
			RemoveView(h.ItemView);
			Renumber();
		}

		internal void Changed(int position) { if (HolderAt(position) is ViewHolder h) adapter.OnBindViewHolder(h, position); }

		// Item touch listeners see the events first; one that intercepts gets the rest of the gesture, else the row under it does.
		public override bool DispatchTouchEvent(MotionEvent e)
		{
			bool handled;
			if (intercepting != null) { intercepting.OnTouchEvent(this, e); handled = true; }
			else
			{
				intercepting = touchListeners.FirstOrDefault(l => l.OnInterceptTouchEvent(this, e));
				handled = intercepting != null || (FindChildViewUnder(e.GetX(), e.GetY())?.DispatchTouchEvent(e) ?? false) || base.DispatchTouchEvent(e);
			}
			if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) intercepting = null;
			return handled;
		}

		/// <summary>The device taps row <paramref name="position"/> (a press held for <paramref name="holdMillis"/>).</summary>
		public bool TapRow(int position, long holdMillis = 50)
		{
			if (HolderAt(position) == null) return false;
			float y = position * RowHeight + RowHeight / 2f;
			long t = Java.Lang.JavaSystem.CurrentTimeMillis();
			var down = DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, 10, y, 0));
			return DispatchTouchEvent(MotionEvent.Obtain(t, t + holdMillis, MotionEventActions.Up, 10, y, 0)) || down;
		}

		/// <summary>The device long-presses row <paramref name="position"/>.</summary>
		public bool LongTapRow(int position) => touchListeners.Count > 0 ? TapRow(position, 1000) : HolderAt(position)?.ItemView.PerformLongClick() ?? false;

		/// <summary>The device swipes row <paramref name="position"/> to <paramref name="direction"/> (ItemTouchHelper.Left, Right, Up, Down).</summary>
		public bool SwipeRow(int position, int direction) => HolderAt(position) is ViewHolder h && touchHelper != null && touchHelper.Swipe(h, direction);
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public LinearLayoutManager(Context context) { }
	}

	public class DividerItemDecoration : RecyclerView.ItemDecoration
	{
		public const int Vertical = 1;
		/// <summary>
		/// The orientation is ignored and no divider is drawn, unlike AndroidX, which draws one
		/// between rows.
		/// </summary>
		public DividerItemDecoration(Context context, int orientation) { }
	}

	public interface IItemTouchUIUtil
	{
		void ClearView(View view);
		void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
		void OnSelected(View view);
	}

	public class ItemTouchHelper : RecyclerView.ItemDecoration
	{
		public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
		public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;

		// Nothing is drawn here, so moving a row's view is nothing to do.
		sealed class UIUtil : IItemTouchUIUtil
		{
			public void ClearView(View view) { }
			public void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
			public void OnSelected(View view) { }
		}

		public abstract class Callback : Java.Lang.Object
		{
			public static IItemTouchUIUtil DefaultUIUtil { get; } = new UIUtil();
			internal abstract int SwipeDirs { get; }
			public virtual bool IsItemViewSwipeEnabled => true;
			public virtual bool IsLongPressDragEnabled => true;
			public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
			public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
			public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { if (viewHolder != null) DefaultUIUtil.OnSelected(viewHolder.ItemView); }
			public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
				=> DefaultUIUtil.OnDraw(c, recyclerView, viewHolder.ItemView, dX, dY, actionState, isCurrentlyActive);
			public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => DefaultUIUtil.ClearView(viewHolder.ItemView);
		}

		public abstract class SimpleCallback : Callback
		{
			readonly int swipeDirs;
			/// <summary>
			/// dragDirs is dropped, so rows are never dragged and OnMove is never called here,
			/// unlike AndroidX, where a long press can start a drag in those directions.
			/// </summary>
			protected SimpleCallback(int dragDirs, int swipeDirs) { this.swipeDirs = swipeDirs; }
			internal override int SwipeDirs => swipeDirs;
		}

		readonly Callback callback;
		RecyclerView recyclerView;

		public ItemTouchHelper(Callback callback) { this.callback = callback; }

		public virtual void AttachToRecyclerView(RecyclerView recyclerView)
		{
			if (this.recyclerView != null) this.recyclerView.touchHelper = null;
			this.recyclerView = recyclerView;
			if (recyclerView != null) recyclerView.touchHelper = this;
		}

		// A whole swipe: the row is picked up, drawn as it moves out by its width, let go, reported swiped, and its view reset.
		internal bool Swipe(RecyclerView.ViewHolder holder, int direction)
		{
			if (!callback.IsItemViewSwipeEnabled || (callback.SwipeDirs & direction) == 0) return false;
			float width = holder.ItemView.LayoutParameters?.Width > 0 ? holder.ItemView.LayoutParameters.Width : 1080;
			float dX = direction == Left || direction == Start ? -width : direction == Right || direction == End ? width : 0;
			float dY = direction == Up ? -RecyclerView.RowHeight : direction == Down ? RecyclerView.RowHeight : 0;
			callback.OnSelectedChanged(holder, ActionStateSwipe);
			callback.OnChildDraw(null, recyclerView, holder, dX, dY, ActionStateSwipe, true);
			callback.OnSelectedChanged(null, ActionStateIdle);
			callback.OnSwiped(holder, direction);
			callback.ClearView(recyclerView, holder);
			return true;
		}
	}
}
