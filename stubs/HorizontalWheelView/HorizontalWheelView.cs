// Stands in for the HorizontalWheelView library: a wheel keeping its angle and telling its listener when it turns.
using System;
using System.Globalization;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Github.Shchurov
{
	public class HorizontalWheelView : View
	{
		public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

		public interface IListener
		{
			void OnRotationChanged(double radians);
			void OnScrollStateChanged(int state);
		}

		IListener listener;
		double angle;

		public HorizontalWheelView(Context context) : base(context) { }
		public HorizontalWheelView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public void SetListener(IListener listener) { this.listener = listener; }

		public double RadiansAngle
		{
			get => angle;
			set { angle = value % (2 * Math.PI); listener?.OnRotationChanged(angle); }
		}

		/// <summary>The device turns the wheel to the angle typed, in radians.</summary>
		public void Type(string text)
		{
			listener?.OnScrollStateChanged(ScrollStateDragging);
			RadiansAngle = double.Parse(text, CultureInfo.InvariantCulture);
			listener?.OnScrollStateChanged(ScrollStateIdle);
		}
	}
}
