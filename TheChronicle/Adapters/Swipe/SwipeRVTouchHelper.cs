/*
 * Drives the swipe gestures of the person list. It reports each finished swipe's direction and
 * adapter position to a listener. While a row is being swiped, it colours the background layout
 * and shows the delete or edit icon for that direction. Only the row's foreground container is
 * moved, selected and reset through DefaultUIUtil, so the background beneath it is revealed as the
 * finger moves. Every cast assumes the holders come from SwipeRVAdapter, and dragging is turned
 * off.
 */
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace TheChronicle.Adapters.Swipe
{
    public class SwipeRVTouchHelper : ItemTouchHelper.SimpleCallback
    {
        public interface SwipeRVTouchHelperListener
        {
            void OnSwiped(int direction, int position);
        }

        private SwipeRVTouchHelper.SwipeRVTouchHelperListener listener;

        public SwipeRVTouchHelper(SwipeRVTouchHelper.SwipeRVTouchHelperListener listener, int dragDirs, int swipeDirs) : base(dragDirs, swipeDirs)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Returning false rejects any move, matching the disabled long-press drag below.
        /// </summary>
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder viewHolder1)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int i)
        {
            // BindingAdapterPosition can be NO_POSITION (-1) when the item is already unbound; the
            // listener then ignores the swipe.
            listener.OnSwiped(i, viewHolder.BindingAdapterPosition);
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            if (viewHolder != null)
            {
                // viewHolder is null when the selection ends, so the check skips the selection
                // call then.
                View foregroundView = ((SwipeRVViewHolder)viewHolder).ForegroundContainer;

                ItemTouchHelper.Callback.DefaultUIUtil.OnSelected(foregroundView);
            }
        }


        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // Other action states draw nothing here; negative dX is a left swipe, which
            // SwipeFragment treats as delete, and positive dX a right swipe, treated as edit.
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                RelativeLayout backgroundLayout = (viewHolder.ItemView).FindViewById<RelativeLayout>(Resource.Id.swipe_layout);

                ImageView imageViewDeleteIcon = backgroundLayout.FindViewById<ImageView>(Resource.Id.swipe_delete_icon);
                ImageView imageViewEditIcon = backgroundLayout.FindViewById<ImageView>(Resource.Id.swipe_edit_icon);

                if (dX < 0)
                {
                    // Each branch blanks the other direction's icon, since a row can be swiped one
                    // way and then back the other.
                    imageViewEditIcon.SetImageResource(Android.Resource.Color.Transparent);
                    imageViewDeleteIcon.SetImageResource(Resource.Drawable.ic_delete);
                    backgroundLayout.SetBackgroundResource(Resource.Color.swipe_delete_color_on);
                }
                else
                if (dX > 0)
                {
                    imageViewDeleteIcon.SetImageResource(Android.Resource.Color.Transparent);
                    imageViewEditIcon.SetImageResource(Resource.Drawable.ic_pen_icon);
                    imageViewEditIcon.SetColorFilter(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.material_white_500)), PorterDuff.Mode.SrcIn);
                    // 24 dip is converted to pixels for the screen density, for example 48 pixels
                    // at density 2.0, and RequestLayout applies the new size.
                    imageViewEditIcon.LayoutParameters.Height = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 24, Android.App.Application.Context.Resources.DisplayMetrics);
                    imageViewEditIcon.LayoutParameters.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 24, Android.App.Application.Context.Resources.DisplayMetrics);
                    imageViewEditIcon.RequestLayout();
                    backgroundLayout.SetBackgroundResource(Resource.Color.swipe_edit_color_on);
                }

                View foregroundView = ((SwipeRVViewHolder)viewHolder).ForegroundContainer;

                // dX and dY move only the foreground view, uncovering the coloured background.
                ItemTouchHelper.Callback.DefaultUIUtil.OnDraw(c, recyclerView, foregroundView, dX, dY, actionState, isCurrentlyActive);
            }
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            View foregroundView = ((SwipeRVViewHolder)viewHolder).ForegroundContainer;

            // Resets the foreground's translation after a swipe is completed or cancelled, so a
            // reused holder starts in place.
            ItemTouchHelper.Callback.DefaultUIUtil.ClearView(foregroundView);
        }

        public override bool IsItemViewSwipeEnabled => true;
        public override bool IsLongPressDragEnabled => false;
    }
}
