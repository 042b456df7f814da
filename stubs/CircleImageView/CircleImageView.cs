// Stands in for the CircleImageView library: an image view (the circle is only drawing).
using Android.Content;
using Android.Util;
using Android.Widget;

namespace DE.Hdodenhof.CircleImageViewLib
{
	public class CircleImageView : ImageView
	{
		public CircleImageView(Context context) : base(context) { }
		public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}
