using Android.Views;
using System;
using TheChronicle.Fragments;

namespace TheChronicle.Helpers
{
    /// <summary>
    /// Turns touch gestures into calls on static MainFragment members. A single tap opens the lunar
    /// day info, and a horizontal fling moves the date back or forward one day. A downward fling
    /// resets to the current date. The fragment passed to the constructor is stored, but every call
    /// goes through the class rather than through it.
    /// </summary>
    public class MyGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private MainFragment mainFragment;
        private static int SWIPE_THRESHOLD = 100;
        private static int SWIPE_VELOCITY_THRESHOLD = 100;


        public MyGestureListener(MainFragment fragment)
        {
            mainFragment = fragment;
        }
        public override bool OnSingleTapUp(MotionEvent e)
        {
            // Returning true marks the tap as consumed.
            MainFragment.ShowDialogLunarDayInfo_OnClick();
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            return true;
        }
        public override void OnLongPress(MotionEvent e)
        {
        }
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            var result = false;
            try
            {
                var diffY = e2.GetY() - e1.GetY();
                var diffX = e2.GetX() - e1.GetX();
                // A fling counts as horizontal only when its X travel exceeds its Y travel.
                if (Math.Abs(diffX) > Math.Abs(diffY))
                {
                    // Both thresholds are 100, in pixels and in pixels per second. A 150 px move
                    // at 300 px/s triggers, while a 90 px move does not.
                    if (Math.Abs(diffX) > SWIPE_THRESHOLD && Math.Abs(velocityX) > SWIPE_VELOCITY_THRESHOLD)
                    {
                        // A positive diffX means the finger moved right, which steps back a day. A
                        // move of -150 px steps forward instead.
                        if (diffX > 0)
                        {
                            MainFragment.SubtractDay_OnSwipeLeft();
                        }
                        else
                        {
                            MainFragment.AddDay_OnSwipeRight();
                        }
                    }
                    // The horizontal branch reports the fling as handled even when it stays under
                    // the thresholds.
                    result = true;
                }
                else if (Math.Abs(diffY) > SWIPE_THRESHOLD && Math.Abs(velocityY) > SWIPE_VELOCITY_THRESHOLD)
                {
                    // Y grows downward, so only a downward fling resets the date. An upward one is
                    // ignored.
                    if (diffY > 0)
                    {
                        MainFragment.SetCurrentDate();
                    }
                }
                result = true;
            }
            catch (Exception exception)
            {
                // An exception is logged, and the method returns whatever result held before it
                // was thrown.
                Console.WriteLine(exception.StackTrace);
            }
            return result;
        }
        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return base.OnScroll(e1, e2, distanceX, distanceY);
        }

    }
}
