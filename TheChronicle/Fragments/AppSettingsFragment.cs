/*
 * Shows the app's language choices as a radio group, checks the button whose Tag begins with the
 * saved language, and on a click that leaves another language checked stores the new locale
 * through LocaleManager. The data-access singletons are then disposed and the activity is
 * recreated so the new language takes effect; picking the language already saved only shows a
 * toast.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Android.App;
using TheChronicle.Helpers;
using Android.Graphics;
using AndroidX.AppCompat.App;
using TheChronicle.Models;
using AndroidX.AppCompat.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace TheChronicle.Fragments
{
    public class AppSettingsFragment : Fragment
    {
        AppCompatActivity mActivity;
        Toolbar mToolbar;

        public AppSettingsFragment() : base()
        {
            RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_app_settings, null);
            // The toolbar belongs to the activity, so its colour is set here each time this view
            // is created.
            mActivity = (AppCompatActivity)Activity;
            mToolbar = mActivity.FindViewById<Toolbar>(Resource.Id.toolbar);
            mToolbar.SetBackgroundColor(Color.DarkBlue);

            // Language
            var languageRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.app_settings_language_radioGroup);

            var getCurrentLocale = LocaleManager.GetLanguagePref(mActivity);
            if (languageRadioGroup != null && languageRadioGroup.ChildCount > 0)
            {
                for (int i = 0; i < languageRadioGroup.ChildCount; i++)
                {
                    var btn = languageRadioGroup.GetChildAt(i) as RadioButton;
                    btn.Click += OnRadioButtonClicked;
                    // A button is pre-checked when its Tag begins with the saved language value;
                    // buttons without a Tag are never pre-checked.
                    if (btn.Tag != null && btn.Tag.ToString().StartsWith(getCurrentLocale))
                    {
                        btn.Checked = true;
                    }
                }
            }

            return view;
        }

        #region RadioButton
        private void OnRadioButtonClicked(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;

            if (radioButton == null)
                return;

            // Click fires after the button's checked state changes, so this is true when the click
            // selected it.
            var check = (radioButton as RadioButton).Checked;

            switch (radioButton.Id)
            {
                case Resource.Id.app_settings_gb:
                    if (check)
                    {
                        SetNewLocale(mActivity, (SupportedLocale)"en");
                    }
                    break;
                case Resource.Id.app_settings_de:
                    if (check)
                    {
                        SetNewLocale(mActivity, (SupportedLocale)"de");
                    }
                    break;
                case Resource.Id.app_settings_ru:
                    if (check)
                    {
                        SetNewLocale(mActivity, (SupportedLocale)"ru");
                    }
                    break;
                case Resource.Id.app_settings_ua:
                    if (check)
                    {
                        SetNewLocale(mActivity, (SupportedLocale)"uk");
                    }
                    break;
            }
        }
        #endregion

        private void SetNewLocale(AppCompatActivity mContext, SupportedLocale language)
        {
            // An equal saved language stops here before any locale change, disposal or restart.
            if (language == LocaleManager.GetLanguagePref(mContext))
            {
                Toast.MakeText(mActivity, "Language already selected!", ToastLength.Short).Show();
                return;
            }

            //Bind new language
            LocaleManager.SetNewLocale(mContext, language);

            // The data-access singletons are disposed before Recreate, which runs after the new
            // locale has been stored.
            DataAccessNative.DataAccess.Instance.Dispose();
            LocalData.Instance.Dispose();
            // Restart Activity
            mActivity.Recreate();
        }
    }
}
