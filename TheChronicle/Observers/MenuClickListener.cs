/*
 * Click listener for the toolbar's menu button. Its constructor finds the DrawerLayout once and
 * sets the hamburger icon, so the activity's layout and support action bar must already exist.
 * Each click opens the drawer from the left edge.
 */
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using Java.Lang;

namespace TheChronicle.Observers
{
	public class MenuClickListener : Object, View.IOnClickListener
	{
		AppCompatActivity _activity;
		DrawerLayout drawerLayout;

		public MenuClickListener(AppCompatActivity activity)
		{
			_activity = activity;
			drawerLayout = activity.FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
			_activity.SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.hamburger_menu_icon);
		}

		public void OnClick(View v)
		{
            drawerLayout.OpenDrawer((int)GravityFlags.Left);
		}
	}
}
