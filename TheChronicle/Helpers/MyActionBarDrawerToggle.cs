/*
 * Extends the drawer toggle so that it only reacts to drawer views whose Tag converts to 0. For
 * those, it switches the action bar title between the opened and closed string resources. Events
 * from other drawers skip the base handling too, so they neither move the toggle indicator nor
 * change the title.
 */
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;

namespace TheChronicle.Helpers
{
    public class MyActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public MyActionBarDrawerToggle(AppCompatActivity host, DrawerLayout drawerLayout, int openedResource, int closedResource) : base(host, drawerLayout, openedResource, closedResource)
        {
            mHostActivity = host;
            mOpenedResource = openedResource;
            mClosedResource = closedResource;
        }

        public override void OnDrawerOpened(Android.Views.View drawerView)
        {
            // Every drawer view passed in needs a Tag that converts to int, since the Tag is cast
            // for each event.
            if ((int)drawerView.Tag == 0)
            {
                base.OnDrawerOpened(drawerView);
                mHostActivity.SupportActionBar.SetTitle(mOpenedResource);
            }
        }

        public override void OnDrawerClosed(Android.Views.View drawerView)
        {
            if ((int)drawerView.Tag == 0)
            {
                base.OnDrawerClosed(drawerView);
                mHostActivity.SupportActionBar.SetTitle(mClosedResource);
            }
        }

        public override void OnDrawerSlide(Android.Views.View drawerView, float slideOffset)
        {
            if ((int)drawerView.Tag == 0)
            {
                base.OnDrawerSlide(drawerView, slideOffset);
            }
        }

        private AppCompatActivity mHostActivity;
        private int mOpenedResource;
        private int mClosedResource;
    }
}
