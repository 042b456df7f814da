/*
 * Reports taps and long presses on RecyclerView rows to a caller-supplied listener. A
 * GestureDetector fed from OnInterceptTouchEvent decides when a tap is complete. Because
 * RecyclerViewGestureListener returns true from OnSingleTapUp, the detector reports the tap-up,
 * and the touched row's view and adapter position go to OnItemClick. Long presses are detected by
 * the same detector but reported from RecyclerViewGestureListener.OnLongPress.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;

using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace TheChronicle.Adapters.Swipe
{
    public class RecyclerItemClickListener : Java.Lang.Object, IOnItemTouchListener
    {
        private IOnItemClickListener mListener;
        private GestureDetector mGestureDetector;

        public RecyclerItemClickListener(Context context, RecyclerView recyclerView, IOnItemClickListener listener)
        {
            mListener = listener;
            mGestureDetector = new GestureDetector(context, new RecyclerViewGestureListener(recyclerView, listener));
        }

        public bool OnInterceptTouchEvent(RecyclerView recyclerView, MotionEvent @event)
        {
            View childView = recyclerView.FindChildViewUnder(@event.GetX(), @event.GetY());
            // The detector only returns true for the event it handles as complete, such as tap-up.
            // Only then is the click reported and the event consumed; other events pass through to
            // the RecyclerView.
            if (childView != null && mListener != null && mGestureDetector.OnTouchEvent(@event))
            {
                mListener.OnItemClick(childView, recyclerView.GetChildAdapterPosition(childView));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Left empty because clicks are handled entirely during interception.
        /// </summary>
        public void OnTouchEvent(RecyclerView recyclerView, MotionEvent @event)
        { 
        }

        public void OnRequestDisallowInterceptTouchEvent(bool disallow)
        {
            
        }

        public interface IOnItemClickListener
        {
            void OnItemClick(View view, int position);
            void OnLongItemClick(View view, int position);
        }
    }
    public class RecyclerViewGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private RecyclerItemClickListener.IOnItemClickListener _mListener;
        RecyclerView _recyclerView;

        public RecyclerViewGestureListener(RecyclerView recyclerView, RecyclerItemClickListener.IOnItemClickListener listener)
        {
            _recyclerView = recyclerView;
            _mListener = listener;
        }

        /// <summary>
        /// Returning true makes the detector's OnTouchEvent report the tap-up, which is what
        /// triggers OnItemClick in the intercept method.
        /// </summary>
        public override bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }

        public override void OnLongPress(MotionEvent e)
        {
            // Finds the row under the press itself, since the intercept method does not handle
            // long presses.
            View childView = _recyclerView.FindChildViewUnder(e.GetX(), e.GetY());
            if (childView != null && _mListener != null)
            {
                _mListener.OnLongItemClick(childView, _recyclerView.GetChildAdapterPosition(childView));
            }
        }
    }
}
