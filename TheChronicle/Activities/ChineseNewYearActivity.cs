/*
 * Shows the details of one Chinese new year that was chosen elsewhere. On each resume it reads the
 * year object held statically by ChineseCalendarFragment, looks up labels in string-array
 * resources by the stem and branch ordinals, and fills views that were bound once in OnCreate. The
 * solar new year line is computed separately from an astronomical search for a Julian day, then
 * converted with the time zone choice that the same fragment holds. The locale overrides make
 * resources and formatting follow the user's stored language.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Google.Android.Material.FloatingActionButton;
using System.Threading.Tasks;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using Android.Widget;
using TheChronicle.Helpers;
using TheChronicle.Fragments;
using TheChronicle.Models;
using Android.Content;

namespace TheChronicle.Activities
{
    /// <summary>
    /// ParentActivity and the metadata both point at MainActivity, which is where
    /// NavigateUpFromSameTask in OnOptionsItemSelected goes.
    /// </summary>
    [Activity(Label = "Chinese New Years", ParentActivity = typeof(MainActivity))]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "TheChronicle.activities.MainActivity")]
    public class ChineseNewYearActivity : AppCompatActivity
    {
        /// <summary>
        /// These views are bound in OnCreate and written only in UpdateMyView. That works because
        /// Android runs OnCreate before OnResume.
        /// </summary>
        ImageView image;
        TextView gregorianYear;
        TextView chineseYear;
        TextView chineseYearChineseName;
        TextView leapYear;
        TextView chineseYearName;
        TextView lunarNewYearDate;
        TextView solarNewYearDate;
        TextView celestialStem;
        TextView earthlyBranch;
        TextView color;
        TextView direction;
        TextView season;
        TextView climate;
        TextView hours;
        TextView planet;
        TextView ally;
        TextView bestFriends;
        TextView enemy;
        TextView zodiacAnimalDescription;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_chinese_new_year);

            FloatingActionButton fab = FindViewById<FloatingActionButton>(Resource.Id.fabChineseNewYear);
            // The back navigation is queued on the UI thread from a pool task. The button is
            // disabled first, so further taps while the activity closes raise no more clicks.
            fab.Click += async delegate {

                await Task.Run(() => {
                  RunOnUiThread(() => { fab.Enabled = false; OnBackPressed(); });
                });
            };

            image = FindViewById<ImageView>(Resource.Id.imageViewZodiacAnimal);
            gregorianYear = FindViewById<TextView>(Resource.Id.textViewChineseGregorianYear_Data);
            chineseYear = FindViewById<TextView>(Resource.Id.textViewChineseName_Data);
            chineseYearChineseName = FindViewById<TextView>(Resource.Id.textViewChineseYearChineseName) ;
            leapYear = FindViewById<TextView>(Resource.Id.textViewLeapYear);
            chineseYearName = FindViewById<TextView>(Resource.Id.textViewChineseCalendarName);
            lunarNewYearDate = FindViewById<TextView>(Resource.Id.textViewLunar);
            solarNewYearDate = FindViewById<TextView>(Resource.Id.textViewSolar);
            celestialStem = FindViewById<TextView>(Resource.Id.textViewCelestialStem);
            earthlyBranch = FindViewById<TextView>(Resource.Id.textViewEarthlyBranch);
            color = FindViewById<TextView>(Resource.Id.textViewColor);
            direction = FindViewById<TextView>(Resource.Id.textViewDirection);
            season = FindViewById<TextView>(Resource.Id.textViewSeason);
            climate = FindViewById<TextView>(Resource.Id.textViewClimate);
            hours = FindViewById<TextView>(Resource.Id.textViewHour);
            planet = FindViewById<TextView>(Resource.Id.textViewPlanet);
            ally = FindViewById<TextView>(Resource.Id.textViewAlly);
            bestFriends = FindViewById<TextView>(Resource.Id.textViewBestFriends);
            enemy = FindViewById<TextView>(Resource.Id.textViewEnemy);
            zodiacAnimalDescription = FindViewById<TextView>(Resource.Id.textViewZodiacAnimal);
            // ORs low-profile, fullscreen, hide-navigation and immersive into the flags the decor
            // view already has. Any flags already set are kept.
            var decorView = Window.DecorView;
            var uiOptions = (int)decorView.SystemUiVisibility;
            var newUiOptions = (int)uiOptions;
            newUiOptions |= (int)SystemUiFlags.LowProfile;
            newUiOptions |= (int)SystemUiFlags.Fullscreen;
            newUiOptions |= (int)SystemUiFlags.HideNavigation;
            newUiOptions |= (int)SystemUiFlags.Immersive;
            decorView.SystemUiVisibility = (StatusBarVisibility)newUiOptions;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the toolbar Up arrow. Every item, including Home, still goes on to base
            // handling.
            if (item.ItemId == Android.Resource.Id.Home)
                NavUtils.NavigateUpFromSameTask(this);

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so coming back after the fragment's selection has changed
            // shows the newly chosen year.
            RunOnUiThread(() => { UpdateMyView(); });
        }

        void UpdateMyView()
        {
            string[] elemets = Application.Context.Resources.GetStringArray(Resource.Array.celestial_stem_or_1_5_calendar_element);      //чжи гань (五行)
            string[] animals = Resources.GetStringArray(Resource.Array.earthly_branch_animals);
            string[] stems = Resources.GetStringArray(Resource.Array.celestial_stems);
            string[] branches = Resources.GetStringArray(Resource.Array.earthly_branch);
            string[] colors = Resources.GetStringArray(Resource.Array.colors);
            string[] directions = Resources.GetStringArray(Resource.Array.five_element_directions);
            string[] seasons = Resources.GetStringArray(Resource.Array.five_element_seasons);
            string[] planets = Resources.GetStringArray(Resource.Array.five_element_planets);
            string[] climates = Resources.GetStringArray(Resource.Array.five_element_climates);
            string[] hour = Resources.GetStringArray(Resource.Array.celestial_hours_start);
            string[] allies = Resources.GetStringArray(Resource.Array.earthly_branch_allies);
            string[] bestFriend = Resources.GetStringArray(Resource.Array.earthly_branch_mates);
            string[] enemyes = Resources.GetStringArray(Resource.Array.earthly_branch_enemies);

            // ChineseCalendarFragment must have set this static selection before the activity
            // resumes, because every line below reads from it.
            ChineseNewYearInSui ch = ChineseCalendarFragment.GChoicedNewYearDetails;

            // Halves the stem ordinal and rounds up, so each pair of stems shares one five-element
            // entry. For example, stem 3 gives ceil(1.5) = 2 and stem 4 gives ceil(2.0) = 2, while
            // stem 0 gives 0.
            byte five_element_index = (byte)(Math.Ceiling((Byte)ch.Stem / 2d));

            image.SetImageResource(ch.ZodiacAnimalImage);
            gregorianYear.Text = ch.GregorianYear.ToString();
            chineseYear.Text = ch.ChineseYear.ToString();
            chineseYearChineseName.Text = ch.Stem.ToString().ToUpper() + " " + ch.Branch.ToString().ToUpper();
            // The label is only made visible for leap years. For other years it keeps whatever
            // visibility the layout gives it.
            if (ch.IsALeapYear) { leapYear.Visibility = ViewStates.Visible; }
            chineseYearName.Text = GetString(Resource.String.Chinese_prefix) + " " + ch.NameOfYear;
            lunarNewYearDate.Text = ch.StartingDate + ", " + ch.DayOfWeek;
            solarNewYearDate.Text = GetSolarNewYearDate(ch.GregorianYear);
            // The element and stem arrays are indexed by the stem's byte value, so their order in
            // resources must match the enum's order.
            celestialStem.Text = elemets[(Byte)ch.Stem] + " " + ch.Stem.ToString() + " - " + stems[(Byte)ch.Stem];
            // The animal, branch, hour, ally, mate and enemy arrays are all indexed by the
            // branch's byte value. All of them must follow the enum's order.
            earthlyBranch.Text = animals[(Byte)ch.Branch] + " " + ch.Branch.ToString() + " - " + branches[(Byte)ch.Branch];
            color.Text = colors[five_element_index];
            direction.Text = directions[five_element_index];
            season.Text = seasons[five_element_index];
            climate.Text = climates[five_element_index];
            hours.Text = hour[(Byte)ch.Branch];
            planet.Text = planets[five_element_index];
            ally.Text = allies[(Byte)ch.Branch];
            bestFriends.Text = bestFriend[(Byte)ch.Branch];
            enemy.Text = enemyes[(Byte)ch.Branch];
        }

        /// <summary>
        /// Asks ChineseCalendarMainOLD for a Julian day at or after 1 February of the given year
        /// and shifts it to standard time using the fragment's time zone setting. It returns the
        /// date, the weekday and the 24-hour time in parentheses.
        /// </summary>
        static string GetSolarNewYearDate(int currentYear)
        {
            AADate ald = new AADate(currentYear, 2, 1.0000000, true);
            double jd = ChineseCalendarMainOLD.MinorSolarTermOnOrAfter(ald.Julian());

            // The converter is built with the same static time zone type that the calendar
            // fragment uses, so both screens agree on local time.
            ChineseCalendarMainOLD cal = new ChineseCalendarMainOLD(Fragments.ChineseCalendarFragment.GTimeZoneOffsetType);
            jd = cal.StandardTimeFromUniversalTime(jd);

            string date = MyDateTime.JD_To_StringDayAndMonth(jd, true);
            string day = MyDateTime.JD_To_StringDayOfWeek(jd, true);
            string time = MyDateTime.JD_To_24HoursStringTime(jd, false);

            return date + ", " + day + ", (" + time + ")";
        }

        /// <summary>
        /// Wraps the context before it is attached, so every resource lookup in this activity uses
        /// the stored language.
        /// </summary>
        protected override void AttachBaseContext(Context @base)
        {
            base.AttachBaseContext(LocaleManager.SetLocale(@base));
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // A configuration change can reset the locale, so the stored language is applied again
            // here.
            LocaleManager.SetLocale(this);
        }

        public override void ApplyOverrideConfiguration(Android.Content.Res.Configuration overrideConfiguration)
        {
            // Sets both the Java default locale and the override configuration to the stored
            // language. Date formatting and resource loading then agree.
            var locale = new Java.Util.Locale(LocaleManager.GetLanguagePref(this));
            Java.Util.Locale.Default = locale;
            overrideConfiguration.SetLocale(locale);

            base.ApplyOverrideConfiguration(overrideConfiguration);
        }
    }
}
