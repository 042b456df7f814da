/*
 * Holds the views of one person row in a RecyclerView list: name, birth date, age, picture, zodiac
 * sign, and day, month and year stem and branch images. Every view is looked up once when the
 * holder is created. The internal fields can then be filled by code in the same assembly without
 * repeated FindViewById calls. The row's foreground container is exposed read-only through
 * ForegroundContainer.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using DE.Hdodenhof.CircleImageViewLib;

namespace TheChronicle.Adapters.Swipe
{
    public class SwipeRVViewHolder : RecyclerView.ViewHolder
    {
        private RelativeLayout foregroundContainer;
        private RelativeLayout backgroundContainer;

        internal TextView NameTextView;
        internal TextView BirthDateTextView;
        internal TextView AgeTextView;
        internal CircleImageView PictureCircleImageView;
        internal ImageView ZodiacSign;
        internal ImageView EarthlyBranchDay;
        internal ImageView EarthlyBranchMonth;
        internal ImageView EarthlyBranchYear;
        internal ImageView HeavenlyStemDay;
        internal ImageView HeavenlyStemMonth;
        internal ImageView HeavenlyStemYear;

        /// <summary>
        /// Each lookup uses the item view passed in, so the holder is tied to that one inflated
        /// layout for its whole life.
        /// </summary>
        public SwipeRVViewHolder(View itemView) : base(itemView)
        {
            foregroundContainer = itemView.FindViewById<RelativeLayout>(Resource.Id.foreground);
            backgroundContainer = itemView.FindViewById<RelativeLayout>(Resource.Id.background);
            PictureCircleImageView = itemView.FindViewById<CircleImageView>(Resource.Id.imageViewStudentPicture);
            NameTextView = itemView.FindViewById<TextView>(Resource.Id.textViewName);
            BirthDateTextView = itemView.FindViewById<TextView>(Resource.Id.textViewBithDate);
            AgeTextView = itemView.FindViewById<TextView>(Resource.Id.textViewAge);
            EarthlyBranchDay = itemView.FindViewById<ImageView>(Resource.Id.earthlyBranchDay);
            EarthlyBranchMonth = itemView.FindViewById<ImageView>(Resource.Id.earthlyBranchMonth);
            EarthlyBranchYear = itemView.FindViewById<ImageView>(Resource.Id.earthlyBranchYear);
            HeavenlyStemDay = itemView.FindViewById<ImageView>(Resource.Id.heavenlyStemDay);
            HeavenlyStemMonth = itemView.FindViewById<ImageView>(Resource.Id.heavenlyStemMonth);
            HeavenlyStemYear = itemView.FindViewById<ImageView>(Resource.Id.heavenlyStemYear);
            ZodiacSign = itemView.FindViewById<ImageView>(Resource.Id.imageViewZodiacSign);
        }

        /// <summary>
        /// Gives outside code the foreground layer of the row; it has no setter, so the reference
        /// stays the one found in the constructor.
        /// </summary>
        public RelativeLayout ForegroundContainer
        {
            get { return foregroundContainer; }
        }
    }
}
