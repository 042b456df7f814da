/*
 * Click listener that pops the top entry off the activity's fragment back stack and puts the
 * hamburger icon back as the toolbar's up indicator.
 */
using Android.Views;
using AndroidX.AppCompat.App;
using Java.Lang;

namespace TheChronicle.Observers
{
	public class MenuButtonClickListener : Object, View.IOnClickListener
	{
		private AppCompatActivity _activity;

		public MenuButtonClickListener(AppCompatActivity activity)
		{
			_activity = activity;
		}

		public void OnClick(View v)
		{
			_activity.SupportFragmentManager.PopBackStack();
            _activity.SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.hamburger_menu_icon);
		}
	}
}
