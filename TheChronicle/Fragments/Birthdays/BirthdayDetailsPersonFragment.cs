/*
 * Shows what is stored and computed for one saved person: photo, name, birth data, age with
 * birthday countdowns, the anti-birthday, the lunar day of birth, the four Chinese pillars, Sun
 * and Moon signs in the tropical zodiac, the constellations and a set of sidereal ayanamsa
 * systems, and HTML notes. OnCreate takes the person from the fragment arguments. OnCreateView
 * binds the views, wires the four section buttons through TouchClickEvent, maps each ayanamsa flag
 * to its row views and prepares the notes WebView. Each OnResume first replays the saved collapsed
 * sections on the UI thread, then runs the calculations one after another on pool threads, and
 * each of them posts its finished text and images back with RunOnUiThread. The four section flags
 * are shared fields: SetTablesVisibility loads them, and each toggle handler changes one flag and
 * writes all four back for the person, while the WebView client injects a bundled stylesheet after
 * every page load.
 */
using Android;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Graphics;
using AndroidX.Fragment.App;
using AndroidX.GridLayout.Widget;
using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using AstroModuleLibrary.Astrology.Enums;
using DE.Hdodenhof.CircleImageViewLib;
using Java.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TheChronicle.DataAccessNative;
using TheChronicle.DataAccessNative.Models;
using TheChronicle.Helpers;
using TheChronicle.Models;
using TheChronicle.Models.Parcelables;
using TheChronicle.Observers;
using Object = Java.Lang.Object;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using GridLayout = AndroidX.GridLayout.Widget.GridLayout;

namespace TheChronicle.Fragments.Birthdays
{
    /// <summary>
    /// Detail screen for one saved person. It reads the person from the fragment arguments, fills
    /// every section on each resume, and stores which sections are collapsed per person.
    /// </summary>
    public class BirthdayDetailsPersonFragment : Fragment
    {
        /// <summary>
        /// Tint for a section button while its section is shown. deactivatedColor is the tint while
        /// it is collapsed.
        /// </summary>
        Color activatedColor = Color.ParseColor("#3C3C3C");
        /// <summary>
        /// Both colours are parsed once per fragment instance. Each toggle handler passes one of
        /// them to SetColorFilter on its button, so the icon shade always matches the state the
        /// handler has just applied.
        /// </summary>
        Color deactivatedColor = Color.ParseColor("#b2b1b1");

        /// <summary>
        /// Host activity, cast once in OnCreateView. The calculation methods use it for string
        /// resources, assets, FilesDir and RunOnUiThread, so none of them can run before
        /// OnCreateView has assigned it.
        /// </summary>
        AppCompatActivity activity;
        /// <summary>
        /// Found in the activity's layout, not in this fragment's view, so it outlives this
        /// screen's view. OnDestroy uses this stored reference to hand the toolbar its menu
        /// listener again.
        /// </summary>
        Toolbar mToolbar;

        /// <summary>
        /// Assigned only in OnCreate from the parcelable. Every OnResume step, every toggle handler
        /// and the photo lookup read it, so it is non-null for the rest of the fragment's life.
        /// </summary>
        PersonInfo personInfo;

        //информация о человеке
        CircleImageView profile_image;
        /// <summary>
        /// The three grids whose direct children the toggle handlers walk. four_pillars_table is
        /// also made visible by CalculatePillarsOfDestiny once its cells are filled.
        /// </summary>
        GridLayout westernAstrologyTable, four_pillars_table, easternAstrologyTable;
        /// <summary>
        /// Header and summary text views. txtAge, txtAntibirthday and txtLunarDay each belong to
        /// exactly one Calculate method, which writes it inside a RunOnUiThread post.
        /// </summary>
        TextView txtFullName, txtBirthDay, txtBirthplace, txtAge, txtAntibirthday, txtLunarDay;
        /// <summary>
        /// Cell containers of the four pillars. Each receives its pillar's gradient drawable as
        /// background, and the hour container is removed from the layout when the birth time is
        /// unknown.
        /// </summary>
        LinearLayout celestial_stem_hour_container, celestial_stem_day_container, celestial_stem_month_container, celestial_stem_year_container;
        /// <summary>
        /// Branch containers, in the same year, month, day and hour order. Each shares the drawable
        /// object of the stem container of the same pillar.
        /// </summary>
        LinearLayout earthly_branches_hour_container, earthly_branches_day_container, earthly_branches_month_container, earthly_branches_year_container;
        /// <summary>
        /// Element names of the stems, looked up in the stem list by Stem - 1.
        /// </summary>
        TextView txtCelestialStemYearName, txtCelestialStemMonthName, txtCelestialStemDayName, txtCelestialStemHourName;
        /// <summary>
        /// Branch names, looked up in animalsNames by the pillar's sexagenary position - 1.
        /// </summary>
        TextView txtEarthlyBranchesYearName, txtEarthlyBranchesMonthName, txtEarthlyBranchesDayName, txtEarthlyBranchesHourName;
        /// <summary>
        /// Stem pictures, taken from LocalData.CelestianStemsThumbIds by Stem - 1.
        /// </summary>
        ImageView imgCelestialStemYear, imgCelestialStemMonth, imgCelestialStemDay, imgCelestialStemHour;
        /// <summary>
        /// Branch pictures, taken from LocalData.TerrestialBranchesThumbIds by Branch - 1.
        /// </summary>
        ImageView imgEarthlyBranchesYear, imgEarthlyBranchesMonth, imgEarthlyBranchesDay, imgEarthlyBranchesHour;
        /// <summary>
        /// Constellation names for the Sun and Moon. They sit outside the ayanamsa dictionary
        /// because that row has no offset value and uses the constellation tables instead of the
        /// sign tables.
        /// </summary>
        TextView txtAstronomicalZSignSun, txtAstronomicalZSignMoon;
        /// <summary>
        /// Constellation images, bound in InitAyamansaTable together with the two text views above.
        /// </summary>
        ImageView imgAstronomicalZSignSun, imgAstronomicalZSignMoon;
        /// <summary>
        /// One entry per ayanamsa system, holding the views for its row. Keys are added once in
        /// InitAyamansaTable, and CalculateZodiacSign indexes this dictionary by key, so every flag
        /// used there must be registered here first.
        /// </summary>
        Dictionary<AyanamsaFlags, AyamansaViews> ayamansaViews = new Dictionary<AyanamsaFlags, AyamansaViews>();

        // таблицы с информацией
        bool isActivedWesternAstrology, isActivedChineseAstrology, isActivedEasternAstrology, isActivedPersonNotes;
        /// <summary>
        /// Each show/hide button keeps a bool in its Tag: the visibility the next tap will apply,
        /// not the current one. The handlers read it as the new state and then store its inverse.
        /// </summary>
        ImageView westernAstrologyShowHideBtn;
        /// <summary>
        /// Toggles four_pillars_table through ChineseAstrology_ShowHideBtnClick.
        /// </summary>
        ImageView chineseAstrologyShowHideBtn;
        /// <summary>
        /// Toggles easternAstrologyTable through EasternAstrology_ShowHideBtnClick.
        /// </summary>
        ImageView easternAstrologyShowHideBtn;
        /// <summary>
        /// Toggles only the notes WebView. GetUserNotes makes this button visible when the person
        /// has notes.
        /// </summary>
        ImageView personNotesShowHideBtn;
        /// <summary>
        /// Bound in OnCreateView and configured by InitWebView. GetUserNotes loads the HTML into
        /// it, and InjectCSS styles each loaded page.
        /// </summary>
        WebView webViewNotes;

        /// <summary>
        /// The person must come in the arguments under "PersonInfoParcelable". Without arguments
        /// the fragment cannot show anything, so it throws here rather than fail later on a null
        /// personInfo.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            // The base call comes first, as the fragment lifecycle requires, before Arguments is
            // read.
            base.OnCreate(savedInstanceState);

            // Arguments is the bundle the caller attached before adding the fragment. It is kept
            // across re-creation, so the person is read back the same way after a configuration
            // change.
            Bundle args = Arguments;
            if (args != null)
            {
                // GetParcelable returns null when the key is missing, and then reading .Person
                // throws NullReferenceException rather than the ArgumentNullException below. The
                // cast also requires the stored object to be a PersonInfoParcelable.
                PersonInfoParcelable personParcelable = (PersonInfoParcelable)args.GetParcelable("PersonInfoParcelable");
                // Only the unwrapped model is kept. The parcelable wrapper is not referenced after
                // this line.
                personInfo = personParcelable.Person;
            }
            else
                throw new ArgumentNullException("personInfo", "Отсутсвует объект personInfo. Метод OnCreate/BirthdayDetailsPersonFragment");
        }
        /// <summary>
        /// Builds the view tree and wires it. No person data is written here apart from the
        /// hour-pillar visibility, because all content is filled in OnResume.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself.
            var view = inflater.Inflate(Resource.Layout.birthday_details_person_fragment, container, false);
            //установка тулбар
            activity = this.Activity as AppCompatActivity;
            // Looked up on the activity, so the toolbar id must exist in the host layout. Activity
            // and the activity field refer to the same object here.
            mToolbar = Activity.FindViewById<Toolbar>(Resource.Id.toolbar);
            // The toolbar belongs to the host activity and is shared. This screen recolours it and
            // swaps its navigation listener, and OnDestroy swaps the listener back.
            mToolbar.SetBackgroundColor(Color.ParseColor("#00327A"));
            // From here on the navigation button sends taps to a MenuButtonClickListener built
            // with the host activity.
            if (mToolbar != null)
                mToolbar.SetNavigationOnClickListener(new MenuButtonClickListener(activity));
            // The title comes from string resources, so it follows the device language.
            mToolbar.Title = GetString(Resource.String.detals_title);
            // A resource id of 0 asks the action bar for its default up indicator.
            activity.SupportActionBar.SetHomeAsUpIndicator(0);

            // The three grids are kept as fields because the toggle handlers walk their children
            // by index on every tap.
            westernAstrologyTable = view.FindViewById<GridLayout>(Resource.Id.table_western_astrology);
            four_pillars_table = view.FindViewById<GridLayout>(Resource.Id.table_four_pillars_of_destiny);
            easternAstrologyTable = view.FindViewById<GridLayout>(Resource.Id.table_eastern_astrology);
            // CalculatePillarsOfDestiny sets a bitmap here only when the saved photo file exists.
            // Otherwise the image from the layout stays.
            profile_image = view.FindViewById<CircleImageView>(Resource.Id.profile_image);
            // Receives last name and first name joined by one space.
            txtFullName = view.FindViewById<TextView>(Resource.Id.txtFullName);
            txtBirthDay = view.FindViewById<TextView>(Resource.Id.txtBirthDay);
            // Receives latitude, longitude with hemisphere letters, and the locality when it is
            // set.
            txtBirthplace = view.FindViewById<TextView>(Resource.Id.txtBirthplace);
            txtAge = view.FindViewById<TextView>(Resource.Id.txtAge);
            // Written by CalculateAntiBirthday, with or without the time depending on whether the
            // birth time is known.
            txtAntibirthday = view.FindViewById<TextView>(Resource.Id.txtAntibirthday);
            txtLunarDay = view.FindViewById<TextView>(Resource.Id.txtLunarDay);
            // A local, not a field, because it is needed only once, to hide it when the birth time
            // is unknown.
            var header_chinese = view.FindViewById<TextView>(Resource.Id.header_chinese);

            // Stem containers in year, month, day, hour order. Each receives its pillar's gradient
            // in CalculatePillarsOfDestiny.
            celestial_stem_year_container = view.FindViewById<LinearLayout>(Resource.Id.celestial_stem_year_container);
            celestial_stem_month_container = view.FindViewById<LinearLayout>(Resource.Id.celestial_stem_month_container);
            celestial_stem_day_container = view.FindViewById<LinearLayout>(Resource.Id.celestial_stem_day_container);
            celestial_stem_hour_container = view.FindViewById<LinearLayout>(Resource.Id.celestial_stem_hour_container);

            // Branch containers in the same order. They get the same drawables as the stem
            // containers above.
            earthly_branches_year_container = view.FindViewById<LinearLayout>(Resource.Id.earthly_branches_year_container);
            earthly_branches_month_container = view.FindViewById<LinearLayout>(Resource.Id.earthly_branches_month_container);
            earthly_branches_day_container = view.FindViewById<LinearLayout>(Resource.Id.earthly_branches_day_container);
            earthly_branches_hour_container = view.FindViewById<LinearLayout>(Resource.Id.earthly_branches_hour_container);

            // Stem name texts, filled from the stem list's ElementName.
            txtCelestialStemYearName = view.FindViewById<TextView>(Resource.Id.txtCelestialStemYearName);
            txtCelestialStemMonthName = view.FindViewById<TextView>(Resource.Id.txtCelestialStemMonthName);
            txtCelestialStemDayName = view.FindViewById<TextView>(Resource.Id.txtCelestialStemDayName);
            txtCelestialStemHourName = view.FindViewById<TextView>(Resource.Id.txtCelestialStemHourName);

            // Branch name texts, filled from animalsNames by sexagenary position.
            txtEarthlyBranchesYearName = view.FindViewById<TextView>(Resource.Id.txtEarthlyBranchesYearName);
            txtEarthlyBranchesMonthName = view.FindViewById<TextView>(Resource.Id.txtEarthlyBranchesMonthName);
            txtEarthlyBranchesDayName = view.FindViewById<TextView>(Resource.Id.txtEarthlyBranchesDayName);
            txtEarthlyBranchesHourName = view.FindViewById<TextView>(Resource.Id.txtEarthlyBranchesHourName);

            // Stem images, set by resource id from LocalData.
            imgCelestialStemYear = view.FindViewById<ImageView>(Resource.Id.imgCelestialStemYear);
            imgCelestialStemMonth = view.FindViewById<ImageView>(Resource.Id.imgCelestialStemMonth);
            imgCelestialStemDay = view.FindViewById<ImageView>(Resource.Id.imgCelestialStemDay);
            imgCelestialStemHour = view.FindViewById<ImageView>(Resource.Id.imgCelestialStemHour);

            // Branch images, set by resource id from LocalData.
            imgEarthlyBranchesYear = view.FindViewById<ImageView>(Resource.Id.imgEarthlyBranchesYear);
            imgEarthlyBranchesMonth = view.FindViewById<ImageView>(Resource.Id.imgEarthlyBranchesMonth);
            imgEarthlyBranchesDay = view.FindViewById<ImageView>(Resource.Id.imgEarthlyBranchesDay);
            imgEarthlyBranchesHour = view.FindViewById<ImageView>(Resource.Id.imgEarthlyBranchesHour);

            // One TouchClickEvent per button, each subscribed to its own handler. The event passes
            // the touched button as View v, and the handler reads and flips that button's Tag.
            var touchEvent = new TouchClickEvent();
            touchEvent.OnMenuButtonTouchUpEvent += WesternAstrology_ShowHideBtnClick;
            // The order of finding the view and building the listener does not matter. The handler
            // only runs once a touch arrives, and by then both exist.
            westernAstrologyShowHideBtn = view.FindViewById<ImageView>(Resource.Id.btn_visibility_western_astrology);
            // Tag false means the first tap collapses the section. SetTablesVisibility relies on
            // this starting value when it replays a saved collapsed state.
            westernAstrologyShowHideBtn.Tag = false;
            // A touch listener is used in place of a click listener, so the grey tint shows while
            // the finger is down.
            westernAstrologyShowHideBtn.SetOnTouchListener(touchEvent);

            // The Chinese button follows the same wiring as the western one.
            var touchEvent1 = new TouchClickEvent();
            // ChineseAstrology_ShowHideBtnClick toggles four_pillars_table.
            touchEvent1.OnMenuButtonTouchUpEvent += ChineseAstrology_ShowHideBtnClick;
            chineseAstrologyShowHideBtn = view.FindViewById<ImageView>(Resource.Id.btn_visibility_four_pillars_of_destiny);
            // Starts as false, so the first tap collapses the pillars table.
            chineseAstrologyShowHideBtn.Tag = false;
            chineseAstrologyShowHideBtn.SetOnTouchListener(touchEvent1);

            // The eastern button follows the same wiring, with its own listener instance.
            var touchEvent3 = new TouchClickEvent();
            touchEvent3.OnMenuButtonTouchUpEvent += EasternAstrology_ShowHideBtnClick;
            // Button for the eastern astrology grid.
            easternAstrologyShowHideBtn = view.FindViewById<ImageView>(Resource.Id.btn_visibility_eastern_astrology);
            // Starts as false, so the first tap collapses the eastern table.
            easternAstrologyShowHideBtn.Tag = false;
            easternAstrologyShowHideBtn.SetOnTouchListener(touchEvent3);

            // The notes button is wired the same way, but its handler toggles a single WebView.
            var touchEvent4 = new TouchClickEvent();
            touchEvent4.OnMenuButtonTouchUpEvent += PersonNotes_ShowHideBtnClick;
            // GetUserNotes makes this button visible when notes exist.
            personNotesShowHideBtn = view.FindViewById<ImageView>(Resource.Id.btn_visibility_person_notes);
            // Starts as false, so the first tap hides the notes.
            personNotesShowHideBtn.Tag = false;
            personNotesShowHideBtn.SetOnTouchListener(touchEvent4);

            // With no birth time the hour pillar has no meaning, so the hour stem and branch cells
            // and the Chinese header are removed from the layout.
            if (personInfo.IsBirthTimeUnknown)
            {
                header_chinese.Visibility = ViewStates.Gone;
                celestial_stem_hour_container.Visibility = ViewStates.Gone;
                // Gone removes the cell from layout entirely. Invisible would keep an empty gap in
                // the grid.
                earthly_branches_hour_container.Visibility = ViewStates.Gone;
            }
            //таблицы с астрологии
            InitAyamansaTable(view);
            //создание вьювера для описаний о человеке
            webViewNotes = view.FindViewById<WebView>(Resource.Id.webViewNotes);
            // InitWebView reads webViewNotes, so it has to run after the field is assigned on the
            // line above.
            InitWebView();
            // The returned view becomes this fragment's View. OnViewCreated runs next with it,
            // then OnResume.
            return view;
        }

        /// <summary>
        /// Applies the state stored in the button Tag to the western table, flips the Tag for the
        /// next tap, and saves all four section flags. SetTablesVisibility also calls it directly,
        /// passing the button as v.
        /// </summary>
        private void WesternAstrology_ShowHideBtnClick(object sender, View v)
        {
            // The pattern match rejects anything but an ImageView. TouchClickEvent filters the
            // same way, and SetTablesVisibility passes the button itself.
            if (v is not ImageView img)
                return;
            // The Tag must already hold a bool. Any other value makes this cast throw.
            this.isActivedWesternAstrology = (bool)img.Tag;

            // Each direct child falls into one of three cases: the header, found by its tag, which
            // is resized; an ImageView, left untouched; or any other cell, shown or hidden.
            for (var i = 0; i < westernAstrologyTable.ChildCount; i++)
            {
                // Children are read by index each time, so cells added to the grid later are
                // handled too.
                var view = westernAstrologyTable.GetChildAt(i);

                //шапка таблицы
                var t = (string)view.Tag;
                // The header cell stays on screen in both states. Only its size changes, so the
                // section can be opened again from it.
                if (!string.IsNullOrEmpty(t) && t == "table_western_astrology_header")
                {
                    // The cast requires the header to be a direct child of this GridLayout, so its
                    // LayoutParameters are GridLayout.LayoutParams.
                    var layout = (GridLayout.LayoutParams)view.LayoutParameters;
                    // Pinning the height to the measured height keeps the header from changing
                    // height when its sibling cells vanish. A view not laid out yet (a saved
                    // collapse replayed in the first OnResume) measures 0 and is left unpinned.
                    if (view.Height > 0) layout.Height = view.Height;
                    // All four margins are set to the current top margin, so the header keeps even
                    // spacing in the collapsed state.
                    layout.SetMargins(layout.TopMargin, layout.TopMargin, layout.TopMargin, layout.TopMargin);
                    // A collapsed header is stretched to 80% of the screen width. For example, a
                    // 1080 px wide screen gives 864 px. An expanded header gets width 0 and takes
                    // its size from the grid again.
                    int spWidth = (int)(this.Resources.DisplayMetrics.WidthPixels * .8);
                    // False here means the section has just been collapsed, so the header takes
                    // the wide fixed width.
                    if (!isActivedWesternAstrology)
                        layout.Width = spWidth;
                    else
                    {
                        // The expanded branch is the only place the bottom margin changes. The
                        // collapsed branch keeps the equal margins set above.
                        layout.Width = 0;
                        // Integer division. A top margin of 15 px gives a bottom margin of 7 px.
                        layout.BottomMargin = layout.TopMargin / 2;
                    }
                    // Assigning LayoutParameters again makes the view request a new layout.
                    // Editing the same object in place would not do that by itself.
                    view.LayoutParameters = layout;
                }
                else if (!(view is ImageView))
                    view.Visibility = isActivedWesternAstrology ? ViewStates.Visible: ViewStates.Gone;
            }
            // Setting a filter on the ImageView also replaces the grey press tint that
            // TouchClickEvent put on the drawable when the finger went down.
            img.SetColorFilter(new Android.Graphics.Color(isActivedWesternAstrology ? activatedColor: deactivatedColor));
            // Worked cycle: with Tag false, a tap gives isActived false, cells Gone, grey icon and
            // Tag true. The next tap gives isActived true, cells Visible, dark icon and Tag false.
            img.Tag = !isActivedWesternAstrology;

            // All four flags are written together for this person, so each handler must run after
            // the others' fields hold their current values. SetTablesVisibility loads those values
            // first.
            DataAccess.Instance.InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(this.personInfo.Id, this.isActivedWesternAstrology, this.isActivedChineseAstrology, this.isActivedEasternAstrology, this.isActivedPersonNotes);
        }
        /// <summary>
        /// Same collapse logic as the western table. The header cell here is found by the tag
        /// "table_chinese_astrology".
        /// </summary>
        private void ChineseAstrology_ShowHideBtnClick(object sender, View v)
        {
            // Same entry check as the western handler. Only an ImageView is accepted.
            if (v is not ImageView img)
                return;
            // The Tag holds the state this tap applies. It was set in OnCreateView, by the
            // previous tap, or by SetTablesVisibility.
            this.isActivedChineseAstrology = (bool)img.Tag;

            // Only direct children are visited. Views nested inside a container follow that
            // container's visibility.
            for (var i = 0; i < four_pillars_table.ChildCount; i++)
            {
                // The child at index i, taken fresh from the pillars grid.
                var view = four_pillars_table.GetChildAt(i);

                //шапка таблицы
                var t = (string)view.Tag;
                // The tag is compared as an exact string. A header with a different tag would be
                // treated as an ordinary cell and hidden with the rest.
                if (!string.IsNullOrEmpty(t) && t == "table_chinese_astrology")
                {
                    // The header must be a direct GridLayout child for this cast to work.
                    var layout = (GridLayout.LayoutParams)view.LayoutParameters;
                    // Pinning the measured height keeps the header the same size once its sibling
                    // cells are gone.
                    if (view.Height > 0) layout.Height = view.Height;
                    // Equal margins on all four sides, all taken from the current top margin.
                    layout.SetMargins(layout.TopMargin, layout.TopMargin, layout.TopMargin, layout.TopMargin);
                    // Recomputed on every tap, so a rotation between taps picks up the new screen
                    // width.
                    int spWidth = (int)(this.Resources.DisplayMetrics.WidthPixels * .8);
                    // Collapsed: the header is stretched to the fixed wide width.
                    if (!isActivedChineseAstrology)
                        layout.Width = spWidth;
                    else
                    {
                        // Expanded: width 0 gives sizing back to the grid.
                        layout.Width = 0;
                        // Integer division halves the top margin for the bottom margin. For
                        // example, 10 px gives 5.
                        layout.BottomMargin = layout.TopMargin / 2;
                    }
                    // Reassigning the parameters requests a new layout pass.
                    view.LayoutParameters = layout;
                }
                else if (!(view is ImageView))
                    view.Visibility = isActivedChineseAstrology ? ViewStates.Visible : ViewStates.Gone;
            }
            // The icon colour shows the state applied just now: dark when shown, grey when hidden.
            img.SetColorFilter(new Android.Graphics.Color(isActivedChineseAstrology ? activatedColor : deactivatedColor));
            // The inverse is stored so the next tap applies the opposite state.
            img.Tag = !isActivedChineseAstrology;

            // Saves all four section flags for this person, with the Chinese flag just updated.
            DataAccess.Instance.InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(this.personInfo.Id, this.isActivedWesternAstrology, this.isActivedChineseAstrology, this.isActivedEasternAstrology, this.isActivedPersonNotes);
        }

        /// <summary>
        /// Same collapse logic as the western table. The header cell here is found by the tag
        /// "table_eastern_astrology".
        /// </summary>
        private void EasternAstrology_ShowHideBtnClick(object sender, View v)
        {
            // Same entry check: only an ImageView sender is handled.
            if (v is not ImageView img)
                return;
            // The new state for the eastern table comes from the button's Tag.
            this.isActivedEasternAstrology = (bool)img.Tag;

            // Walks the eastern grid's direct children in index order.
            for (var i = 0; i < easternAstrologyTable.ChildCount; i++)
            {
                // The child at index i of the eastern grid.
                var view = easternAstrologyTable.GetChildAt(i);

                //шапка таблицы
                var t = (string)view.Tag;
                // The eastern header is found by its own tag, "table_eastern_astrology".
                if (!string.IsNullOrEmpty(t) && t == "table_eastern_astrology")
                {
                    // The header's grid layout parameters, edited and then reassigned below.
                    var layout = (GridLayout.LayoutParams)view.LayoutParameters;
                    // A header not measured yet reports height 0 and keeps its original height
                    // setting.
                    if (view.Height > 0) layout.Height = view.Height;
                    // The top margin is copied to all four sides.
                    layout.SetMargins(layout.TopMargin, layout.TopMargin, layout.TopMargin, layout.TopMargin);
                    // 80% of the current screen width in pixels, truncated to int. For example,
                    // 720 px gives 576.
                    int spWidth = (int)(this.Resources.DisplayMetrics.WidthPixels * .8);
                    // Collapsed state takes the wide fixed header width.
                    if (!isActivedEasternAstrology)
                        layout.Width = spWidth;
                    else
                    {
                        // Expanded state: width 0 lets the grid size the header again.
                        layout.Width = 0;
                        // Half the top margin, truncated, becomes the bottom margin.
                        layout.BottomMargin = layout.TopMargin / 2;
                    }
                    // Reassigning applies the edited parameters and triggers a relayout.
                    view.LayoutParameters = layout;
                }
                else if (!(view is ImageView))
                    view.Visibility = isActivedEasternAstrology ? ViewStates.Visible : ViewStates.Gone;
            }
            // Tints the eastern button to match the state just applied.
            img.SetColorFilter(new Android.Graphics.Color(isActivedEasternAstrology ? activatedColor : deactivatedColor));
            // Flips the Tag so the next tap reverses this one.
            img.Tag = !isActivedEasternAstrology;

            // Persists the flags. The other three fields must already hold their current values,
            // or their saved state would change too.
            DataAccess.Instance.InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(this.personInfo.Id, this.isActivedWesternAstrology, this.isActivedChineseAstrology, this.isActivedEasternAstrology, this.isActivedPersonNotes);
        }
        /// <summary>
        /// The notes section is a single WebView, so it toggles only that view instead of walking a
        /// table's children.
        /// </summary>
        private void PersonNotes_ShowHideBtnClick(object sender, View v)
        {
            // Only ImageView senders are handled, as in the table handlers.
            if (v is not ImageView img)
                return;
            // The notes state for this tap, read from the button's Tag.
            this.isActivedPersonNotes = (bool)img.Tag;
            // Only the WebView changes. The button itself stays on screen so the notes can be
            // opened again.
            this.webViewNotes.Visibility = isActivedPersonNotes ? ViewStates.Visible : ViewStates.Gone;
            // Same tinting rule as the table buttons.
            img.SetColorFilter(new Android.Graphics.Color(isActivedPersonNotes ? activatedColor : deactivatedColor));
            // Stores the opposite state for the next tap.
            img.Tag = !isActivedPersonNotes;
            // Saves the four flags together, with the notes flag updated.
            DataAccess.Instance.InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(this.personInfo.Id, this.isActivedWesternAstrology, this.isActivedChineseAstrology, this.isActivedEasternAstrology, this.isActivedPersonNotes);
        }
        /// <summary>
        /// JavaScript must stay enabled, because InjectCSS styles the notes page through a
        /// javascript: URL.
        /// </summary>
        private void InitWebView()
        {
            // JavaScript is needed for the javascript: URL in InjectCSS.
            webViewNotes.Settings.JavaScriptEnabled = true;
            // A fresh client per WebView. It raises OnPageFinishedEvent once per finished load.
            var client = new CustomWebViewClient();
            // The stylesheet is injected after every page finishes loading. Notes HTML loaded with
            // LoadDataWithBaseURL has no stylesheet of its own.
            client.OnPageFinishedEvent += (s, e) =>
            {
                // WebViewClient callbacks arrive on the UI thread, so InjectCSS can call LoadUrl
                // on the WebView from here.
                InjectCSS();
            };
            // With this client, links in the notes open inside this WebView, because
            // ShouldOverrideUrlLoading returns the base result.
            webViewNotes.SetWebViewClient(client);
        }
        /// <summary>
        /// Reads the bundled stylesheet asset and appends it to the page head as a style element.
        /// Any failure, such as a missing asset, is swallowed, and the notes are shown unstyled.
        /// </summary>
        private void InjectCSS()
        {
            // Any exception in reading, encoding or LoadUrl ends the method quietly, so the page
            // stays as loaded.
            try
            {
                // Holds the whole stylesheet text, read from the assets.
                string cssContent;
                // The asset path is relative to the assets root of the app package. The using
                // block closes the stream once the text has been read.
                using (var reader = new System.IO.StreamReader(activity.Assets.Open("bootstrap/bootstrap.css")))
                {
                    // The file is read in one piece. The script appends it to the page as one
                    // style block.
                    cssContent = reader.ReadToEnd();
                }

                // Base64 keeps quotes and line breaks in the CSS from breaking the JavaScript
                // string literal, and window.atob decodes it in the page. ASCII encoding turns any
                // non-ASCII character in the CSS into '?'.
                var encoded = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(cssContent));
                // A javascript: URL runs the script inside the current page instead of navigating.
                // The script finds the first head element and appends a style element whose text
                // is the decoded CSS.
                webViewNotes.LoadUrl("javascript:(function() {" +
                                                "var parent = document.getElementsByTagName('head').item(0);" +
                                                "var style = document.createElement('style');" +
                                                "style.type = 'text/css';" +
                                                "style.innerHTML = window.atob('" + encoded + "');" +
                                                "parent.appendChild(style)" +
                                            "})()");
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Registers the views of each zodiac row under its ayanamsa flag. Dictionary.Add throws if
        /// the same flag is added twice.
        /// </summary>
        private void InitAyamansaTable(View view)
        {
            // The constellation views are found here, alongside the dictionary rows, because they
            // belong to the same table in the layout.
            txtAstronomicalZSignSun = view.FindViewById<TextView>(Resource.Id.txtAstronomicalZSignSun);
            // Moon constellation name view.
            txtAstronomicalZSignMoon = view.FindViewById<TextView>(Resource.Id.txtAstronomicalZSignMoon);
            // Sun constellation image view.
            imgAstronomicalZSignSun = view.FindViewById<ImageView>(Resource.Id.imgAstronomicalZSignSun);
            // Moon constellation image view.
            imgAstronomicalZSignMoon = view.FindViewById<ImageView>(Resource.Id.imgAstronomicalZSignMoon);

            // The tropical row has no ayanamsa value cell, so its AyamansaValue is null.
            // CalculateZodiacSign never sets that field for TROPICAL.
            ayamansaViews.Add(AyanamsaFlags.TROPICAL, new AyamansaViews(
                 null,
                 view.FindViewById<ImageView>(Resource.Id.imgzSignTropicalSun),
                 view.FindViewById<TextView>(Resource.Id.txtzSignTropicalSun),
                 view.FindViewById<ImageView>(Resource.Id.imgzSignTropicalMoon),
                 view.FindViewById<TextView>(Resource.Id.txtzSignTropicalMoon)));

            // Each AyamansaViews gets five views in this order, matching the id names: ayanamsa
            // value text, Sun image, Sun name, Moon image, Moon name. CalculateZodiacSign reads
            // them back as AyamansaValue, SunZSignImage, SunZSignName, MoonZSignImage and
            // MoonZSignName.
            ayamansaViews.Add(AyanamsaFlags.BABYL_KUGLER1, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueKugler1),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler1Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler1Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler1Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler1Moon)));
            // The three KUGLER rows use ids numbered the same way as their flags.
            ayamansaViews.Add(AyanamsaFlags.BABYL_KUGLER2, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueKugler2),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler2Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler2Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler2Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler2Moon)));
            // FindViewById returns null for an id that is not in this layout. The entry is still
            // added, and the problem only shows when CalculateZodiacSign writes to that view.
            ayamansaViews.Add(AyanamsaFlags.BABYL_KUGLER3, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueKugler3),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler3Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler3Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKugler3Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignKugler3Moon)));

            // BABYL_HUBER is bound to the Huber ids.
            ayamansaViews.Add(AyanamsaFlags.BABYL_HUBER, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueHuber),
                view.FindViewById<ImageView>(Resource.Id.imgzSignHuberSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignHuberSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignHuberMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignHuberMoon)));
            // BABYL_ETPSC is bound to the Etpsc ids.
            ayamansaViews.Add(AyanamsaFlags.BABYL_ETPSC, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueEtpsc),
                view.FindViewById<ImageView>(Resource.Id.imgzSignEtpscSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignEtpscSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignEtpscMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignEtpscMoon)));
            // FAGAN_BRADLEY is bound to the FaganBradley ids.
            ayamansaViews.Add(AyanamsaFlags.FAGAN_BRADLEY, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueFaganBradley),
                view.FindViewById<ImageView>(Resource.Id.imgzSignFaganBradleySun),
                view.FindViewById<TextView>(Resource.Id.txtzSignFaganBradleySun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignFaganBradleyMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignFaganBradleyMoon)));
            // ALDEBARAN_15TAU is bound to the ids named AldebaranAntares.
            ayamansaViews.Add(AyanamsaFlags.ALDEBARAN_15TAU, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueAldebaranAntares),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAldebaranAntaresSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignAldebaranAntaresSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAldebaranAntaresMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignAldebaranAntaresMoon)));
            // BABYL_BRITTON is bound to the BabylonianBritton ids.
            ayamansaViews.Add(AyanamsaFlags.BABYL_BRITTON, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueBabylonianBritton),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBabylonianBrittonSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignBabylonianBrittonSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBabylonianBrittonMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignBabylonianBrittonMoon)));
            // VETTIUS_VALENS is bound to ids that carry a Babylonian prefix:
            // BabylonianVettiusValens.
            ayamansaViews.Add(AyanamsaFlags.VETTIUS_VALENS, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueBabylonianVettiusValens),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBabylonianVettiusValensSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignBabylonianVettiusValensSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBabylonianVettiusValensMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignBabylonianVettiusValensMoon)));
            // HIPPARCHOS is bound to the ids named HipparchosValens.
            ayamansaViews.Add(AyanamsaFlags.HIPPARCHOS, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueHipparchosValens),
                view.FindViewById<ImageView>(Resource.Id.imgzSignHipparchosValensSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignHipparchosValensSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignHipparchosValensMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignHipparchosValensMoon)));
            // USHASHASHI is bound to the ids named DhruvaUsha.
            ayamansaViews.Add(AyanamsaFlags.USHASHASHI, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueDhruvaUsha),
                view.FindViewById<ImageView>(Resource.Id.imgzSignDhruvaUshaSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignDhruvaUshaSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignDhruvaUshaMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignDhruvaUshaMoon)));

            // SASSANIAN is bound to the Sassanian ids.
            ayamansaViews.Add(AyanamsaFlags.SASSANIAN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSassanian),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSassanianSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSassanianSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSassanianMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSassanianMoon)));

            // The flag names and layout ids do not match one to one. LAHIRI_STANDARD is bound to
            // the LahiriOriginal views and LAHIRI_ORIGINAL to the LahiriStandard views, so keep
            // the pairs as written when editing the layout.
            ayamansaViews.Add(AyanamsaFlags.LAHIRI_STANDARD, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueLahiriOriginal),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriOriginalSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriOriginalSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriOriginalMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriOriginalMoon)));
            // LAHIRI_1940 is bound to the ids named LahiriICRC.
            ayamansaViews.Add(AyanamsaFlags.LAHIRI_1940, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueLahiriICRC),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriICRCSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriICRCSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriICRCMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriICRCMoon)));
            // LAHIRI_1980 is bound to the Lahiri1980 ids.
            ayamansaViews.Add(AyanamsaFlags.LAHIRI_1980, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueLahiri1980),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiri1980Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiri1980Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiri1980Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiri1980Moon)));
            // Second half of the swapped Lahiri pair described above.
            ayamansaViews.Add(AyanamsaFlags.LAHIRI_ORIGINAL, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueLahiriStandard),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriStandardSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriStandardSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignLahiriStandardMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignLahiriStandardMoon)));

            // TRUE_CHITRAPAKSHA is bound to the ids named TrueCitra.
            ayamansaViews.Add(AyanamsaFlags.TRUE_CHITRAPAKSHA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueTrueCitra),
                view.FindViewById<ImageView>(Resource.Id.imgzSignTrueCitraSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignTrueCitraSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignTrueCitraMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignTrueCitraMoon)));

            // KRISHNAMURTI_SENTHILATHIBAN has ids of its own, separate from the plain KRISHNAMURTI
            // row below.
            ayamansaViews.Add(AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueKrishnamurtiSenthilathiban),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKrishnamurtiSenthilathibanSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignKrishnamurtiSenthilathibanSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKrishnamurtiSenthilathibanMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignKrishnamurtiSenthilathibanMoon)));
            // KRISHNAMURTI is bound to the Krishnamurti ids.
            ayamansaViews.Add(AyanamsaFlags.KRISHNAMURTI, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueKrishnamurti),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKrishnamurtiSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignKrishnamurtiSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignKrishnamurtiMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignKrishnamurtiMoon)));

            // RAMAN is bound to the Raman ids.
            ayamansaViews.Add(AyanamsaFlags.RAMAN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueRaman),
                view.FindViewById<ImageView>(Resource.Id.imgzSignRamanSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignRamanSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignRamanMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignRamanMoon)));
            // YUKTESHWAR is bound to the Yukteshwar ids.
            ayamansaViews.Add(AyanamsaFlags.YUKTESHWAR, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueYukteshwar),
                view.FindViewById<ImageView>(Resource.Id.imgzSignYukteshwarSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignYukteshwarSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignYukteshwarMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignYukteshwarMoon)));
            // JN_BHASIN is bound to the ids named Bhasin.
            ayamansaViews.Add(AyanamsaFlags.JN_BHASIN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueBhasin),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBhasinSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignBhasinSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignBhasinMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignBhasinMoon)));

            // SURYASIDDHANTA_MSUN is bound to the Suryasiddhanta ids that have no number.
            ayamansaViews.Add(AyanamsaFlags.SURYASIDDHANTA_MSUN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSuryasiddhanta),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaMoon)));
            // SURYASIDDHANTA is bound to the ids ending in 499.
            ayamansaViews.Add(AyanamsaFlags.SURYASIDDHANTA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSuryasiddhanta499),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhanta499Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhanta499Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhanta499Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhanta499Moon)));

            // ARYABHATA_MSUN is bound to the ids ending in 522.
            ayamansaViews.Add(AyanamsaFlags.ARYABHATA_MSUN, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueAryabhata522),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAryabhata522Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignAryabhata522Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAryabhata522Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignAryabhata522Moon)));
            // ARYABHATA is bound to the ids ending in 499.
            ayamansaViews.Add(AyanamsaFlags.ARYABHATA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueAryabhata499),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAryabhata499Sun),
                view.FindViewById<TextView>(Resource.Id.txtzSignAryabhata499Sun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignAryabhata499Moon),
                view.FindViewById<TextView>(Resource.Id.txtzSignAryabhata499Moon)));

            // SURYASIDDHANTA_REVATI is bound to the SuryasiddhantaRevati ids.
            ayamansaViews.Add(AyanamsaFlags.SURYASIDDHANTA_REVATI, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSuryasiddhantaRevati),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaRevatiSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaRevatiSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaRevatiMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaRevatiMoon)));
            // SURYASIDDHANTA_CITRA is bound to the SuryasiddhantaCitra ids.
            ayamansaViews.Add(AyanamsaFlags.SURYASIDDHANTA_CITRA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSuryasiddhantaCitra),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaCitraSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaCitraSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSuryasiddhantaCitraMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSuryasiddhantaCitraMoon)));

            // TRUE_PUSHYA_PAKSHA is bound to the TruePushyaPaksha ids.
            ayamansaViews.Add(AyanamsaFlags.TRUE_PUSHYA_PAKSHA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueTruePushyaPaksha),
                view.FindViewById<ImageView>(Resource.Id.imgzSignTruePushyaPakshaSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignTruePushyaPakshaSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignTruePushyaPakshaMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignTruePushyaPakshaMoon)));

            // GALACTIC_SKYDRAM is bound to the ids named Skydram.
            ayamansaViews.Add(AyanamsaFlags.GALACTIC_SKYDRAM, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueSkydram),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSkydramSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSkydramSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSkydramMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignSkydramMoon)));
            // GALACTIC_FIORENZA is bound to the ids named Fiorenza.
            ayamansaViews.Add(AyanamsaFlags.GALACTIC_FIORENZA, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueFiorenza),
                view.FindViewById<ImageView>(Resource.Id.imgzSignFiorenzaSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignFiorenzaSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignFiorenzaMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignFiorenzaMoon)));

            // DJWHAL_KHUL is bound to the DjwhalKhul ids.
            ayamansaViews.Add(AyanamsaFlags.DJWHAL_KHUL, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValueDjwhalKhul),
                view.FindViewById<ImageView>(Resource.Id.imgzSignDjwhalKhulSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignDjwhalKhulSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignDjwhalKhulMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignDjwhalKhulMoon)));

            // DELUCE uses the layout ids that carry no system name.
            ayamansaViews.Add(AyanamsaFlags.DELUCE, new AyamansaViews(
                view.FindViewById<TextView>(Resource.Id.txtAyamansaValue),
                view.FindViewById<ImageView>(Resource.Id.imgzSignSun),
                view.FindViewById<TextView>(Resource.Id.txtzSignSun),
                view.FindViewById<ImageView>(Resource.Id.imgzSignMoon),
                view.FindViewById<TextView>(Resource.Id.txtzSignMoon)));
        }
        public void OnRotationChanged(double radians)
        {
            UpdateUi();
        }
        public void OnScrollStateChanged(int state)
        {
        }
        /// <summary>
        /// Runs after OnCreateView has returned the view and before OnResume.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The base call keeps the fragment's default handling of the newly created view.
            base.OnViewCreated(view, savedInstanceState);
            // UpdateUi has an empty body, so this call currently changes nothing. The data is
            // filled in OnResume.
            UpdateUi();
        }
        /// <summary>
        /// Обновление UI
        /// </summary>
        private void UpdateUi()
        {

        }
        //функции выполняемые при закрытии фрагмента
        public override void OnDestroy()
        {
            // Gives the shared toolbar back a menu-style navigation listener when this screen goes
            // away.
            if (mToolbar != null)
                mToolbar.SetNavigationOnClickListener(new MenuClickListener(activity));
            // The base call comes after the toolbar listener is replaced, while the activity
            // reference is still held.
            base.OnDestroy();
        }
        /// <summary>
        /// Runs on every resume, so returning to the screen recomputes all sections, including the
        /// age against the new current time. The steps run in order. SetTablesVisibility runs on
        /// the UI thread, and each Calculate method runs on a pool thread and posts its view
        /// updates back through RunOnUiThread.
        /// </summary>
        public override async void OnResume()
        {
            // The base call comes first. Because the method is async void, an exception in any
            // awaited step is raised on the UI synchronization context and not returned to a
            // caller.
            base.OnResume();
            // Runs on the UI thread, because the handlers it calls change views directly. Awaiting
            // its completed task continues at once without a thread switch.
            await SetTablesVisibility(personInfo.Id);
            // Each Task.Run is awaited before the next one starts, so the steps never overlap.
            // After each await the method continues on the UI thread.
            await Task.Run(() => CalculateAge(personInfo));
            // Computed after the age, and independent of it.
            await Task.Run(() => CalculateAntiBirthday(personInfo));
            // Uses the stored birth coordinates and zone.
            await Task.Run(() => CalculateLunarDay(personInfo));
            // Also makes four_pillars_table visible at the end of its UI post.
            await Task.Run(() => CalculatePillarsOfDestiny(personInfo));
            // The longest step: two library calls per ayanamsa system, plus the tropical and
            // constellation lookups.
            await Task.Run(() => CalculateZodiacSign(personInfo));
            // Runs last, so the notes visibility it sets uses the flag that SetTablesVisibility
            // loaded at the start of this resume.
            await Task.Run(() => GetUserNotes(personInfo));
        }
        /// <summary>
        /// Loads this person's saved section flags. Each section saved as hidden is collapsed by
        /// setting its button Tag to false and running the tap handler. Sections saved as shown
        /// keep their expanded layout and the Tag false set in OnCreateView.
        /// </summary>
        private Task SetTablesVisibility(int personId)
        {
            // sps is used right away, so this method needs the call to return an object for every
            // person id.
            PersonDescriptionSettings sps = DataAccess.Instance.GetPersonDescriptionSettingFromUserDatabase(personId);
            // All four fields are set before any handler runs, so each handler's save writes the
            // loaded values for the other three sections.
            this.isActivedWesternAstrology = sps.IsShowWesternAstrologyDescription;
            this.isActivedChineseAstrology = sps.IsShowChineseAstrologyDescription;
            this.isActivedEasternAstrology = sps.IsShowEasternAstrologyDescription;
            this.isActivedPersonNotes = sps.IsShowCustomNotes;

            // Only a hidden flag needs work. Example: western saved false and the others true
            // gives Tag false, the handler collapses the grid, and the same four values are
            // written back.
            if (sps.IsShowWesternAstrologyDescription == false)
            {
                // On a later resume the Tag may be true after an earlier collapse. Setting it back
                // to false makes the replay collapse again instead of expanding.
                this.westernAstrologyShowHideBtn.Tag = sps.IsShowWesternAstrologyDescription;
                // The fragment is passed as sender. The handler does not read sender.
                this.WesternAstrology_ShowHideBtnClick(this, this.westernAstrologyShowHideBtn);
            }
            // The Chinese table is replayed the same way as the western one.
            if (sps.IsShowChineseAstrologyDescription == false)
            {
                // Assigns false, the value that makes the handler collapse.
                this.chineseAstrologyShowHideBtn.Tag = sps.IsShowChineseAstrologyDescription;
                // Collapses four_pillars_table and saves the loaded flags.
                this.ChineseAstrology_ShowHideBtnClick(this, this.chineseAstrologyShowHideBtn);
            }
            // Eastern table replay.
            if (sps.IsShowEasternAstrologyDescription == false)
            {
                // false in the Tag means the call below collapses.
                this.easternAstrologyShowHideBtn.Tag = sps.IsShowEasternAstrologyDescription;
                // Collapses the eastern grid and saves again.
                this.EasternAstrology_ShowHideBtnClick(this, this.easternAstrologyShowHideBtn);
            }
            // Notes replay. The WebView is hidden even before any notes have been loaded into it.
            if (sps.IsShowCustomNotes == false)
            {
                // Resets the Tag to false before the handler runs.
                this.personNotesShowHideBtn.Tag = sps.IsShowCustomNotes;
                // Hides the WebView. GetUserNotes later applies the same flag again when it loads
                // notes.
                this.PersonNotes_ShowHideBtnClick(this, this.personNotesShowHideBtn);
            }
            // The work is synchronous. The Task return only lets OnResume await it like the other
            // steps.
            return Task.CompletedTask;
        }
        //расчет возвраста человека
        private void CalculateAge(PersonInfo person)
        {
            // The birth moment is taken as local standard time in the person's saved time zone and
            // converted to UT. The seconds are fixed at 1, and the Gregorian flag follows the
            // birth date.
            AADate gm = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, AADate.AfterPapalReform(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day));
            // TimeZone is a double, so half-hour zones such as 5.5 pass through without rounding.
            double timeZone = person.TimeZone;
            // Julian() gives the Julian day of the local birth moment, and UniversalFromStandard
            // applies the person's zone to reach UT.
            double timeJD_UTC = AADate.UniversalFromStandard(gm.Julian(), timeZone);

            // Read once, so the age, the next birthday and the milestone countdowns all measure
            // from the same instant.
            var now = DateTime.Now;
            // The current date is always Gregorian, hence the literal true.
            AADate gmNow = new AADate(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, true);
            // The current moment uses the device's current UTC offset, daylight saving included,
            // so both ends of the difference are in UT.
            var offsetNow = TimeZoneInfo.Local.GetUtcOffset(now);
            // TotalMinutes / 60.0 keeps fractional zones. For example, +5:30 gives 330 / 60 = 5.5.
            double timeZoneNow = offsetNow.TotalMinutes / 60.0;
            // The current moment in UT, on the same scale as timeJD_UTC.
            double timeJD_UTC_now = AADate.UniversalFromStandard(gmNow.Julian(), timeZoneNow);

            // Both UT Julian days are turned back into calendar dates so FractionalYear, Month,
            // Day and DaysInMonth can be read.
            AADate timeUTC = new AADate(timeJD_UTC, AADate.AfterPapalReform(timeJD_UTC));
            // The Gregorian flag for now is chosen from the Julian day, the same way as for the
            // birth moment.
            AADate timeUTCNow = new AADate(timeJD_UTC_now, AADate.AfterPapalReform(timeJD_UTC_now));

            // The age comes from the difference of fractional years and is split by truncation.
            // For example, 30.55 years gives 30 years. The remainder 0.55 × 12 = 6.6 gives 6
            // months. Then 0.6 × 31, for a 31-day current month, gives 18.6, so 18 days. The
            // remainder 0.6 × 24 = 14.4 gives 14 hours, and 0.4 × 60 gives 24 minutes.
            double yearsDifference = timeUTCNow.FractionalYear() - timeUTC.FractionalYear();
            // Whole years, the integer part of the difference.
            int yearsAge = (int)Math.Truncate(yearsDifference);

            // The fractional part of the years, scaled to months.
            double monthsDifference = (yearsDifference - yearsAge) * 12;
            // Whole months, the integer part.
            int monthsAge = (int)Math.Truncate(monthsDifference);

            // Days are scaled by the length of the current month, not the month of birth.
            double daysInMonthInDifference = (monthsDifference - monthsAge) * timeUTCNow.DaysInMonth();
            int daysAge = (int)Math.Truncate(daysInMonthInDifference);

            // The fractional day, scaled to hours.
            double hoursInDifference = (daysInMonthInDifference - daysAge) * 24;
            // Whole hours.
            int hoursAge = (int)Math.Truncate(hoursInDifference);

            // Minutes, from the fractional hour times 60, truncated.
            int minutesAge = (int)Math.Truncate((hoursInDifference - hoursAge) * 60);
            // The whole text is built here. Each number is followed by a word that
            // DeclensionGenerator picks, for that count, from the three strings passed to it.
            StringBuilder sb = new StringBuilder();

            // Whole days between the two UT Julian dates, truncated toward zero.
            var daysCountDiff = (int)(timeUTCNow.Julian() - timeUTC.Julian());
            // The years part is left out for people under one year old. Months are shown whenever
            // years or months are non-zero, so a 1-year-0-month age still prints "0 months".
            if (yearsAge > 0)
                sb.AppendFormat("{0} {1} ", yearsAge, DeclensionGenerator.Generate(yearsAge,
                    activity.GetString(Resource.String.years_1),
                    activity.GetString(Resource.String.years_234),
                    activity.GetString(Resource.String.years_5)));
            // Months are added whenever there is at least one year or month.
            if (yearsAge > 0 || monthsAge > 0)
                sb.AppendFormat("{0} {1} ", monthsAge, DeclensionGenerator.Generate(monthsAge,
                    activity.GetString(Resource.String.months_1),
                    activity.GetString(Resource.String.months_234),
                    activity.GetString(Resource.String.months_5)));
            // Days are always added, even 0, so the first line of the text is never empty.
            sb.AppendFormat("{0} {1} ", daysAge, DeclensionGenerator.Generate(daysAge,
                    activity.GetString(Resource.String.days_1),
                    activity.GetString(Resource.String.days_234),
                    activity.GetString(Resource.String.days_5)));
            // Hours and minutes are meaningless without a birth time, so they are shown only when
            // it is known.
            if (!person.IsBirthTimeUnknown)
            {
                // Hours, with the word form picked for that count.
                sb.AppendFormat("{0} {1} ", hoursAge, DeclensionGenerator.Generate(hoursAge,
                    activity.GetString(Resource.String.hours_1),
                    activity.GetString(Resource.String.hours_234),
                    activity.GetString(Resource.String.hours_5)));
                // Minutes, with the word form picked for that count.
                sb.AppendFormat("{0} {1} ", minutesAge, DeclensionGenerator.Generate(minutesAge,
                    activity.GetString(Resource.String.minutes_1),
                    activity.GetString(Resource.String.minutes_234),
                    activity.GetString(Resource.String.minutes_5)));
            }
            // The total count in days is added in brackets only once the age reaches a month.
            // Below that, the days figure above already says it.
            if (yearsAge > 0 || monthsAge > 0)
                sb.AppendFormat("\n({0} {1})", daysCountDiff, DeclensionGenerator.Generate(daysCountDiff,
                    activity.GetString(Resource.String.days_1),
                    activity.GetString(Resource.String.days_234),
                    activity.GetString(Resource.String.days_5)));


            // The next birthday is this year's anniversary of the UT birth month, day and time. If
            // that moment has passed, the same date next year is used. A birthday later today
            // still counts as this year's.
            AADate upcomingBirthDay = new AADate();
            // Set overwrites this AADate in place. The Gregorian flag comes from the birth Julian
            // day, not from the target year.
            upcomingBirthDay.Set(now.Year, timeUTC.Month(), timeUTC.Day(), timeUTC.Hour(), timeUTC.Minute(), 1, AADate.AfterPapalReform(timeUTC.Julian()));
            // The comparison is in UT Julian days. Example: birthday 10 March, now 20 May 2024, so
            // 10 March 2024 is earlier and 10 March 2025 is used.
            if (upcomingBirthDay.Julian() < timeUTCNow.Julian())
                upcomingBirthDay.Set(now.Year + 1, timeUTC.Month(), timeUTC.Day(), timeUTC.Hour(), timeUTC.Minute(), 1, AADate.AfterPapalReform(timeUTC.Julian()));

            // Truncated toward zero. For example, 12.7 days left gives 12.
            var dayCountToBD_daysDiff = (int)(upcomingBirthDay.Julian() - timeUTCNow.Julian());
            // The age the person turns on that birthday. For example, born 1990 with the next
            // birthday in 2025 gives 35.
            var dayCountToBD_yearsDiff = (int)(upcomingBirthDay.Year() - timeUTC.Year());
            // Word form for the age reached on the next birthday.
            string strDaysYear = DeclensionGenerator.Generate(dayCountToBD_yearsDiff,
                activity.GetString(Resource.String.years_1),
                activity.GetString(Resource.String.years_234),
                activity.GetString(Resource.String.years_5));
            // Word form for the number of days left.
            string strDaysDiff = DeclensionGenerator.Generate(dayCountToBD_daysDiff,
                    activity.GetString(Resource.String.days_1),
                    activity.GetString(Resource.String.days_234),
                    activity.GetString(Resource.String.days_5));
            // \n\n puts one blank line between the age block and the countdown block. The resource
            // receives age, word, days, word.
            sb.AppendFormat("\n\n{0}",
                activity.GetString(Resource.String.dayCountToBirthDay_Full, dayCountToBD_yearsDiff, strDaysYear, dayCountToBD_daysDiff, strDaysDiff));

            // Countdowns to round ages. A milestone is skipped when it is already past (yearsAge
            // above it) or when it is the next birthday, which the line above already covers.
            foreach (var item in new int[] { 25, 50, 75, 100 })
            {
                // Example: yearsAge 34 turning 35 skips 25, since 34 is above it, and lists 50, 75
                // and 100. yearsAge 24 turning 25 skips 25 through the second test.
                if (yearsAge <= item && dayCountToBD_yearsDiff != item)
                {
                    // upcomingBirthDay is overwritten here. Its earlier value has already gone
                    // into the text above, so that line does not change.
                    upcomingBirthDay.Set(timeUTC.Year() + item, timeUTC.Month(), timeUTC.Day(), timeUTC.Hour(), timeUTC.Minute(), 1, AADate.AfterPapalReform(timeUTC.Julian()));
                    // Days from now to this milestone, truncated toward zero.
                    var dayCountToBD_daysDiff1 = (int)(upcomingBirthDay.Julian() - timeUTCNow.Julian());
                    // A negative day count can still occur when yearsAge equals the milestone.
                    // Those lines are dropped.
                    if (dayCountToBD_daysDiff1 >= 0)
                    {
                        // Word form for the milestone age.
                        string strDaysYear1 = DeclensionGenerator.Generate(item,
                        activity.GetString(Resource.String.years_1),
                        activity.GetString(Resource.String.years_234),
                        activity.GetString(Resource.String.years_5));
                        // Word form for the days until the milestone.
                        string strDaysDiff1 = DeclensionGenerator.Generate(dayCountToBD_daysDiff1,
                                activity.GetString(Resource.String.days_1),
                                activity.GetString(Resource.String.days_234),
                                activity.GetString(Resource.String.days_5));
                        // Same resource as the next-birthday line, with the milestone in place of
                        // the next age.
                        string strDayCountToBirthDay_Full = activity.GetString(Resource.String.dayCountToBirthDay_Full, item, strDaysYear1, dayCountToBD_daysDiff1, strDaysDiff1);
                        // A single \n, so milestone lines follow right under the main countdown.
                        sb.AppendFormat("\n{0}", strDayCountToBirthDay_Full);
                    }
                }
            }
            // StringBuilder is not a view object, so the text is built on the worker thread and
            // only the assignment is posted to the UI thread.
            activity.RunOnUiThread(() => { txtAge.Text = $"{sb}"; });
        }
        //расчет Антиденьрождения
        private void CalculateAntiBirthday(PersonInfo person)
        {
            // Here the birth date is read as Gregorian whatever the year, with seconds fixed at 1.
            AADate aaBg = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, true);
            // The person's own zone, used only to reach UT.
            double timeZone = person.TimeZone;
            //conver from standart to universal
            double timeUtc = AADate.UniversalFromStandard(aaBg.Julian(), timeZone);
            // The solar position needs Terrestrial Time, so the UT moment is converted with UTC2TT
            // first. The result found by SolarLongitudeAfter is converted back with TT2UTC.
            double sLon_birthday = AASun.ApparentEclipticLongitude(DynamicalTime.UTC2TT(timeUtc), false);
            // The search starts at this year's calendar birthday, so the result is the first
            // opposite-longitude moment after it, which may fall in the next calendar year.
            AADate timeLocalThisYear = new AADate(DateTime.Now.Year, aaBg.Month(), aaBg.Day(), true);
            //convert from universal to standart
            double anti_birthday_ts = DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(CoordinateTransformation.MapTo0To360Range(sLon_birthday + 180), timeLocalThisYear.Julian()));
            //convert from standart to local time
            var ll1 = new AADate(anti_birthday_ts, true);
            // The UT result is copied into a DateTime only to ask for the device offset. Its Kind
            // is Unspecified, which TimeZoneInfo.Local reads as local time, so the offset is a
            // first estimate, and Second is truncated to an int.
            var date_ut = new DateTime(
                (int)ll1.Year(),
                (int)ll1.Month(),
                (int)ll1.Day(),
                (int)ll1.Hour(),
                (int)ll1.Minute(),
                (int)ll1.Second());
            // First guess of the device offset, taken at the UT date of the event.
            var offset = TimeZoneInfo.Local.GetUtcOffset(date_ut);
            // For example, +3:00 gives 3.0.
            double offsetHours = offset.TotalMinutes / 60.0;
            // StandardFromUniversal shifts the UT Julian day by the device offset to get
            // device-local time.
            AADate antibirthday_st = new AADate(AADate.StandardFromUniversal(anti_birthday_ts, offsetHours), true);
            // Local date and time of the anti-birthday, used for the second offset check and for
            // display.
            var date_st = new DateTime(
                (int)antibirthday_st.Year(),
                (int)antibirthday_st.Month(),
                (int)antibirthday_st.Day(),
                (int)antibirthday_st.Hour(),
                (int)antibirthday_st.Minute(),
                (int)antibirthday_st.Second());
            // The offset is checked again at the resulting local date. If daylight saving differs
            // between the two dates, the local time is shifted by the difference. For example, +2
            // h against +3 h moves the time one hour later.
            var offsetInFuture_st = TimeZoneInfo.Local.GetUtcOffset(date_st);

            // When both offsets agree, date_st is already final.
            if (offset != offsetInFuture_st)
            {
                // Example: first offset 180 min and second 120 min give difference 60, and
                // AddMinutes(-60) moves the time one hour earlier.
                var difference = offset.TotalMinutes - offsetInFuture_st.TotalMinutes;
                // DateTime arithmetic returns a new value, so the result is assigned back.
                date_st = date_st.AddMinutes(-difference);
            }
            //вывод результата на экран
            activity.RunOnUiThread(() => {
                // Without a birth time only the date is shown, because the time of the event
                // depends on the birth hour. The GMT suffix shows the offset in force on the
                // anti-birthday.
                txtAntibirthday.Text = person.IsBirthTimeUnknown ?
                MyDateTime.GetStringDate(date_st) ?? "" :
                MyDateTime.GetStringDate(date_st) + " " + MyDateTime.GetStringTime(date_st) + ", GMT " + ExtMethods.UTC_To_String(offsetInFuture_st.TotalHours);
            });
        }
        //расчет лунного дня
        private void CalculateLunarDay(PersonInfo person)
        {
            // Birth moment as a Gregorian date in the person's zone.
            AADate aaBg = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, true);
            // Used again below to convert the start and end of the lunar day back from UT.
            double timeZone = person.TimeZone;

            // LunarDays works from the UT Julian day of birth.
            double timeUtc = AADate.UniversalFromStandard(aaBg.Julian(), timeZone);
            // The longitude is passed with its sign flipped, so LunarDays.GetLunarDay receives the
            // value with the opposite sign to the stored east-positive longitude.
            LunarDays.LunarDay lunarDayInfo = LunarDays.GetLunarDay(timeUtc, person.Longitude * -1, person.Latitude);

            // The start of the lunar day is shifted into the person's own zone, not the device
            // zone, unlike the anti-birthday.
            AADate lunarDayStart_st = new AADate(AADate.StandardFromUniversal(lunarDayInfo.DateOfBegin, person.TimeZone), true);
            // The end of the lunar day, converted the same way.
            AADate lunarDayEnd_st = new AADate(AADate.StandardFromUniversal(lunarDayInfo.DateOfEnd, person.TimeZone), true);
            // Fills the lunar-day string resource with the day number, start, end, the person's
            // zone text and the duration formatted by GeStringDayDuration.
            activity.RunOnUiThread(() => txtLunarDay.Text = activity.GetString(Resource.String.person_was_born_on_lunar_day,
                 lunarDayInfo.Day,
                 MyDateTime.DateJD_To_ShortStringDate(lunarDayStart_st.Julian()),
                 MyDateTime.DateJD_To_ShortStringDate(lunarDayEnd_st.Julian()),
                 person.TimeZone.UTC_To_String(),
                 MyDateTime.GeStringDayDuration(activity.Resources, lunarDayInfo.Duration)));
        }
        /// <summary>
        /// Fills the header (photo, name, birth date and place) and the four pillars from the
        /// stored pillar record for this person.
        /// </summary>
        private void CalculatePillarsOfDestiny(PersonInfo person)
        {
            // These lists are indexed from 0, while Stem, Branch and the cycle positions are
            // numbered from 1, hence every "- 1" below. A value of 0 or above the list length
            // throws.
            var celestialStems = DataAccess.Instance.GetChineseCelestialStems();
            // Fetched on the worker thread, so this database read stays off the UI thread, like
            // the stem list above.
            var animalsNames = DataAccess.Instance.GetChineseMonthesNames();

            // Birth moment as a Gregorian date in the person's zone.
            AADate aaBg = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, true);
            double timeZone = person.TimeZone;
            // timeUtc is used only for the Chinese calendar objects at the end of this method.
            double timeUtc = AADate.UniversalFromStandard(aaBg.Julian(), timeZone);
            // The pillars come from storage, not from timeUtc. The code below reads all four
            // pillars, so a record must exist for this id.
            var fourPillars = DataAccess.Instance.GetFourPillarsOfDestinyByPersonId(person.Id);
            // Each pillar's sexagenary position picks the branch name from animalsNames. The
            // branch image uses the pillar's Branch number instead.
            int yearNamePosition = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(fourPillars.Year);
            // Sexagenary position of the month pillar.
            int monthNamePosition = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(fourPillars.Month);
            // Sexagenary position of the day pillar.
            int dayNamePosition = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(fourPillars.Day);
            // Sexagenary position of the hour pillar. It is computed even when the hour cells are
            // hidden.
            int hourNamePosition = ChineseCalendarCalculation.SexygesimalNamePositionIntoCycle(fourPillars.Hours);
            // Each pillar gets a radial gradient from white at the centre to its stem's colour.
            // The same drawable is shared by the stem cell and the branch cell of that pillar.
            int[] colorsYear = new int[2]{ Color.ParseColor("#FFFFFF"), Color.ParseColor(celestialStems[fourPillars.Year.Stem - 1].CelestialStemHEXColor) };
            // ParseColor throws on a malformed hex string, so every stored stem colour must be a
            // valid Android colour string.
            int[] colorsMonth = new int[2]{ Color.ParseColor("#FFFFFF"), Color.ParseColor(celestialStems[fourPillars.Month.Stem - 1].CelestialStemHEXColor) };
            // The day pillar's stem colour.
            int[] colorsDay = new int[2]{ Color.ParseColor("#FFFFFF"), Color.ParseColor(celestialStems[fourPillars.Day.Stem - 1].CelestialStemHEXColor) };
            // The hour pillar's stem colour.
            int[] colorsHour = new int[2]{ Color.ParseColor("#FFFFFF"), Color.ParseColor(celestialStems[fourPillars.Hours.Stem - 1].CelestialStemHEXColor) };
            // Each pillar has its own drawable, configured like the others apart from its colours.
            GradientDrawable gdYear = new GradientDrawable(
                  GradientDrawable.Orientation.TlBr,
                  colorsYear);
            // Radial type, so the colours spread outward from the centre set below.
            gdYear.SetGradientType(GradientType.RadialGradient);
            // The radius is in pixels, 400 px, so the size of the colour spot depends on screen
            // density.
            gdYear.SetGradientRadius(400f);
            // The centre is a fraction of the drawable bounds, so 0.5, 0.5 puts the white spot in
            // the middle of each cell.
            gdYear.SetGradientCenter(0.5f, 0.5f);
            // Month pillar drawable, set up the same way.
            GradientDrawable gdMonth = new GradientDrawable(
                  GradientDrawable.Orientation.TlBr,
                  colorsMonth);
            gdMonth.SetGradientType(GradientType.RadialGradient);
            // Same 400 px radius as the year pillar.
            gdMonth.SetGradientRadius(400f);
            gdMonth.SetGradientCenter(0.5f, 0.5f);
            // Day pillar drawable.
            GradientDrawable gdDay = new GradientDrawable(
                  GradientDrawable.Orientation.TlBr,
                  colorsDay);
            gdDay.SetGradientType(GradientType.RadialGradient);
            gdDay.SetGradientRadius(400f);
            gdDay.SetGradientCenter(0.5f, 0.5f);
            // Hour pillar drawable. It is built even when the hour cells are hidden.
            GradientDrawable gdHour = new GradientDrawable(
                  GradientDrawable.Orientation.TlBr,
                  colorsHour);
            gdHour.SetGradientType(GradientType.RadialGradient);
            gdHour.SetGradientRadius(400f);
            gdHour.SetGradientCenter(0.5f, 0.5f);

            // The photo is looked up under the app's files directory in "Pictures". If the file is
            // missing, the placeholder image from the layout stays.
            File imgFile = new File((activity.FilesDir.ToString() + "/Pictures/" + personInfo.Photo));
            // All header and pillar view writes go in one post, so they appear together.
            activity.RunOnUiThread(() =>
            {
                // The file check runs on the UI thread, inside the post.
                if (imgFile.Exists())
                {
                    // DecodeFile reads the image at its full stored size. It returns null when the
                    // file cannot be decoded.
                    var myBitmap = BitmapFactory.DecodeFile(imgFile.AbsolutePath);
                    // The decoded bitmap replaces the layout image.
                    profile_image.SetImageBitmap(myBitmap);
                }
                // C# concatenation turns a null name part into an empty string, so a missing name
                // still gives a string with a space.
                txtFullName.Text = personInfo.LastName + " " + personInfo.FirstName;
                // The birth time is shown only when known. The GMT suffix is the person's own time
                // zone, not the device's.
                var birthdayDate = personInfo.IsBirthTimeUnknown ? personInfo.Birthday.ToString("dd MMMM yyyy") : personInfo.Birthday.ToString("dd MMMM yyyy HH:mm");
                // UTC_To_String formats the person's own offset in hours.
                txtBirthDay.Text = birthdayDate + ", GMT " + ExtMethods.UTC_To_String(person.TimeZone);
                // Coordinates use hemisphere letters from their sign: zero and positive values
                // give N/E, negative values give S/W. The locality is appended only when it is not
                // null.
                txtBirthplace.Text = $"{person.Latitude.LocationToString()}{(person.Latitude >= 0 ? "N" : "S")}, " +
                    $"{person.Longitude.LocationToString()}{(person.Longitude >= 0 ? "E" : "W")}" +
                    $"{(person.Locality != null ? ", " + person.Locality : "")}";

                // Stem names use Stem - 1 directly, unlike the branch names below.
                txtCelestialStemYearName.Text = celestialStems[fourPillars.Year.Stem - 1].ElementName;
                // Month stem name.
                txtCelestialStemMonthName.Text = celestialStems[fourPillars.Month.Stem - 1].ElementName;
                // Day stem name.
                txtCelestialStemDayName.Text = celestialStems[fourPillars.Day.Stem - 1].ElementName;
                // Hour stem name, set even when its container is hidden.
                txtCelestialStemHourName.Text = celestialStems[fourPillars.Hours.Stem - 1].ElementName;

                txtEarthlyBranchesYearName.Text = animalsNames[yearNamePosition - 1];
                // Month branch name, found by sexagenary position.
                txtEarthlyBranchesMonthName.Text = animalsNames[monthNamePosition - 1];
                txtEarthlyBranchesDayName.Text = animalsNames[dayNamePosition - 1];
                txtEarthlyBranchesHourName.Text = animalsNames[hourNamePosition - 1];

                // Stem images use the same Stem - 1 index as the names.
                imgCelestialStemYear.SetImageResource(LocalData.CelestianStemsThumbIds[fourPillars.Year.Stem - 1]);
                imgCelestialStemMonth.SetImageResource(LocalData.CelestianStemsThumbIds[fourPillars.Month.Stem - 1]);
                imgCelestialStemDay.SetImageResource(LocalData.CelestianStemsThumbIds[fourPillars.Day.Stem - 1]);
                imgCelestialStemHour.SetImageResource(LocalData.CelestianStemsThumbIds[fourPillars.Hours.Stem - 1]);

                // Branch images use Branch - 1.
                imgEarthlyBranchesYear.SetImageResource(LocalData.TerrestialBranchesThumbIds[fourPillars.Year.Branch - 1]);
                imgEarthlyBranchesMonth.SetImageResource(LocalData.TerrestialBranchesThumbIds[fourPillars.Month.Branch - 1]);
                imgEarthlyBranchesDay.SetImageResource(LocalData.TerrestialBranchesThumbIds[fourPillars.Day.Branch - 1]);
                imgEarthlyBranchesHour.SetImageResource(LocalData.TerrestialBranchesThumbIds[fourPillars.Hours.Branch - 1]);

                // Each drawable object is given to two views, so a later change to one drawable
                // would show in both cells of that pillar.
                celestial_stem_year_container.Background = gdYear;
                celestial_stem_month_container.Background = gdMonth;
                celestial_stem_day_container.Background = gdDay;
                celestial_stem_hour_container.Background = gdHour;

                // Branch cells take the same drawable as the stem cell of their pillar.
                earthly_branches_year_container.Background = gdYear;
                earthly_branches_month_container.Background = gdMonth;
                earthly_branches_day_container.Background = gdDay;
                earthly_branches_hour_container.Background = gdHour;

                // The table is made visible only after all its cells are filled, so a half-filled
                // grid never shows.
                four_pillars_table.Visibility = ViewStates.Visible;
            });

            // The Chinese date is computed from the UT birth moment using the offset
            // ChineseLocation gives for that moment. result is not used by this screen.
            ChineseCalendarCalculation chineseCalendarCalculation = new ChineseCalendarCalculation(
                    new ChineseLocation(timeUtc).TimeZoneOffset);

            // ChineseLuniSolarFromFixed is given the UT Julian day of birth.
            ChineseDate chineseDate = chineseCalendarCalculation.ChineseLuniSolarFromFixed(timeUtc);

            var result = chineseCalendarCalculation.ChineseYearMarriageAugury(chineseDate);
        }


        //расчет знака зодиака
        //расчет знаков зодика
        private void CalculateZodiacSign(PersonInfo person)
        {
            AADate aaBg = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1,
                AADate.AfterPapalReform(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day));
            // The person's zone, used once to reach UT.
            double timeZone = person.TimeZone;
            // Unlike the other calculations, this one uses the Gregorian flag from
            // AfterPapalReform, so birth dates before the calendar reform are read as
            // Julian-calendar dates.
            double julian = AADate.UniversalFromStandard(aaBg.Julian(), timeZone);

            // Тропическое зодиакальное положение на дату
            ZodiacalSignInfo tropicalZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TROPICAL, CelestialBodyEnum.Sun);
            // Each call returns, for one body at this moment, the sign number, the position inside
            // the sign and, for sidereal systems, the ayanamsa offset.
            ZodiacalSignInfo tropicalZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TROPICAL, CelestialBodyEnum.Moon);

            // Signs come back as enum values numbered from 1. They are used below both as 0-based
            // indexes after "- 1" and as Id matches in LocalData.
            int tropical_zSign_s = (byte)tropicalZSignForSun.ZodiacalSign;
            // The cast through byte reads the enum's underlying number.
            int tropical_zSign_m = (byte)tropicalZSignForMoon.ZodiacalSign;

            // Звездное зодиакальное положение на дату (Астрономический и Индийский али Сидеральный зодиак)
            // Астрономический зодиак, имеет знаки разного размера, каждый размером примерно 33°
            // Сидеральный зодиак, имеет знаки одинакового размера, каждый размером 30°
            var astronomicalZSignForSun = ZodiacalConstellations.GetNameZodiacalConstellationOnTheDate(julian, CelestialBodyEnum.Sun);
            // The constellation for the Moon at the same moment.
            var astronomicalZSignForMoon = ZodiacalConstellations.GetNameZodiacalConstellationOnTheDate(julian, CelestialBodyEnum.Moon);

            // The constellation result uses its own numbering and its own tables,
            // ZodiacConstellations and ZodiacConstellationsThumbIds, not the sign tables.
            int astronomical_zSign_s = (byte)astronomicalZSignForSun;
            // The Moon constellation number, also used in both Id and index form.
            int astronomical_zSign_m = (byte)astronomicalZSignForMoon;

            // Вавилоно-Грекское зодиакальное положение на дату 
            ZodiacalSignInfo kugler1ZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER1, CelestialBodyEnum.Sun);
            // Every sidereal block below follows this pattern: Sun and Moon results for one
            // AyanamsaFlags value, then their sign numbers. All of them run on the worker thread,
            // and no view is touched until the final post.
            ZodiacalSignInfo kugler1ZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER1, CelestialBodyEnum.Moon);

            int kugler1_zSign_s = (byte)kugler1ZSignForSun.ZodiacalSign;
            int kugler1_zSign_m = (byte)kugler1ZSignForMoon.ZodiacalSign;

            ZodiacalSignInfo kugler2ZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER2, CelestialBodyEnum.Sun);
            // BABYL_KUGLER2, same pattern.
            ZodiacalSignInfo kugler2ZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER2, CelestialBodyEnum.Moon);

            int kugler2_zSign_s = (byte)kugler2ZSignForSun.ZodiacalSign;
            int kugler2_zSign_m = (byte)kugler2ZSignForMoon.ZodiacalSign;

            ZodiacalSignInfo kugler3ZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER3, CelestialBodyEnum.Sun);
            // BABYL_KUGLER3, same pattern.
            ZodiacalSignInfo kugler3ZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_KUGLER3, CelestialBodyEnum.Moon);

            int kugler3_zSign_s = (byte)kugler3ZSignForSun.ZodiacalSign;
            int kugler3_zSign_m = (byte)kugler3ZSignForMoon.ZodiacalSign;

            ZodiacalSignInfo huberZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_HUBER, CelestialBodyEnum.Sun);
            // BABYL_HUBER results.
            ZodiacalSignInfo huberZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_HUBER, CelestialBodyEnum.Moon);

            int huber_zSign_s = (byte)huberZSignForSun.ZodiacalSign;
            int huber_zSign_m = (byte)huberZSignForMoon.ZodiacalSign;

            // The etaPiscium variables hold the BABYL_ETPSC results.
            ZodiacalSignInfo etaPisciumZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_ETPSC, CelestialBodyEnum.Sun);
            ZodiacalSignInfo etaPisciumZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_ETPSC, CelestialBodyEnum.Moon);

            int etaPiscium_zSign_s = (byte)etaPisciumZSignForSun.ZodiacalSign;
            int etaPiscium_zSign_m = (byte)etaPisciumZSignForMoon.ZodiacalSign;

            ZodiacalSignInfo faganBradleyZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.FAGAN_BRADLEY, CelestialBodyEnum.Sun);
            // FAGAN_BRADLEY results.
            ZodiacalSignInfo faganBradleyZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.FAGAN_BRADLEY, CelestialBodyEnum.Moon);

            int faganBradley_zSign_s = (byte)faganBradleyZSignForSun.ZodiacalSign;
            int faganBradley_zSign_m = (byte)faganBradleyZSignForMoon.ZodiacalSign;

            // The aldebaranAntares variables hold the ALDEBARAN_15TAU results.
            ZodiacalSignInfo aldebaranAntaresZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ALDEBARAN_15TAU, CelestialBodyEnum.Sun);
            ZodiacalSignInfo aldebaranAntaresZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ALDEBARAN_15TAU, CelestialBodyEnum.Moon);

            int aldebaranAntares_zSign_s = (byte)aldebaranAntaresZSignForSun.ZodiacalSign;
            int aldebaranAntares_zSign_m = (byte)aldebaranAntaresZSignForMoon.ZodiacalSign;

            // The babylonianBritton variables hold the BABYL_BRITTON results.
            ZodiacalSignInfo babylonianBrittonZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_BRITTON, CelestialBodyEnum.Sun);
            ZodiacalSignInfo babylonianBrittonZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.BABYL_BRITTON, CelestialBodyEnum.Moon);

            int babylonianBritton_zSign_s = (byte)babylonianBrittonZSignForSun.ZodiacalSign;
            int babylonianBritton_zSign_m = (byte)babylonianBrittonZSignForMoon.ZodiacalSign;

            // The babylonianVettiusValens variables hold the VETTIUS_VALENS results.
            ZodiacalSignInfo babylonianVettiusValensZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.VETTIUS_VALENS, CelestialBodyEnum.Sun);
            ZodiacalSignInfo babylonianVettiusValensZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.VETTIUS_VALENS, CelestialBodyEnum.Moon);

            int babylonianVettiusValens_zSign_s = (byte)babylonianVettiusValensZSignForSun.ZodiacalSign;
            int babylonianVettiusValens_zSign_m = (byte)babylonianVettiusValensZSignForMoon.ZodiacalSign;

            // The hipparchusValens variables hold the HIPPARCHOS results, and the sign numbers are
            // named hipparchus.
            ZodiacalSignInfo hipparchusValensZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.HIPPARCHOS, CelestialBodyEnum.Sun);
            ZodiacalSignInfo hipparchusValensZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.HIPPARCHOS, CelestialBodyEnum.Moon);

            int hipparchus_zSign_s = (byte)hipparchusValensZSignForSun.ZodiacalSign;
            int hipparchus_zSign_m = (byte)hipparchusValensZSignForMoon.ZodiacalSign;

            // The ushaShashi variables hold the USHASHASHI results.
            ZodiacalSignInfo ushaShashiZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.USHASHASHI, CelestialBodyEnum.Sun);
            ZodiacalSignInfo ushaShashiZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.USHASHASHI, CelestialBodyEnum.Moon);

            int ushaShashi_zSign_s = (byte)ushaShashiZSignForSun.ZodiacalSign;
            int ushaShashi_zSign_m = (byte)ushaShashiZSignForMoon.ZodiacalSign;

            // SASSANIAN results.
            ZodiacalSignInfo sassanianZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SASSANIAN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo sassanianZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SASSANIAN, CelestialBodyEnum.Moon);

            int sassanian_zSign_s = (byte)sassanianZSignForSun.ZodiacalSign;
            int sassanian_zSign_m = (byte)sassanianZSignForMoon.ZodiacalSign;

            // The lahiriStandard variables pair with the LAHIRI_STANDARD key. The pairing with
            // layout views is set in InitAyamansaTable.
            ZodiacalSignInfo lahiriStandardZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_STANDARD, CelestialBodyEnum.Sun);
            ZodiacalSignInfo lahiriStandardZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_STANDARD, CelestialBodyEnum.Moon);

            int lahiriStandard_zSign_s = (byte)lahiriStandardZSignForSun.ZodiacalSign;
            int lahiriStandard_zSign_m = (byte)lahiriStandardZSignForMoon.ZodiacalSign;

            // LAHIRI_1940 results.
            ZodiacalSignInfo lahiri1940ZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_1940, CelestialBodyEnum.Sun);
            ZodiacalSignInfo lahiri1940ZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_1940, CelestialBodyEnum.Moon);

            int lahiri1940_zSign_s = (byte)lahiri1940ZSignForSun.ZodiacalSign;
            int lahiri1940_zSign_m = (byte)lahiri1940ZSignForMoon.ZodiacalSign;

            // LAHIRI_1980 results.
            ZodiacalSignInfo lahiri1980ZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_1980, CelestialBodyEnum.Sun);
            ZodiacalSignInfo lahiri1980ZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_1980, CelestialBodyEnum.Moon);

            int lahiri1980_zSign_s = (byte)lahiri1980ZSignForSun.ZodiacalSign;
            int lahiri1980_zSign_m = (byte)lahiri1980ZSignForMoon.ZodiacalSign;

            // The lahiriOriginal variables pair with the LAHIRI_ORIGINAL key.
            ZodiacalSignInfo lahiriOriginalZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_ORIGINAL, CelestialBodyEnum.Sun);
            ZodiacalSignInfo lahiriOriginalZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.LAHIRI_ORIGINAL, CelestialBodyEnum.Moon);

            int lahiriOriginal_zSign_s = (byte)lahiriOriginalZSignForSun.ZodiacalSign;
            int lahiriOriginal_zSign_m = (byte)lahiriOriginalZSignForMoon.ZodiacalSign;

            // TRUE_CHITRAPAKSHA results.
            ZodiacalSignInfo trueChitrapakshaZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TRUE_CHITRAPAKSHA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo trueChitrapakshaZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TRUE_CHITRAPAKSHA, CelestialBodyEnum.Moon);

            int trueChitrapaksha_zSign_s = (byte)trueChitrapakshaZSignForSun.ZodiacalSign;
            int trueChitrapaksha_zSign_m = (byte)trueChitrapakshaZSignForMoon.ZodiacalSign;

            // KRISHNAMURTI_SENTHILATHIBAN results, separate from the plain KRISHNAMURTI block
            // below.
            ZodiacalSignInfo krishnamurtiSenthilathibanZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo krishnamurtiSenthilathibanZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN, CelestialBodyEnum.Moon);

            int krishnamurtiSenthilathiban_zSign_s = (byte)krishnamurtiSenthilathibanZSignForSun.ZodiacalSign;
            int krishnamurtiSenthilathiban_zSign_m = (byte)krishnamurtiSenthilathibanZSignForMoon.ZodiacalSign;

            // KRISHNAMURTI results.
            ZodiacalSignInfo krishnamurtiZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.KRISHNAMURTI, CelestialBodyEnum.Sun);
            ZodiacalSignInfo krishnamurtiZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.KRISHNAMURTI, CelestialBodyEnum.Moon);

            int krishnamurti_zSign_s = (byte)krishnamurtiZSignForSun.ZodiacalSign;
            int krishnamurti_zSign_m = (byte)krishnamurtiZSignForMoon.ZodiacalSign;

            // RAMAN results.
            ZodiacalSignInfo ramanZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.RAMAN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo ramanZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.RAMAN, CelestialBodyEnum.Moon);

            int raman_zSign_s = (byte)ramanZSignForSun.ZodiacalSign;
            int raman_zSign_m = (byte)ramanZSignForMoon.ZodiacalSign;

            // YUKTESHWAR results.
            ZodiacalSignInfo yukteshwarZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.YUKTESHWAR, CelestialBodyEnum.Sun);
            ZodiacalSignInfo yukteshwarZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.YUKTESHWAR, CelestialBodyEnum.Moon);

            int yukteshwar_zSign_s = (byte)yukteshwarZSignForSun.ZodiacalSign;
            int yukteshwar_zSign_m = (byte)yukteshwarZSignForMoon.ZodiacalSign;

            // The bhasin variables hold the JN_BHASIN results.
            ZodiacalSignInfo bhasinZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.JN_BHASIN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo bhasinZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.JN_BHASIN, CelestialBodyEnum.Moon);

            int bhasin_zSign_s = (byte)bhasinZSignForSun.ZodiacalSign;
            int bhasin_zSign_m = (byte)bhasinZSignForMoon.ZodiacalSign;

            // The suryasiddhantaMeanSun variables hold the SURYASIDDHANTA_MSUN results.
            ZodiacalSignInfo suryasiddhantaMeanSunZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_MSUN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo suryasiddhantaMeanSunZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_MSUN, CelestialBodyEnum.Moon);

            int suryasiddhantaMeanSun_zSign_s = (byte)suryasiddhantaMeanSunZSignForSun.ZodiacalSign;
            int suryasiddhantaMeanSun_zSign_m = (byte)suryasiddhantaMeanSunZSignForMoon.ZodiacalSign;

            // The suryasiddhantaTrueSun variables hold the SURYASIDDHANTA results.
            ZodiacalSignInfo suryasiddhantaTrueSunZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo suryasiddhantaTrueSunZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA, CelestialBodyEnum.Moon);

            int suryasiddhantaTrueSun_zSign_s = (byte)suryasiddhantaTrueSunZSignForSun.ZodiacalSign;
            int suryasiddhantaTrueSun_zSign_m = (byte)suryasiddhantaTrueSunZSignForMoon.ZodiacalSign;

            // The aryabhataMeanSun variables hold the ARYABHATA_MSUN results.
            ZodiacalSignInfo aryabhataMeanSunZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ARYABHATA_MSUN, CelestialBodyEnum.Sun);
            ZodiacalSignInfo aryabhataMeanSunZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ARYABHATA_MSUN, CelestialBodyEnum.Moon);

            int aryabhataMeanSun_zSign_s = (byte)aryabhataMeanSunZSignForSun.ZodiacalSign;
            int aryabhataMeanSun_zSign_m = (byte)aryabhataMeanSunZSignForMoon.ZodiacalSign;

            // The aryabhataTrueSun variables hold the ARYABHATA results.
            ZodiacalSignInfo aryabhataTrueSunZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ARYABHATA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo aryabhataTrueSunZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.ARYABHATA, CelestialBodyEnum.Moon);

            int aryabhataTrueSun_zSign_s = (byte)aryabhataTrueSunZSignForSun.ZodiacalSign;
            int aryabhataTrueSun_zSign_m = (byte)aryabhataTrueSunZSignForMoon.ZodiacalSign;

            // SURYASIDDHANTA_REVATI results.
            ZodiacalSignInfo suryasiddhantaRevatiZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_REVATI, CelestialBodyEnum.Sun);
            ZodiacalSignInfo suryasiddhantaRevatiZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_REVATI, CelestialBodyEnum.Moon);

            int suryasiddhantaRevati_zSign_s = (byte)suryasiddhantaRevatiZSignForSun.ZodiacalSign;
            int suryasiddhantaRevati_zSign_m = (byte)suryasiddhantaRevatiZSignForMoon.ZodiacalSign;

            // The suryasiddhantaSpicaCitra variables hold the SURYASIDDHANTA_CITRA results.
            ZodiacalSignInfo suryasiddhantaSpicaCitraZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_CITRA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo suryasiddhantaSpicaCitraZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.SURYASIDDHANTA_CITRA, CelestialBodyEnum.Moon);

            int suryasiddhantaSpicaCitra_zSign_s = (byte)suryasiddhantaSpicaCitraZSignForSun.ZodiacalSign;
            int suryasiddhantaSpicaCitra_zSign_m = (byte)suryasiddhantaSpicaCitraZSignForMoon.ZodiacalSign;

            // TRUE_PUSHYA_PAKSHA results.
            ZodiacalSignInfo truePushyaPakshaZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TRUE_PUSHYA_PAKSHA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo truePushyaPakshaZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.TRUE_PUSHYA_PAKSHA, CelestialBodyEnum.Moon);

            int truePushyaPaksha_zSign_s = (byte)truePushyaPakshaZSignForSun.ZodiacalSign;
            int truePushyaPaksha_zSign_m = (byte)truePushyaPakshaZSignForMoon.ZodiacalSign;

            // GALACTIC_SKYDRAM results.
            ZodiacalSignInfo galacticSkydramZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.GALACTIC_SKYDRAM, CelestialBodyEnum.Sun);
            ZodiacalSignInfo galacticSkydramZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.GALACTIC_SKYDRAM, CelestialBodyEnum.Moon);

            int galacticSkydram_zSign_s = (byte)galacticSkydramZSignForSun.ZodiacalSign;
            int galacticSkydram_zSign_m = (byte)galacticSkydramZSignForMoon.ZodiacalSign;

            // GALACTIC_FIORENZA results.
            ZodiacalSignInfo galacticFiorenzaZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.GALACTIC_FIORENZA, CelestialBodyEnum.Sun);
            ZodiacalSignInfo galacticFiorenzaZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.GALACTIC_FIORENZA, CelestialBodyEnum.Moon);

            int galacticFiorenza_zSign_s = (byte)galacticFiorenzaZSignForSun.ZodiacalSign;
            int galacticFiorenza_zSign_m = (byte)galacticFiorenzaZSignForMoon.ZodiacalSign;

            // DJWHAL_KHUL results.
            ZodiacalSignInfo djwhalKhulZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.DJWHAL_KHUL, CelestialBodyEnum.Sun);
            ZodiacalSignInfo djwhalKhulZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.DJWHAL_KHUL, CelestialBodyEnum.Moon);

            int djwhalKhul_zSign_s = (byte)djwhalKhulZSignForSun.ZodiacalSign;
            int djwhalKhul_zSign_m = (byte)djwhalKhulZSignForMoon.ZodiacalSign;

            // DELUCE results, the last block before the UI post.
            ZodiacalSignInfo deLuceZSignForSun = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.DELUCE, CelestialBodyEnum.Sun);
            ZodiacalSignInfo deLuceZSignForMoon = TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(julian, AyanamsaFlags.DELUCE, CelestialBodyEnum.Moon);

            int deLuce_zSign_s = (byte)deLuceZSignForSun.ZodiacalSign;
            int deLuce_zSign_m = (byte)deLuceZSignForMoon.ZodiacalSign;
            //Вывод информации
            activity.RunOnUiThread(() => {

                // The tropical row has no ayanamsa offset cell, so only its signs are set.
                ayamansaViews[AyanamsaFlags.TROPICAL].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[tropical_zSign_s - 1]);
                // FirstOrDefault returns null when no sign has this Id, and reading .Sign then
                // throws. Each Id must exist in ZodiacSigns.
                ayamansaViews[AyanamsaFlags.TROPICAL].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i=>i.Id == tropical_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(tropicalZSignForSun.PlanetPositionIntoZodiacalSign)})";
                // The Moon uses the same sign tables as the Sun.
                ayamansaViews[AyanamsaFlags.TROPICAL].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[tropical_zSign_m - 1]);
                // The Moon name gets its in-sign position on a second line.
                ayamansaViews[AyanamsaFlags.TROPICAL].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == tropical_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(tropicalZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // The name is matched by Id, while the image below uses Id - 1. The Ids of
                // ZodiacConstellations therefore have to run 1, 2, 3 in the same order as
                // ZodiacConstellationsThumbIds.
                txtAstronomicalZSignSun.Text = LocalData.Instance.ZodiacConstellations.FirstOrDefault(i => i.Id == astronomical_zSign_s).Sign;
                // Index = constellation number - 1. For example, number 1 picks element 0.
                imgAstronomicalZSignSun.SetImageResource(LocalData.ZodiacConstellationsThumbIds[astronomical_zSign_s - 1]);
                // Moon constellation name. It has no position line, unlike the sign rows.
                txtAstronomicalZSignMoon.Text = LocalData.Instance.ZodiacConstellations.FirstOrDefault(i => i.Id == astronomical_zSign_m).Sign;
                // Moon constellation image, indexed the same way.
                imgAstronomicalZSignMoon.SetImageResource(LocalData.ZodiacConstellationsThumbIds[astronomical_zSign_m - 1]);

                // The ayanamsa shown is the offset reported with the Sun's result. The Moon's
                // result is taken at the same moment.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER1].AyamansaValue.Text = ExtMethods.Degrees2String(kugler1ZSignForSun.AyanamsaOffset);
                // Sign image by sign - 1. For example, sign 1 picks element 0 of
                // ZodiacalSignsThumbIds.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER1].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler1_zSign_s - 1]);
                // The sign name is followed by a newline and the position inside the sign in
                // brackets, formatted by Degrees2String.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER1].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler1_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(kugler1ZSignForSun.PlanetPositionIntoZodiacalSign)})";
                // The Moon image uses the Moon's own sign number.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER1].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler1_zSign_m - 1]);
                // Moon sign name and position for this row.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER1].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler1_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(kugler1ZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // Every row gets the same five writes: offset, Sun image, Sun name, Moon image,
                // Moon name. A key missing from ayamansaViews throws KeyNotFoundException here,
                // and the rest of this post does not run.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER2].AyamansaValue.Text = ExtMethods.Degrees2String(kugler2ZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER2].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler2_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER2].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler2_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(kugler2ZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER2].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler2_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER2].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler2_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(kugler2ZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // KUGLER3 row.
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER3].AyamansaValue.Text = ExtMethods.Degrees2String(kugler3ZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER3].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler3_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER3].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler3_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(kugler3ZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER3].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[kugler3_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_KUGLER3].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == kugler3_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(kugler3ZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // HUBER row.
                ayamansaViews[AyanamsaFlags.BABYL_HUBER].AyamansaValue.Text = ExtMethods.Degrees2String(huberZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.BABYL_HUBER].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[huber_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_HUBER].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == huber_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(huberZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.BABYL_HUBER].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[huber_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_HUBER].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == huber_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(huberZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // ETPSC row, fed from the etaPiscium variables.
                ayamansaViews[AyanamsaFlags.BABYL_ETPSC].AyamansaValue.Text = ExtMethods.Degrees2String(etaPisciumZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.BABYL_ETPSC].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[etaPiscium_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_ETPSC].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == etaPiscium_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(etaPisciumZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.BABYL_ETPSC].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[etaPiscium_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_ETPSC].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == etaPiscium_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(etaPisciumZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // FAGAN_BRADLEY row.
                ayamansaViews[AyanamsaFlags.FAGAN_BRADLEY].AyamansaValue.Text = ExtMethods.Degrees2String(faganBradleyZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.FAGAN_BRADLEY].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[faganBradley_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.FAGAN_BRADLEY].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == faganBradley_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(faganBradleyZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.FAGAN_BRADLEY].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[faganBradley_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.FAGAN_BRADLEY].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == faganBradley_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(faganBradleyZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // ALDEBARAN_15TAU row, fed from the aldebaranAntares variables.
                ayamansaViews[AyanamsaFlags.ALDEBARAN_15TAU].AyamansaValue.Text = ExtMethods.Degrees2String(aldebaranAntaresZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.ALDEBARAN_15TAU].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aldebaranAntares_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.ALDEBARAN_15TAU].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aldebaranAntares_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(aldebaranAntaresZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.ALDEBARAN_15TAU].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aldebaranAntares_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.ALDEBARAN_15TAU].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aldebaranAntares_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(aldebaranAntaresZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // BABYL_BRITTON row.
                ayamansaViews[AyanamsaFlags.BABYL_BRITTON].AyamansaValue.Text = ExtMethods.Degrees2String(babylonianBrittonZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.BABYL_BRITTON].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[babylonianBritton_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_BRITTON].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == babylonianBritton_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(babylonianBrittonZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.BABYL_BRITTON].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[babylonianBritton_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.BABYL_BRITTON].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == babylonianBritton_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(babylonianBrittonZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // VETTIUS_VALENS row.
                ayamansaViews[AyanamsaFlags.VETTIUS_VALENS].AyamansaValue.Text = ExtMethods.Degrees2String(babylonianVettiusValensZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.VETTIUS_VALENS].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[babylonianVettiusValens_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.VETTIUS_VALENS].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == babylonianVettiusValens_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(babylonianVettiusValensZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.VETTIUS_VALENS].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[babylonianVettiusValens_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.VETTIUS_VALENS].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == babylonianVettiusValens_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(babylonianVettiusValensZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // HIPPARCHOS row.
                ayamansaViews[AyanamsaFlags.HIPPARCHOS].AyamansaValue.Text = ExtMethods.Degrees2String(hipparchusValensZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.HIPPARCHOS].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[hipparchus_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.HIPPARCHOS].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == hipparchus_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(hipparchusValensZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.HIPPARCHOS].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[hipparchus_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.HIPPARCHOS].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == hipparchus_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(hipparchusValensZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // USHASHASHI row.
                ayamansaViews[AyanamsaFlags.USHASHASHI].AyamansaValue.Text = ExtMethods.Degrees2String(ushaShashiZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.USHASHASHI].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[ushaShashi_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.USHASHASHI].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == ushaShashi_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(ushaShashiZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.USHASHASHI].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[ushaShashi_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.USHASHASHI].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == ushaShashi_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(ushaShashiZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // SASSANIAN row.
                ayamansaViews[AyanamsaFlags.SASSANIAN].AyamansaValue.Text = ExtMethods.Degrees2String(sassanianZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.SASSANIAN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[sassanian_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.SASSANIAN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == sassanian_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(sassanianZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.SASSANIAN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[sassanian_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.SASSANIAN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == sassanian_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(sassanianZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // These writes go to the LAHIRI_STANDARD entry, which holds the LahiriOriginal
                // views.
                ayamansaViews[AyanamsaFlags.LAHIRI_STANDARD].AyamansaValue.Text = ExtMethods.Degrees2String(lahiriStandardZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.LAHIRI_STANDARD].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiriStandard_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_STANDARD].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiriStandard_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(lahiriStandardZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.LAHIRI_STANDARD].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiriStandard_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_STANDARD].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiriStandard_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(lahiriStandardZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // LAHIRI_1940 row, shown in the LahiriICRC views.
                ayamansaViews[AyanamsaFlags.LAHIRI_1940].AyamansaValue.Text = ExtMethods.Degrees2String(lahiri1940ZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.LAHIRI_1940].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiri1940_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_1940].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiri1940_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(lahiri1940ZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.LAHIRI_1940].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiri1940_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_1940].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiri1940_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(lahiri1940ZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // LAHIRI_1980 row.
                ayamansaViews[AyanamsaFlags.LAHIRI_1980].AyamansaValue.Text = ExtMethods.Degrees2String(lahiri1980ZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.LAHIRI_1980].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiri1980_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_1980].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiri1980_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(lahiri1980ZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.LAHIRI_1980].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiri1980_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_1980].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiri1980_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(lahiri1980ZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // These writes go to the LAHIRI_ORIGINAL entry, which holds the LahiriStandard
                // views.
                ayamansaViews[AyanamsaFlags.LAHIRI_ORIGINAL].AyamansaValue.Text = ExtMethods.Degrees2String(lahiriOriginalZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.LAHIRI_ORIGINAL].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiriOriginal_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_ORIGINAL].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiriOriginal_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(lahiriOriginalZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.LAHIRI_ORIGINAL].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[lahiriOriginal_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.LAHIRI_ORIGINAL].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == lahiriOriginal_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(lahiriOriginalZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // TRUE_CHITRAPAKSHA row, shown in the TrueCitra views.
                ayamansaViews[AyanamsaFlags.TRUE_CHITRAPAKSHA].AyamansaValue.Text = ExtMethods.Degrees2String(trueChitrapakshaZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.TRUE_CHITRAPAKSHA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[trueChitrapaksha_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.TRUE_CHITRAPAKSHA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == trueChitrapaksha_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(trueChitrapakshaZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.TRUE_CHITRAPAKSHA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[trueChitrapaksha_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.TRUE_CHITRAPAKSHA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == trueChitrapaksha_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(trueChitrapakshaZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // KRISHNAMURTI_SENTHILATHIBAN row.
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN].AyamansaValue.Text = ExtMethods.Degrees2String(krishnamurtiSenthilathibanZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[krishnamurtiSenthilathiban_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == krishnamurtiSenthilathiban_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(krishnamurtiSenthilathibanZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[krishnamurtiSenthilathiban_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == krishnamurtiSenthilathiban_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(krishnamurtiSenthilathibanZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // KRISHNAMURTI row.
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI].AyamansaValue.Text = ExtMethods.Degrees2String(krishnamurtiZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[krishnamurti_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == krishnamurti_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(krishnamurtiZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[krishnamurti_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.KRISHNAMURTI].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == krishnamurti_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(krishnamurtiZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // RAMAN row.
                ayamansaViews[AyanamsaFlags.RAMAN].AyamansaValue.Text = ExtMethods.Degrees2String(ramanZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.RAMAN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[raman_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.RAMAN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == raman_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(ramanZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.RAMAN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[raman_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.RAMAN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == raman_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(ramanZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // YUKTESHWAR row.
                ayamansaViews[AyanamsaFlags.YUKTESHWAR].AyamansaValue.Text = ExtMethods.Degrees2String(yukteshwarZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.YUKTESHWAR].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[yukteshwar_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.YUKTESHWAR].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == yukteshwar_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(yukteshwarZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.YUKTESHWAR].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[yukteshwar_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.YUKTESHWAR].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == yukteshwar_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(yukteshwarZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // JN_BHASIN row, shown in the Bhasin views.
                ayamansaViews[AyanamsaFlags.JN_BHASIN].AyamansaValue.Text = ExtMethods.Degrees2String(bhasinZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.JN_BHASIN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[bhasin_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.JN_BHASIN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == bhasin_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(bhasinZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.JN_BHASIN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[bhasin_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.JN_BHASIN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == bhasin_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(bhasinZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // SURYASIDDHANTA_MSUN row, shown in the Suryasiddhanta views that have no number.
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_MSUN].AyamansaValue.Text = ExtMethods.Degrees2String(suryasiddhantaMeanSunZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_MSUN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaMeanSun_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_MSUN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaMeanSun_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaMeanSunZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_MSUN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaMeanSun_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_MSUN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaMeanSun_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaMeanSunZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // SURYASIDDHANTA row, shown in the views ending in 499.
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA].AyamansaValue.Text = ExtMethods.Degrees2String(suryasiddhantaTrueSunZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaTrueSun_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaTrueSun_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaTrueSunZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaTrueSun_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaTrueSun_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaTrueSunZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // ARYABHATA_MSUN row, shown in the views ending in 522.
                ayamansaViews[AyanamsaFlags.ARYABHATA_MSUN].AyamansaValue.Text = ExtMethods.Degrees2String(aryabhataMeanSunZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.ARYABHATA_MSUN].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aryabhataMeanSun_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.ARYABHATA_MSUN].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aryabhataMeanSun_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(aryabhataMeanSunZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.ARYABHATA_MSUN].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aryabhataMeanSun_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.ARYABHATA_MSUN].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aryabhataMeanSun_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(aryabhataMeanSunZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // ARYABHATA row, shown in the views ending in 499.
                ayamansaViews[AyanamsaFlags.ARYABHATA].AyamansaValue.Text = ExtMethods.Degrees2String(aryabhataTrueSunZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.ARYABHATA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aryabhataTrueSun_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.ARYABHATA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aryabhataTrueSun_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(aryabhataTrueSunZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.ARYABHATA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[aryabhataTrueSun_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.ARYABHATA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == aryabhataTrueSun_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(aryabhataTrueSunZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // SURYASIDDHANTA_REVATI row.
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_REVATI].AyamansaValue.Text = ExtMethods.Degrees2String(suryasiddhantaRevatiZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_REVATI].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaRevati_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_REVATI].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaRevati_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaRevatiZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_REVATI].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaRevati_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_REVATI].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaRevati_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaRevatiZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // SURYASIDDHANTA_CITRA row.
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_CITRA].AyamansaValue.Text = ExtMethods.Degrees2String(suryasiddhantaSpicaCitraZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_CITRA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaSpicaCitra_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_CITRA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaSpicaCitra_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaSpicaCitraZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_CITRA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[suryasiddhantaSpicaCitra_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.SURYASIDDHANTA_CITRA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == suryasiddhantaSpicaCitra_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(suryasiddhantaSpicaCitraZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // TRUE_PUSHYA_PAKSHA row.
                ayamansaViews[AyanamsaFlags.TRUE_PUSHYA_PAKSHA].AyamansaValue.Text = ExtMethods.Degrees2String(truePushyaPakshaZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.TRUE_PUSHYA_PAKSHA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[truePushyaPaksha_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.TRUE_PUSHYA_PAKSHA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == truePushyaPaksha_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(truePushyaPakshaZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.TRUE_PUSHYA_PAKSHA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[truePushyaPaksha_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.TRUE_PUSHYA_PAKSHA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == truePushyaPaksha_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(truePushyaPakshaZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // GALACTIC_SKYDRAM row.
                ayamansaViews[AyanamsaFlags.GALACTIC_SKYDRAM].AyamansaValue.Text = ExtMethods.Degrees2String(galacticSkydramZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.GALACTIC_SKYDRAM].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[galacticSkydram_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.GALACTIC_SKYDRAM].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == galacticSkydram_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(galacticSkydramZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.GALACTIC_SKYDRAM].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[galacticSkydram_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.GALACTIC_SKYDRAM].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == galacticSkydram_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(galacticSkydramZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // GALACTIC_FIORENZA row.
                ayamansaViews[AyanamsaFlags.GALACTIC_FIORENZA].AyamansaValue.Text = ExtMethods.Degrees2String(galacticFiorenzaZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.GALACTIC_FIORENZA].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[galacticFiorenza_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.GALACTIC_FIORENZA].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == galacticFiorenza_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(galacticFiorenzaZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.GALACTIC_FIORENZA].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[galacticFiorenza_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.GALACTIC_FIORENZA].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == galacticFiorenza_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(galacticFiorenzaZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // DJWHAL_KHUL row.
                ayamansaViews[AyanamsaFlags.DJWHAL_KHUL].AyamansaValue.Text = ExtMethods.Degrees2String(djwhalKhulZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.DJWHAL_KHUL].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[djwhalKhul_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.DJWHAL_KHUL].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == djwhalKhul_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(djwhalKhulZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.DJWHAL_KHUL].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[djwhalKhul_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.DJWHAL_KHUL].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == djwhalKhul_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(djwhalKhulZSignForMoon.PlanetPositionIntoZodiacalSign)})";

                // DELUCE writes to the views whose ids carry no system name. It is the last row in
                // this post.
                ayamansaViews[AyanamsaFlags.DELUCE].AyamansaValue.Text = ExtMethods.Degrees2String(deLuceZSignForSun.AyanamsaOffset);
                ayamansaViews[AyanamsaFlags.DELUCE].SunZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[deLuce_zSign_s - 1]);
                ayamansaViews[AyanamsaFlags.DELUCE].SunZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == deLuce_zSign_s).Sign + $"\n({ExtMethods.Degrees2String(deLuceZSignForSun.PlanetPositionIntoZodiacalSign)})";
                ayamansaViews[AyanamsaFlags.DELUCE].MoonZSignImage.SetImageResource(LocalData.ZodiacalSignsThumbIds[deLuce_zSign_m - 1]);
                ayamansaViews[AyanamsaFlags.DELUCE].MoonZSignName.Text = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == deLuce_zSign_m).Sign + $"\n({ExtMethods.Degrees2String(deLuceZSignForMoon.PlanetPositionIntoZodiacalSign)})";
            });
        }
        /// <summary>
        /// Notes are stored as HTML. When they are empty, both the WebView and its button keep
        /// their layout visibility, and nothing is loaded.
        /// </summary>
        private void GetUserNotes(PersonInfo person)
        {
            // Read on the worker thread, so the database access stays off the UI thread.
            string htmlContent = DataAccess.Instance.GetPersonNotesByPersonId(person.Id);
            // TextUtils.IsEmpty treats null and "" alike, so a person without notes gets no UI
            // post at all.
            if (!Android.Text.TextUtils.IsEmpty(htmlContent))
            {
                // Loading and the visibility changes happen together on the UI thread.
                activity.RunOnUiThread(() =>
                {
                    // A transparent body and a transparent WebView background let the screen
                    // background show through. The stylesheet is added later by InjectCSS when the
                    // page finishes.
                    webViewNotes.LoadDataWithBaseURL(null, "<body style='background-color:transparent'>" + htmlContent + "</body>", "text/html", "utf-8", null);

                    // The WebView's own background is made transparent as well, because the
                    // transparent body style alone leaves the WebView's default background behind
                    // it.
                    webViewNotes.SetBackgroundColor(Color.Transparent);
                    // Visibility follows the saved flag that SetTablesVisibility loaded earlier in
                    // the same OnResume.
                    webViewNotes.Visibility = isActivedPersonNotes ? ViewStates.Visible : ViewStates.Gone;
                    // The notes button is shown only once there are notes to toggle.
                    personNotesShowHideBtn.Visibility = ViewStates.Visible;
                });
            }
        }
        /// <summary>
        /// A WebViewClient that turns OnPageFinished into a C# event, which InitWebView subscribes
        /// to.
        /// </summary>
        private class CustomWebViewClient : WebViewClient
        {
            /// <summary>
            /// A settable EventHandler property, not an event. += combines handlers the same way,
            /// but any code can also replace or clear it.
            /// </summary>
            public EventHandler OnPageFinishedEvent { get; set; }

            //override the OnPageStarted callback from the WebViewClient
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                // Only the base behaviour. No work is done when a page starts.
                base.OnPageStarted(view, url, favicon);

            }
            //override the OnPageFinished callback from the WebViewClient
            public override void OnPageFinished(WebView view, string url)
            {
                // The event is raised before the base call, so InjectCSS is started for every
                // finished load, including pages opened from links in the notes.
                OnPageFinishedEvent?.Invoke(this, EventArgs.Empty);
                // The base call comes after the event has been raised.
                base.OnPageFinished(view, url);

            }
            //override the ShouldOverrideUrlLoading callback from the WebViewClient
            //this will be called when the URL changes inside of the WebView
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                // The base result lets the WebView load the requested URL itself.
                return base.ShouldOverrideUrlLoading(view, request);
            }
        }

        /// <summary>
        /// Touch listener used in place of a click listener. It tints the icon on press and raises
        /// OnMenuButtonTouchUpEvent on release with the touched view.
        /// </summary>
        class TouchClickEvent : Object, View.IOnTouchListener
        {
            /// <summary>
            /// EventHandler&lt;View&gt;: the second argument is the touched view, which each
            /// handler matches against ImageView.
            /// </summary>
            public event EventHandler<View> OnMenuButtonTouchUpEvent;

            /// <summary>
            /// Called for every touch event on the button. The return value decides whether the
            /// event counts as consumed.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e)
            {
                // Views that are not an ImageView are left alone, and the event is not consumed.
                if (v is not ImageView img)
                    return false;

                // Asks the ancestors not to steal this gesture, for example a scrolling parent, so
                // the Up event reaches this listener.
                var parent = img.RootView?.Parent;
                // RootView's parent may be null, for example before the view is attached, so the
                // request is skipped in that case.
                if (parent != null)
                    parent.RequestDisallowInterceptTouchEvent(true);

                // Only Down and Up are acted on. Move and Cancel fall through to return false.
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        // The grey press tint is set on the drawable. It stays until the tap
                        // handler sets its own filter on the ImageView on Up, and a cancelled
                        // touch leaves it in place.
                        img.Drawable.SetColorFilter(BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat(Color.ParseColor("#727272"), BlendModeCompat.SrcAtop));
                        // Invalidate asks for a redraw, so the tint appears while the finger is
                        // still down.
                        img.Invalidate();
                        // No event is raised on Down. The tap handler runs only on Up.
                        break;
                    case MotionEventActions.Up:
                        // Up fires even if the finger slid off the button, because no bounds check
                        // is made.
                        OnMenuButtonTouchUpEvent?.Invoke(this, v);
                        // After Up the handler has already applied its own tint and state.
                        break;
                }
                // Returning false leaves the event unconsumed, so the view's own touch handling
                // still runs.
                return false;
            }
        }
    }
}
