// Stands in for AndroidX.GridLayout: a view group keeping its grid settings and its children's cell specs (no measuring).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.GridLayout.Widget
{
	public class GridLayout : ViewGroup
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;
		public const int Undefined = int.MinValue;

		public class Spec : Java.Lang.Object
		{
			internal Spec(int start, int size) { Start = start; Size = size; }
			internal int Start { get; }
			internal int Size { get; }
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams() : base(WrapContent, WrapContent) { }
			public Spec ColumnSpec { get; set; } = new Spec(Undefined, 1);
			public Spec RowSpec { get; set; } = new Spec(Undefined, 1);
			internal int Gravity { get; private set; }
			/// <summary>
			/// Only stored here; AndroidX's setGravity also sets the alignment of both specs.
			/// </summary>
			public virtual void SetGravity(GravityFlags gravity) { Gravity = (int)gravity; }
			public virtual void SetGravity(int gravity) { Gravity = gravity; }
		}

		public GridLayout(Context context) : base(context) { }
		public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual int ColumnCount { get; set; } = Undefined;
		public virtual int RowCount { get; set; } = Undefined;
		public virtual int Orientation { get; set; } = Horizontal;

		public static Spec InvokeSpec(int start) => new Spec(start, 1);
		public static Spec InvokeSpec(int start, int size) => new Spec(start, size);

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams();
	}
}
