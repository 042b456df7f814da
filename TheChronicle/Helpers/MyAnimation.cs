using Android.Views;
using Android.Views.Animations;

namespace TheChronicle.Helpers
{
    /// <summary>
    /// Resizes a view's height from its current height to targetHeight over the animation's
    /// duration; the settings panels of the list screens slide open and shut with it.
    /// </summary>
    public class MyAnimation : Animation
    {
        private readonly View mView;
        private readonly int mStartHeight;
        private readonly int mTargetHeight;

        public MyAnimation(View view, int targetHeight)
        {
            mView = view;
            mStartHeight = view.Height;
            mTargetHeight = targetHeight;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            ViewGroup.LayoutParams layoutParams = mView.LayoutParameters;
            layoutParams.Height = (int)(mStartHeight + (mTargetHeight - mStartHeight) * interpolatedTime);
            mView.RequestLayout();
        }

        public override bool WillChangeBounds()
        {
            return true;
        }
    }
}
