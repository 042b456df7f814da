// Stands in for Mono.Android's Android.Views.View and ViewGroup: a view tree that keeps its state and raises its events (no measuring or drawing).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Top = 48, Bottom = 80, Center = 17, Fill = 119, Start = 8388611, End = 8388613 }

	[Flags]
	public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

	[Flags]
	public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, Immersive = 2048, ImmersiveSticky = 4096 }

	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException(string message) : base(message) { }
	}

	public interface IViewParent
	{
		void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
	}

	public class View : Java.Lang.Object
	{
		public interface IOnClickListener { void OnClick(View v); }
		public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}
		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		IOnClickListener onClick; EventHandler click;
		IOnTouchListener onTouch; EventHandler<TouchEventArgs> touch;
		EventHandler<LongClickEventArgs> longClick;
		internal ViewTreeObserver observer;
		internal ViewGroup parent;
		bool focused;

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context) { }

		public virtual Context Context { get; }
		public virtual Resources Resources => Context?.Resources;
		public virtual int Id { get; set; } = -1;
		public virtual Java.Lang.Object Tag { get; set; }
		public virtual ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual bool Clickable { get; set; }
		public virtual bool LongClickable { get; set; }
		public virtual float Alpha { get; set; } = 1;
		public float TranslationY { get; set; }
		public virtual Drawable Background { get; set; }
		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
		public virtual StatusBarVisibility SystemUiVisibility { get; set; }
		public virtual IViewParent Parent => parent;
		public virtual View RootView { get { View v = this; while (v.parent != null) v = v.parent; return v; } }
		/// <summary>
		/// Always null in this stub. Android gives an attached view its window's token.
		/// </summary>
		public virtual IBinder WindowToken => null;
		// No layout pass: a view is as high as its layout parameters say in pixels; match_parent (and a window's root)
		// as high as its parent, up to the screen; wrap_content 0.
		public virtual int Height
		{
			get
			{
				int h = LayoutParameters?.Height ?? ViewGroup.LayoutParams.MatchParent;
				if (h >= 0) return h;
				if (h != ViewGroup.LayoutParams.MatchParent && parent != null) return 0;
				return parent?.Height ?? Resources?.DisplayMetrics?.HeightPixels ?? 0;
			}
		}
		public virtual ViewTreeObserver ViewTreeObserver => observer ??= new ViewTreeObserver(this);
		public virtual bool HasFocus => focused;
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		// Shown on the screen: itself and every ancestor Visible.
		public bool IsShown { get { for (View v = this; v != null; v = v.parent) if (v.Visibility != ViewStates.Visible) return false; return true; } }

		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
		public View FindViewById(int id) => id == -1 ? null : Find(v => v.Id == id);
		public virtual View FindViewWithTag(Java.Lang.Object tag) => Find(v => v.Tag != null && v.Tag.Equals(tag));
		internal virtual View Find(Predicate<View> match) => match(this) ? this : null;

		// The view and, for groups, its descendants, depth first.
		public virtual IEnumerable<View> Descendants() { yield return this; }

		public event EventHandler Click { add { if (click == null) onClick = null; click += value; Clickable = true; } remove { click -= value; } }
		public event EventHandler<TouchEventArgs> Touch { add { if (touch == null) onTouch = null; touch += value; } remove { touch -= value; } }
		public event EventHandler<LongClickEventArgs> LongClick { add { longClick += value; LongClickable = true; } remove { longClick -= value; } }
		public virtual void SetOnClickListener(IOnClickListener l) { onClick = l; click = null; Clickable = true; }
		public virtual void SetOnTouchListener(IOnTouchListener l) { onTouch = l; touch = null; }
		public bool HasClickHandler => onClick != null || click != null;

		public virtual bool PerformClick()
		{
			if (onClick != null) { onClick.OnClick(this); return true; }
			if (click != null) { click(this, EventArgs.Empty); return true; }
			return false;
		}
		public virtual bool PerformLongClick()
		{
			if (longClick == null) return false;
			var e = new LongClickEventArgs(true);
			longClick(this, e);
			return e.Handled;
		}
		// The touch listener first, then the Touch handlers, then the view's own OnTouchEvent (an Up on a clickable view clicks it).
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (Enabled && onTouch != null && onTouch.OnTouch(this, e)) return true;
			if (Enabled && touch != null) { var a = new TouchEventArgs(true, e); touch(this, a); if (a.Handled) return true; }
			return OnTouchEvent(e);
		}
		// A press held 500 ms is a long click (a click if that is not handled); a disabled clickable view takes the touch and does nothing.
		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (!Clickable && !LongClickable && !HasClickHandler) return false;
			if (Enabled && e.Action == MotionEventActions.Up && !(e.EventTime - e.DownTime >= 500 && LongClickable && PerformLongClick())) PerformClick();
			return true;
		}

		/// <summary>
		/// Here any view takes focus and the call always returns true, unlike Android, which
		/// returns false for a view that is not focusable or not visible.
		/// </summary>
		public virtual bool RequestFocus() { if (RootView is View r) foreach (var v in r.Descendants()) v.focused = false; focused = true; return true; }
		public virtual void ClearFocus() { focused = false; }
		public virtual void BringToFront() { var p = parent; if (p != null) { p.RemoveView(this); p.AddView(this); } }
		/// <summary>
		/// Both do nothing here, where Android schedules a redraw or a layout pass.
		/// </summary>
		public virtual void Invalidate() { }
		public virtual void RequestLayout() { }
		public virtual void GetWindowVisibleDisplayFrame(Rect outRect)
		{
			// The screen, less the soft keyboard (two fifths of it) while that is shown.
			var m = Resources?.DisplayMetrics;
			bool keyboard = (Context?.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager)?.IsSoftInputShown == true;
			outRect.Left = 0; outRect.Top = 0; outRect.Right = m?.WidthPixels ?? 0; outRect.Bottom = (m?.HeightPixels ?? 0) * (keyboard ? 3 : 5) / 5;
		}
		public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
		public virtual void SetBackgroundResource(int resid) { Background = resid == 0 ? null : new ResourceDrawable(resid); }
		public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
		public virtual ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
		public virtual void StartAnimation(Animation animation) { animation?.Start(); }
	}

	/// <summary>
	/// A group here inherits View's DispatchTouchEvent, so touches reach only the group's own
	/// listener, handlers and OnTouchEvent and never its children. Android dispatches a touch to
	/// the child under it and lets the group intercept.
	/// </summary>
	public abstract class ViewGroup : View, IViewParent
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}
		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
			public virtual void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}

		readonly List<View> children = new List<View>();

		protected ViewGroup(Context context) : base(context) { }
		protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual int ChildCount => children.Count;
		public virtual View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
		public virtual int IndexOfChild(View child) => children.IndexOf(child);
		public virtual void AddView(View child) => AddView(child, -1);
		public virtual void AddView(View child, int index)
		{
			if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
			if (child.parent != null) throw new Java.Lang.RuntimeException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters ??= GenerateDefaultLayoutParams();
			// An index past the end appends here. Android throws IndexOutOfBoundsException for an
			// index greater than the child count.
			children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
			child.parent = this;
		}
		public virtual void AddView(View child, LayoutParams @params) { if (child != null) child.LayoutParameters = @params; AddView(child, -1); }
		public virtual void RemoveView(View view) { if (view != null && children.Remove(view)) view.parent = null; }
		public virtual void RemoveAllViews() { foreach (var c in children) c.parent = null; children.Clear(); }
		/// <summary>
		/// The default here is MarginLayoutParams, so margins can be set on any child. Android's
		/// ViewGroup gives plain LayoutParams of wrap_content.
		/// </summary>
		protected virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		// The parent's own kind of layout parameters, of the given size (for the inflater).
		internal LayoutParams NewLayoutParams(int width, int height) { var p = GenerateDefaultLayoutParams(); p.Width = width; p.Height = height; return p; }
		/// <summary>
		/// This only passes the request up and keeps no flag. Android also records it for the
		/// group's own interception.
		/// </summary>
		public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { parent?.RequestDisallowInterceptTouchEvent(disallowIntercept); }

		internal override View Find(Predicate<View> match)
		{
			if (match(this)) return this;
			foreach (var c in children.ToArray()) { var f = c.Find(match); if (f != null) return f; }
			return null;
		}
		public override IEnumerable<View> Descendants()
		{
			yield return this;
			foreach (var c in children.ToArray()) foreach (var d in c.Descendants()) yield return d;
		}
	}

	public sealed class ViewTreeObserver : Java.Lang.Object
	{
		public interface IOnPreDrawListener { bool OnPreDraw(); }
		public interface IOnGlobalLayoutListener { void OnGlobalLayout(); }

		readonly View owner;
		readonly List<IOnPreDrawListener> preDraw = new List<IOnPreDrawListener>();
		readonly List<IOnGlobalLayoutListener> globalLayout = new List<IOnGlobalLayoutListener>();
		internal ViewTreeObserver(View owner) { this.owner = owner; }

		public void AddOnPreDrawListener(IOnPreDrawListener listener) { preDraw.Add(listener); }
		public void RemoveOnPreDrawListener(IOnPreDrawListener victim) { preDraw.Remove(victim); }
		public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { globalLayout.Add(listener); }
		public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) { globalLayout.Remove(victim); }
		public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener victim) { globalLayout.Remove(victim); }

		// A window's draw / layout pass: the listeners of every observer in the owner's tree (listeners added
		// to views before they joined the window included, as Android merges them on attach).
		public bool DispatchOnPreDraw()
		{
			bool cancel = false;
			foreach (var v in owner.Descendants())
				if (v.observer != null) foreach (var l in v.observer.preDraw.ToArray()) cancel |= !l.OnPreDraw();
			return cancel;
		}
		public void DispatchOnGlobalLayout()
		{
			foreach (var v in owner.Descendants())
				if (v.observer != null) foreach (var l in v.observer.globalLayout.ToArray()) l.OnGlobalLayout();
		}
	}

	// No animation runs: Start applies the end values at once.
	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		float alphaBy, translationYBy;
		internal ViewPropertyAnimator(View view) { this.view = view; }
		public ViewPropertyAnimator AlphaBy(float value) { alphaBy += value; return this; }
		public ViewPropertyAnimator TranslationYBy(float value) { translationYBy += value; return this; }
		public ViewPropertyAnimator SetDuration(long duration) => this;
		/// <summary>
		/// Nothing changes until Start is called. On Android the queued changes begin on the next
		/// frame even without start().
		/// </summary>
		public void Start()
		{
			view.Alpha = Math.Clamp(view.Alpha + alphaBy, 0, 1);
			view.TranslationY += translationYBy;
			alphaBy = translationYBy = 0;
		}
	}
}
