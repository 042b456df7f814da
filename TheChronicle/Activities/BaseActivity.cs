/*
 * Base for activities that inflate a layout chosen by the subclass, install an optional toolbar as
 * the action bar, and keep the stored app language applied. The locale is set when the base
 * context is attached, when the override configuration is applied, and again after every
 * configuration change.
 */
using Android.Content;
using Android.OS;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using Java.Util;

using TheChronicle.Helpers;

namespace TheChronicle.Activities
{
    public abstract class BaseActivity : AppCompatActivity
    {
        public Toolbar? Toolbar { get; set; }

        protected abstract int LayoutResource { get; }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            // Each subclass supplies LayoutResource, and it must name a layout, since the toolbar
            // lookup below needs that layout inflated first.
            SetContentView(this.LayoutResource);

            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
            }
        }

        protected int ActionBarIcon
        {
            set
            {
                // The layout must contain the toolbar, because Toolbar is dereferenced here
                // without a null check.
                Toolbar!.SetNavigationIcon(value);
            }
        }

        protected override void AttachBaseContext(Context? @base)
        {
            base.AttachBaseContext(LocaleManager.SetLocale(@base));
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration? newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            LocaleManager.SetLocale(this);
        }

        public override void ApplyOverrideConfiguration(Android.Content.Res.Configuration? overrideConfiguration)
        {
            Java.Util.Locale locale = new Locale(LocaleManager.GetLanguagePref(this));
            Java.Util.Locale.Default = locale;
            overrideConfiguration.SetLocale(locale);

            base.ApplyOverrideConfiguration(overrideConfiguration);
        }
    }
}
