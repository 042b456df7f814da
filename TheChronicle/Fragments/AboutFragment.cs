/*
 * Builds the about screen and wires its buttons. It inflates the layout and fills in the app name,
 * the version name and code from the package manager, and a year range. Taps open the store
 * listing, a social profile (through its app, with a web fallback) or an email composer. The host
 * activity's toolbar is turned transparent. The lifecycle overrides only call the base class.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content.PM;
using AndroidX.Fragment.App;
using Java.Util;

namespace TheChronicle.Fragments
{
    public class AboutFragment : Fragment
    {
        /// <summary>
        /// Set from the host activity in OnCreateView. The feedback click handler reads it later,
        /// so it must be assigned before any tap can happen.
        /// </summary>
        AppCompatActivity mActivity;
        AndroidX.AppCompat.Widget.Toolbar mToolbar;

        LinearLayout btnRate;
        TextView txtVersion, txtVersionCode, txtAppName, txtYear;
        Button btnSendEmail;

        public AboutFragment()
        {
            // Retain this fragment across configuration changes.
            this.RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With a null parent, layout params on the XML root are ignored. The fragment manager
            // attaches the returned view itself.
            View view = inflater.Inflate(Resource.Layout.activity_about, null);

            mActivity = (AppCompatActivity)this.Activity;
            // The toolbar belongs to the host activity's layout, not to this fragment's view, so
            // it is looked up on the activity.
            mToolbar = this.Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            txtAppName = view.FindViewById<TextView>(Resource.Id.txtAppName);
            txtYear = view.FindViewById<TextView>(Resource.Id.txtYear);
            txtVersion = view.FindViewById<TextView>(Resource.Id.txtVersion);
            txtVersionCode = view.FindViewById<TextView>(Resource.Id.txtVersionCode);

            view.FindViewById(Resource.Id.imgInstagram).Click += OnInstagramClick;

            btnRate = view.FindViewById<LinearLayout>(Resource.Id.imgGooglePlay);
            btnSendEmail = view.FindViewById<Button>(Resource.Id.button_feedback);

            mToolbar.SetBackgroundColor(Color.Transparent);


            txtAppName.Text = mActivity.GetString(Resource.String.app_name);
            // Flags 0 asks only for basic package info. The feedback click handler also captures
            // pInfo to build the email subject.
            var pInfo = Activity.PackageManager.GetPackageInfo(Activity.ApplicationContext.PackageName, 0);

            txtVersion.Text = pInfo.VersionName + ",";
            // PackageInfoCompat gives the long version code on newer platforms and the plain one
            // on older ones, so a build with code 42 shows "vc:42".
            txtVersionCode.Text = string.Format("vc:{0}", PackageInfoCompat.GetLongVersionCode(pInfo));

            int currentYear = Calendar.Instance.Get(CalendarField.Year);
            // A device clock at or before the start year shows that year alone instead of a range
            // that runs backwards.
            if (currentYear > 2016)
            {
                txtYear.Text = "2016 - " + currentYear.ToString();
            }
            else
            {
                txtYear.Text = "2016";
            }

            btnRate.Click += (s, args) =>
            {
                // The market scheme is handled by an installed store app. With no handler,
                // StartActivity throws and the empty catch turns the tap into a no-op.
                string uri = "market://details?id=" + Activity.ApplicationContext.PackageName;
                try
                {
                    Intent it = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
                    StartActivity(it);
                }
                catch (Exception) { }
            };

            btnSendEmail.Click += (s, args) =>
            {
                string[] TO = { "feedback@mail.example" };
                // The subject carries the numeric version code rather than the version name, for
                // example "<app name> feedback v.42".
                string SUBJ = string.Format("{0} feedback v.{1}", mActivity.GetString(Resource.String.app_name), PackageInfoCompat.GetLongVersionCode(pInfo));

                ComposeEmail(TO, SUBJ);
            };

            return view;

        }
        // End of OnCreateView
        private void OnInstagramClick(object sender, EventArgs e)
        {
            // The first intent is pinned to the profile's own app package. If that app is missing,
            // ActivityNotFoundException sends control to the plain web URL below.
            var uri = Android.Net.Uri.Parse("https://www.instagram.com/_u/sample_app_profile");
            var myIntent = new Intent(Intent.ActionView, uri);
            myIntent.SetPackage("com.instagram.android");
            try { StartActivity(myIntent); }
            catch (ActivityNotFoundException)
            {
                // Without a browser either, the tap does nothing, as Rate does.
                try
                {
                    StartActivity(new Intent(Intent.ActionView,
                        Android.Net.Uri.Parse("http://instagram.com/sample_app_profile")));
                }
                catch (ActivityNotFoundException) { }
            }
        }
        public void ComposeEmail(string[] addresses, string subject)
        {
            // SENDTO with a bare mailto: URI lets only email clients resolve the intent. The
            // recipients and the subject travel as extras.
            Intent intent = new Intent(Intent.ActionSendto);
            intent.SetData(Android.Net.Uri.Parse("mailto:"));

            intent.PutExtra(Intent.ExtraEmail, addresses);
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.AddFlags(ActivityFlags.NewTask);

            // A null result means nothing can handle the intent, and the method returns silently.
            // The catch covers a handler disappearing between this check and the launch.
            if (intent.ResolveActivity(Activity.PackageManager) != null)
            {
                try
                {
                    StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                {
                    Toast.MakeText(Activity, "There are no email clients installed.", ToastLength.Short).Show();
                }
            }


        }
        public override void OnPause()
        {
            base.OnPause();

        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

    }
}
