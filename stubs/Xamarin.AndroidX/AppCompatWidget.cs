// Stands in for AndroidX.AppCompat.Widget.Toolbar: it keeps its title; its navigation button is a child view (as on Android),
// which the device taps by the id android.R.id.home.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
	public class Toolbar : ViewGroup
	{
		ImageButton navigation;
		View.IOnClickListener navigationListener;
		// Set by the support action bar: a navigation tap with no listener of its own selects the Home item.
		internal System.Action HomeSelected;

		public Toolbar(Context context) : base(context) { }
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual string Title { get; set; }

		internal ImageButton NavigationButton
		{
			get
			{
				if (navigation == null)
				{
					navigation = new ImageButton(Context) { Id = Android.Resource.Id.Home, Visibility = ViewStates.Gone };
					navigation.Click += (s, e) => { if (navigationListener != null) navigationListener.OnClick(navigation); else HomeSelected?.Invoke(); };
					AddView(navigation, 0);
				}
				return navigation;
			}
		}

		public virtual void SetNavigationIcon(int resId)
		{
			NavigationButton.SetImageResource(resId);
			NavigationButton.Visibility = resId == 0 ? ViewStates.Gone : ViewStates.Visible;
		}

		// The button shows only with an icon (as on Android).
		public virtual void SetNavigationOnClickListener(View.IOnClickListener listener) { navigationListener = listener; }
	}
}
