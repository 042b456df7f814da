// Stands in for the android-segmented library: a radio group drawn as segments.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Info.Hoang8f.Android.Segmented
{
	public class SegmentedGroup : RadioGroup
	{
		public SegmentedGroup(Context context) : base(context) { Orientation = global::Android.Widget.Orientation.Horizontal; }
		public SegmentedGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Horizontal; }
	}
}
