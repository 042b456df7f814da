// Stands in for Mono.Android's Android.Views touch input: MotionEvent and GestureDetector (recognises taps, long presses, scrolls and flings from event times and positions).
using System;
using Android.Content;

namespace Android.Views
{
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	public sealed class MotionEvent : Java.Lang.Object
	{
		float x, y;
		MotionEvent() { }
		/// <summary>
		/// metaState is ignored in this stub; Android's MotionEvent keeps it.
		/// </summary>
		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
			=> new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
		public MotionEventActions Action { get; private set; }
		public long DownTime { get; private set; }
		public long EventTime { get; private set; }
		public float GetX() => x;
		public float GetY() => y;
	}

	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			bool OnSingleTapUp(MotionEvent e);
		}
		public interface IOnDoubleTapListener
		{
			bool OnDoubleTap(MotionEvent e);
			bool OnDoubleTapEvent(MotionEvent e);
		}
		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
		{
			public virtual bool OnDown(MotionEvent e) => false;
			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
			public virtual void OnLongPress(MotionEvent e) { }
			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
			public virtual bool OnSingleTapUp(MotionEvent e) => false;
			public virtual bool OnDoubleTap(MotionEvent e) => false;
			public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
		}

		// Android's defaults (ViewConfiguration): touch slop, long-press and double-tap timeouts, minimum fling velocity.
		const float TouchSlop = 8, MinFlingVelocity = 50;
		const long LongPressTimeout = 500, DoubleTapTimeout = 300;

		readonly IOnGestureListener listener;
		MotionEvent down, lastTapDown, lastTapUp;
		float lastX, lastY;
		bool scrolling, longPressed, doubleTapping;

		public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

		public virtual bool OnTouchEvent(MotionEvent ev)
		{
			if (ev == null) return false;
			switch (ev.Action)
			{
				case MotionEventActions.Down:
					bool handled = false;
					// A double tap here depends only on time; Android also needs the second down
					// to land within the double-tap slop of the first tap.
					doubleTapping = listener is IOnDoubleTapListener && lastTapUp != null && ev.EventTime - lastTapUp.EventTime <= DoubleTapTimeout;
					if (doubleTapping) { handled = ((IOnDoubleTapListener)listener).OnDoubleTap(lastTapDown) | ((IOnDoubleTapListener)listener).OnDoubleTapEvent(ev); lastTapUp = null; }
					down = ev; lastX = ev.GetX(); lastY = ev.GetY(); scrolling = longPressed = false;
					// A press held still reports itself after the timeout, while the finger is down.
					AndroidHost.MainThread.PostDelayed(() => { if (down == ev && !scrolling) LongPress(ev); }, LongPressTimeout);
					return listener.OnDown(ev) | handled;
				case MotionEventActions.Move:
					if (down == null) return false;
					float dx = lastX - ev.GetX(), dy = lastY - ev.GetY();
					if (!scrolling && Math.Abs(ev.GetX() - down.GetX()) <= TouchSlop && Math.Abs(ev.GetY() - down.GetY()) <= TouchSlop) return false;
					scrolling = true; lastX = ev.GetX(); lastY = ev.GetY();
					return listener.OnScroll(down, ev, dx, dy);
				case MotionEventActions.Up:
					if (down == null) return false;
					var d = down; down = null;
					if (!scrolling && (Math.Abs(ev.GetX() - d.GetX()) > TouchSlop || Math.Abs(ev.GetY() - d.GetY()) > TouchSlop))
					{ scrolling = true; listener.OnScroll(d, ev, d.GetX() - ev.GetX(), d.GetY() - ev.GetY()); }
					if (scrolling)
					{
						// Velocity here is the average from down to up, in pixels per second,
						// checked against a minimum of 50 pixels. Android takes velocity from a
						// VelocityTracker over the recent moves and scales its slop and minimum
						// velocity by screen density.
						float t = Math.Max(1, ev.EventTime - d.EventTime) / 1000f;
						float vx = (ev.GetX() - d.GetX()) / t, vy = (ev.GetY() - d.GetY()) / t;
						return (Math.Abs(vx) > MinFlingVelocity || Math.Abs(vy) > MinFlingVelocity) && listener.OnFling(d, ev, vx, vy);
					}
					if (!longPressed && ev.EventTime - d.EventTime >= LongPressTimeout) LongPress(d);
					if (longPressed) return false;
					// The second tap of a double tap is not a single tap.
					if (doubleTapping) { doubleTapping = false; return ((IOnDoubleTapListener)listener).OnDoubleTapEvent(ev); }
					lastTapUp = ev; lastTapDown = d;
					return listener.OnSingleTapUp(ev);
				default:
					down = null;
					return false;
			}
		}

		void LongPress(MotionEvent e) { longPressed = true; listener.OnLongPress(e); }
	}
}
