/*
 * Shows the 24 solar terms of one Gregorian year as a table with one row per term, under a
 * separate one-row header grid. OnCreate takes the year from the intent, or uses the current year.
 * CalculateSolarMonthesOfSuiYear merges the calculator's solar months with the stored term details
 * into 24 row models. CreateSolarTermsGridTable then asks GetViewOfCell for every row and column,
 * and GetViewOfCell passes each column to its own builder. Month-level builders draw a two-row
 * cell from each even row and skip odd rows. The sign builder spans odd rows instead, and the
 * calculator singleton is initialised before use and disposed in OnDestroy.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TheChronicle.DataAccessNative;
using TheChronicle.Models;
using TheChronicle.Helpers;
using TheChronicle.Fragments;
using AstroModuleLibrary;
using GridLayout = AndroidX.GridLayout.Widget.GridLayout;

namespace TheChronicle.Activities
{
    /// <summary>
    /// Declares MainActivity as the Up-navigation parent in two ways: through the Activity
    /// attribute and through the support-library metadata entry.
    /// </summary>
    [Activity(Label = "Chinese Calendar", ParentActivity = typeof(MainActivity))]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "TheChronicle.activities.MainActivity")]
    public class ChineseCalendarSolarYearActivity : BaseActivity
    {
        protected override int LayoutResource { get; } = Resource.Layout.chinese_calendar_solar_year;

        /// <summary>
        /// Column definitions with a header name and a dp width for each column. The count of its
        /// Columns list sets the column count of both grids, and its order has to match
        /// SolarTermsColumns.ColumnsSequence, because GetViewOfCell casts the column index to that
        /// enum.
        /// </summary>
        private SolarTermsColumns solarTermsColumns;

        /// <summary>
        /// Main text size in sp. Every SetTextSize call in this class passes ComplexUnitType.Sp
        /// with either this value or font_size_secondary.
        /// </summary>
        int font_size_primary = 12;
        /// <summary>
        /// Smaller size used for the grey second line of a cell, such as the time under a date or
        /// the Chinese name under a meaning.
        /// </summary>
        int font_size_secondary = 10;
        /// <summary>
        /// Image height in raw pixels, because LinearLayout.LayoutParams takes pixels. The stem and
        /// month-name images add 10 to it, giving 50, while the sign image uses 40 as it is.
        /// </summary>
        int image_size = 40;
        /// <summary>
        /// Inner left and right margin in dp. CreateSolarTermsGridTable converts it to pixels once
        /// and passes the result to the cell builders as lrMargin.
        /// </summary>
        int left_right_margin = 5;
        /// <summary>
        /// Flat fill for odd rows, which are the major terms, in the longitude, term start date and
        /// term columns; even rows in those columns get Rows_NormalBackground instead.
        /// </summary>
        static Color RowsColor = Color.ParseColor("#e8ffe8");

        /// <summary>
        /// gradient drawable that's for applying 
        /// page's background
        /// </summary>
        private GradientDrawable Page_Background
        {
            // Builds a new drawable on every read, so the page layout owns its own instance. The
            // linear gradient runs top to bottom between the two listed colours.
            get
            {
                var background_colors = new int[]
                {
                   Color.ParseColor("#0B2D50"),
                   Color.ParseColor("#0037A1")
                };
                var gd = new GradientDrawable(GradientDrawable.Orientation.TopBottom, background_colors);
                gd.SetGradientType(GradientType.LinearGradient);
                return gd;
            }
        }

        /// <summary>
        /// gradient drawable that's for page 
        /// data table header's background
        /// </summary>
        private GradientDrawable Header_Background
        {
            // Returns a fresh drawable on each read, so each header cell gets its own object. The
            // radial gradient has a 400-pixel radius and uses the drawable's default centre.
            get
            {
                var background_colors = new int[]
                {
                   Color.ParseColor("#ffffdb"),
                   Color.ParseColor("#CCFFCC")
                };
                var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, background_colors);
                gd.SetGradientType(GradientType.RadialGradient);
                gd.SetGradientRadius(400f);
                return gd;
            }
        }

        /// <summary>
        /// gradient drawable that's for page 
        /// data table rows's background
        /// </summary>
        private GradientDrawable Rows_NormalBackground
        {
            // Three-colour radial gradient centred in the middle of the view. Each read creates a
            // new instance, so the many body cells that use it never share one drawable object and
            // its state.
            get
            {
                var background_colors = new int[]
                {
                   Color.ParseColor("#FFFFFF"),
                   Color.ParseColor("#FEFAEE"),
                   Color.ParseColor("#FEFAEE")
                };
                var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, background_colors);
                gd.SetGradientType(GradientType.RadialGradient);
                gd.SetGradientRadius(400f);
                gd.SetGradientCenter(0.5f, 0.5f);
                return gd;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Base setup runs first so that the views FindViewById looks up below already exist.
            base.OnCreate(savedInstanceState);

            // initialize
            solarTermsColumns = new SolarTermsColumns(this);

            // set page's background
            var scroll_parent_layout = FindViewById<LinearLayout>(Resource.Id.scroll_parent_layout);
            scroll_parent_layout.Background = Page_Background;

            // Default year, used when the activity is started without any extras.
            var lastSelectedYear = DateTime.Now.Year;

            #region extracting values passed by Intent's Extras to activity
            var extras = Intent.Extras;

            // The default is replaced only when the intent carries an Extras bundle. Bundle.GetInt
            // yields 0 when the SelectedYear key is absent from that bundle.
            if (extras != null)
                lastSelectedYear = extras.GetInt("SelectedYear");

            #endregion

            // Builds the 24 row models first; the grid builder and every cell builder index into
            // this list by row.
            var solarTerms = CalculateSolarMonthesOfSuiYear(lastSelectedYear);
            CreateSolarTermsGridTable(solarTerms);
        }

        /// <summary>
        /// calculating solar terms and months of desired 
        /// year of the sui
        /// </summary>
        /// <param name="gregorianYear"></param>
        /// <returns></returns>
        private List<TableSolarTerms> CalculateSolarMonthesOfSuiYear(int gregorianYear)
        {
            // Lookup lists indexed below by 0-based positions that come from the calculator's
            // 1-based stem and name values.
            var celestialStems = DataAccess.Instance.GetChineseCelestialStems();
            var monthesNames = DataAccess.Instance.GetChineseMonthesNames();
            var solarTermsNameMarks = new List<TableSolarTerms>();

            // Init must run before Instance is read. It is given the time-zone offset type held
            // statically by ChineseCalendarFragment, and the JD values used below are in that
            // standard time.
            SolarMonthsOfYearCalculate.Init(ChineseCalendarFragment.GTimeZoneOffsetType);
            SolarTermYear solarYear = SolarMonthsOfYearCalculate.Instance.CalculateSolarYearOf24SolarTerms(gregorianYear);

            // The loop reads Months at indices 0 to 11, advancing once per pair of terms, so the
            // list needs at least twelve entries.
            var solarMonths = solarYear.Months;
            var solarTermsSpecifics = DataAccess.Instance.GetSolarTermsSpecifics();
            // Sun's ecliptic longitude for row 0. Each row adds 15, so row i shows 315 + 15·i
            // before mapping: row 2 is 345, and row 3 is 360, which is passed to MapTo0To360Range.
            var lonSwitch = 315;
            int solarMonthIndex = 0;
            // Fixed at 24 terms. solarTermsSpecifics is indexed by i, so it must hold at least 24
            // entries in the same J1, Z1, J2, … order this loop produces.
            for (int i = 0; i < 24; i++)
            {
                var model = new TableSolarTerms();

                double jdInStdTZ = 0;

                // Even rows also carry the month-level data (stem, month id, branch and month
                // name). Odd rows leave those cells at their defaults, which the table never shows
                // because the month-level builders read only even rows.
                if (i % 2 == 0) // even i indicates a minor term i.e. a Qi
                {
                    // Stem and Branch are 1-based. Subtracting 1 gives list positions, so a Stem
                    // of 3 reads celestialStems[2].
                    int i_stem = solarMonths[solarMonthIndex].ChineseNameOfTheMonth.Stem - 1;
                    int i_branch = solarMonths[solarMonthIndex].ChineseNameOfTheMonth.Branch - 1;

                    model.CellCelestialStem.Id = celestialStems[i_stem].Id;
                    model.CellCelestialStem.Stem = celestialStems[i_stem].Stem;
                    model.CellCelestialStem.ChineseMarker = celestialStems[i_stem].ChineseMarker;
                    model.CellCelestialStem.Polarity = celestialStems[i_stem].Polarity;
                    model.CellCelestialStem.Element = celestialStems[i_stem].Element;
                    model.CellCelestialStem.ElementName = celestialStems[i_stem].ElementName;
                    model.CellCelestialStem.CelestialStemHEXColor = celestialStems[i_stem].CelestialStemHEXColor;

                    // i_branch is already 0-based here. TerrestrialBranchId keeps that 0-based
                    // value, which GetColumn_SolarMonthChineseNameCell uses directly as an image
                    // index, while Id holds the Amod result shown in the month-number column.
                    int i_monthId = (int)CoordinateTransformation.Amod(i_branch - 1, 12);
                    model.CellSolarMonth.Id = i_monthId;
                    model.CellSolarMonth.TerrestrialBranchId = i_branch;
                    // The 1-based position in the sexagenary cycle, less 1, selects the month
                    // name.
                    model.CellSolarMonth.MonthName = monthesNames[solarMonths[solarMonthIndex].SexygesimalNamePositionIntoCycle - 1];

                    // The minor term's moment also serves as the month's start, shown in the month
                    // start date column.
                    jdInStdTZ = solarMonths[solarMonthIndex].MinorSolarTerm_JDStandardTime;

                    // The first month gives J1 on this row and Z1 on the next row.
                    model.CellSolarTermDesignation.SolarTermDesignation = $"J{solarMonthIndex + 1}";
                }
                else // odd i indicates a major term i.e. a Zhong
                {
                    jdInStdTZ = solarMonths[solarMonthIndex].MajorSolarTerm_JDStandardTime;

                    model.CellSolarTermDesignation.SolarTermDesignation = $"Z{solarMonthIndex + 1}";
                    // The index advances only after the major term, so each month supplies a J row
                    // and then a Z row. Row 2 therefore reads month 1 and is labelled J2.
                    solarMonthIndex = solarMonthIndex + 1;
                }

                // Date and time strings come from the same JD. Both the month start date and the
                // term start date columns show them.
                model.CellDate.GregorianDate = MyDateTime.JD_To_StringDayAndMonth(jdInStdTZ);
                model.CellDate.GregorianTime = MyDateTime.JD_To_24HoursStringTime(jdInStdTZ);
                model.CellSunLongitude.Longitude = $"{CoordinateTransformation.MapTo0To360Range(lonSwitch)}°";

                // The per-term details, such as the name, meaning, luo-pan direction and sign,
                // come straight from the stored entry at the same index i.
                model.CellSolarTerm.ChineseName = solarTermsSpecifics[i].ChineseName;
                model.CellSolarTerm.ChineseMarker = solarTermsSpecifics[i].ChineseMarker;
                model.CellMeaning.Meaning = solarTermsSpecifics[i].Meaning;
                model.CellMeaning.Interpretation = solarTermsSpecifics[i].Interpretation;
                model.CellLuoPanDirection.EightDirections = solarTermsSpecifics[i].EightDirections;
                model.CellLuoPanDirection.Azimuth = solarTermsSpecifics[i].Azimuth;
                model.CellLuoPanDirection.IsCardinalDirection = solarTermsSpecifics[i].IsCardinalDirection;
                model.CellLuoPanDirection.MountainHEXColor = solarTermsSpecifics[i].MountainHEXColor;

                model.CellAstrologicalSign.Id = solarTermsSpecifics[i].AstrologicalSignId;
                model.CellAstrologicalSign.Sign = solarTermsSpecifics[i].AstrologicalSign;
                model.CellAstrologicalSign.HEXColor = solarTermsSpecifics[i].AstrologicalSignHEXColor;

                solarTermsNameMarks.Add(model);

                // Moves the longitude on to the next term's value, 15 degrees further.
                lonSwitch += 15;
            }

            return solarTermsNameMarks;
        }

        private void CreateSolarTermsGridTable(List<TableSolarTerms> solarTerms)
        {
            // creating table's grid layout
            int columns = solarTermsColumns.Columns.Count;
            // One body row per model, so 24 rows.
            int rows = solarTerms.Count;

            var header_layout = FindViewById<GridLayout>(Resource.Id.header_table_layout);
            var table_layout = FindViewById<GridLayout>(Resource.Id.body_table_layout);

            // The header grid gets the same column count and the same dp widths as the body, which
            // keeps header and body cells lined up.
            header_layout.ColumnCount = columns;
            header_layout.RowCount = 1;
            header_layout.Orientation = GridLayout.Horizontal;

            table_layout.ColumnCount = columns;
            table_layout.RowCount = rows;
            table_layout.Orientation = GridLayout.Horizontal;

            // header's cells
            int headerPaddings = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            // A 1 dp divider converted to pixels. halfHeaderMargin uses integer division: at
            // density 3 the divider is 3 and the half is 1, so two neighbouring cells leave a
            // 2-pixel gap while the outer edges get 3; at density 1 the half is 0.
            int dividerHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);

            int halfHeaderMargin = dividerHeight / 2;

            // Every header cell gets a full top margin. The first column gets a full left edge and
            // the last column a full right edge; inner sides get half margins.
            for (var c = 0; c < columns; c++)
            {
                var param = new GridLayout.LayoutParams();
                // GetHeaderCell always returns a view; the null check mirrors the body loop.
                var v = GetHeaderCell(0, c, ref param);

                if (v != null)
                { 
                    // Converts the column's dp width to pixels, so the header column is exactly as
                    // wide as row 0 of the body.
                    param.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, solarTermsColumns.Columns[c].Width, Resources.DisplayMetrics);
                    param.Height = ViewGroup.LayoutParams.WrapContent;

                    if (c == 0)
                    {
                        param.SetMargins(dividerHeight, dividerHeight, halfHeaderMargin, halfHeaderMargin);
                    }
                    else if (c == columns - 1)
                    {
                        param.SetMargins(halfHeaderMargin, dividerHeight, dividerHeight, halfHeaderMargin);
                    }
                    else
                    {
                        param.SetMargins(halfHeaderMargin, dividerHeight, halfHeaderMargin, halfHeaderMargin);
                    }

                    v.SetPadding(headerPaddings, headerPaddings, headerPaddings, headerPaddings);
                    // Fill gravity stretches each view to its whole grid cell, so backgrounds in a
                    // row reach the same height.
                    param.SetGravity(GravityFlags.Fill);

                    v.LayoutParameters = param;
                    header_layout.AddView(v);
                }
            }

            // body's cells
            int rowPaddings = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            // This value is not a grid margin; it is passed to the builders, which use it as the
            // inner side margin of the text views inside a cell.
            int rowMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, left_right_margin, Resources.DisplayMetrics);
            int halfRowMargin = dividerHeight / 2;

            // For each row and column, a builder may return null when a view from an earlier row
            // already spans this cell. Such positions are skipped, leaving the spanning view in
            // place.
            for (var r = 0; r < rows; r++)
            {
                for (var c = 0; c < columns; c++)
                {
                    var param = new GridLayout.LayoutParams();
                    // param is passed by reference so that the builder can set the row and column
                    // specs, including a two-row span, before the sizes and margins are added
                    // here.
                    var v = GetViewOfCell(r, c, rowMargin, ref param, solarTerms);

                    if (v != null)
                    { 
                        // Only row 0 gets an explicit width; later rows use 0, so each column's
                        // width comes from its row-0 cell. Every builder returns a view for row 0,
                        // so every column gets a width.
                        param.Width = r == 0 ? (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, solarTermsColumns.Columns[c].Width, Resources.DisplayMetrics) : 0;
                        param.Height = ViewGroup.LayoutParams.WrapContent;

                        // Rows before the last get half margins at the top and bottom. The last
                        // row gets a full divider-height bottom margin to close the table, with
                        // the same full outer left and right edges as the header.
                        if(r < rows - 1)
                        { 
                            if (c == 0)
                            {
                                param.SetMargins(dividerHeight, halfRowMargin, halfRowMargin, halfRowMargin);
                            }
                            else if (c == columns - 1)
                            {
                                param.SetMargins(halfRowMargin, halfRowMargin, dividerHeight, halfRowMargin);
                            }
                            else
                            {
                                param.SetMargins(halfRowMargin, halfRowMargin, halfRowMargin, halfRowMargin);
                            }
                        }
                        else
                        {
                            if (c == 0)
                            {
                                param.SetMargins(dividerHeight, halfRowMargin, halfRowMargin, dividerHeight);
                            }
                            else if (c == columns - 1)
                            {
                                param.SetMargins(halfRowMargin, halfRowMargin, dividerHeight, dividerHeight);
                            }
                            else
                            {
                                param.SetMargins(halfRowMargin, halfRowMargin, halfRowMargin, dividerHeight);
                            }
                        }

                        v.SetPadding(rowPaddings, rowPaddings, rowPaddings, rowPaddings);
                        param.SetGravity(GravityFlags.Fill);

                        v.LayoutParameters = param;
                        table_layout.AddView(v);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the column index cast to SolarTermsColumns.ColumnsSequence, so the index
        /// must equal the enum value; a column without a case gets no view. The month-name and
        /// longitude builders do not take lrMargin.
        /// </summary>
        private View GetViewOfCell(int row, int column, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // leftmost to rightmost columns are:
            // 1. MonthId
            // 2. month start date
            // 3. solar term start date
            // 4. celestial stem id
            // 5. solar month chinese name
            // 6. astrological sign
            // 7. luo-pan direction
            // 8. sun's ecliptical longitude
            // 9. solar term name

            switch ((SolarTermsColumns.ColumnsSequence)column)
            {
                case SolarTermsColumns.ColumnsSequence.SolarMonthNumber:
                    return GetColumn_SolarMonthNumberCell(row, column, lrMargin, ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.SolarMonthStartDate:
                    return GetColumn_SolarMonthStartDateCell(row, column, lrMargin, ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.SolarTermStartDate:
                    return GetColumn_SolarTermStartDateCell(row, column, lrMargin, ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.CelestialStem:
                    return GetColumn_CelestialStemCell(row, column, lrMargin,  ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.SolarMonthChineseName:
                    return GetColumn_SolarMonthChineseNameCell(row, column,  ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.AstrologySign:
                    return GetColumn_AstrologicalCell(row, column, lrMargin, ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.LuoPanDirection:
                    return GetColumn_LuoPanDirectionCell(row, column, lrMargin, ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.SunLongitude:
                    return GetColumn_SunLongitudeCell(row, column,  ref param, solarTerms);
                case SolarTermsColumns.ColumnsSequence.SolarTerm:
                    return GetColumn_SolarTermCell(row, column, lrMargin, ref param, solarTerms);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Called with r always 0, so every header cell lands in the single header row at its own
        /// column.
        /// </summary>
        private View GetHeaderCell(int r, int c, ref GridLayout.LayoutParams param)
        {
            var headerTv = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            headerTv.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            headerTv.Text = solarTermsColumns.Columns[c].HeaderName;
            headerTv.Background = Header_Background;

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return headerTv;
        }

        /// <summary>
        /// Builds views only for even rows (0, 2, …, 22 with 24 rows); odd rows return null. The
        /// second test rejects any r past the end of the list.
        /// </summary>
        private View GetColumn_SolarMonthNumberCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // not ordinal, only odd rows
            if (r % 2 != 0 || ((r + 1) > solarTerms.Count))
            {
                return null;
            }

            // body cell's layout params
            var tv_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // The month number is centred with the same side margin that the other text cells use.
            tv_layoutParams.SetMargins(lrMargin, 0, lrMargin, 0);

            var solarMonthIdTv = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };

            solarMonthIdTv.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            // CellSolarMonth.Id is filled only on even rows, which are the only rows read here.
            solarMonthIdTv.Text = $"{solarTerms[r].CellSolarMonth.Id}";
            solarMonthIdTv.LayoutParameters = tv_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.Center);
            layout.Background = Rows_NormalBackground;
            layout.AddView(solarMonthIdTv);

            param.ColumnSpec = GridLayout.InvokeSpec(c);
            // The span of 2 covers the month's J row and Z row, so one cell stands beside both
            // terms.
            param.RowSpec = GridLayout.InvokeSpec(r, 2);

            return layout;
        }

        /// <summary>
        /// Uses the same even-row filter. Because the even row is the minor term, its date and time
        /// are the start of the month.
        /// </summary>
        private View GetColumn_SolarMonthStartDateCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // not ordinal, only odd rows
            if (r % 2 != 0 || ((r + 1) > solarTerms.Count))
            {
                return null;
            }

            // body cell's layout params
            var tv_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            tv_layoutParams.SetMargins(lrMargin, 0, lrMargin, 0);

            // month start date
            var tvDate = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            tvDate.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            tvDate.Text = solarTerms[r].CellDate.GregorianDate;
            // The date line is bold and the time below it is smaller and grey.
            tvDate.SetTypeface(null, TypefaceStyle.Bold);
            tvDate.LayoutParameters = tv_layoutParams;

            var tvTime = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            tvTime.SetTextSize(ComplexUnitType.Sp, font_size_secondary);
            tvTime.Text = solarTerms[r].CellDate.GregorianTime;
            tvTime.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.DarkerGray, null)));
            tvTime.LayoutParameters = tv_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical,
            };
            layout.SetGravity(GravityFlags.Center);
            // The cell is tinted with a radial gradient from white to the even row's
            // MountainHEXColor, taken from the stored term details.
            var colors = new int[]
                {
                    Color.ParseColor("#FFFFFF"),
                    Color.ParseColor(solarTerms[r].CellLuoPanDirection.MountainHEXColor ?? "")
                };
            var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, colors);
            gd.SetGradientType(GradientType.RadialGradient);
            gd.SetGradientRadius(400f);
            gd.SetGradientCenter(0.5f, 0.5f);
            layout.Background = gd;
            layout.AddView(tvDate);
            layout.AddView(tvTime);

            param.ColumnSpec = GridLayout.InvokeSpec(c);
            param.RowSpec = GridLayout.InvokeSpec(r, 2);

            return layout;
        }

        /// <summary>
        /// Built for every row. The second line shows a 15-degree arc starting at the stored
        /// azimuth; an Azimuth of 45 displays as "45°-60°".
        /// </summary>
        private View GetColumn_LuoPanDirectionCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // body cell's layout params
            var tv_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            tv_layoutParams.SetMargins(lrMargin, 0, lrMargin, 0);

            var tvDirection = new TextView(this);
            tvDirection.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            tvDirection.Text = solarTerms[r].CellLuoPanDirection.EightDirections;
            tvDirection.LayoutParameters = tv_layoutParams;

            var tvDegree = new TextView(this);
            tvDegree.SetTextSize(ComplexUnitType.Sp, font_size_secondary);
            tvDegree.Text = $"{solarTerms[r].CellLuoPanDirection.Azimuth}°-{solarTerms[r].CellLuoPanDirection.Azimuth + 15}°";
            tvDegree.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.DarkerGray, null)));
            tvDegree.LayoutParameters = tv_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.Center);

            // Cardinal directions are shown with the direction text in bold.
            if (solarTerms[r].CellLuoPanDirection.IsCardinalDirection)
            {
                tvDirection.SetTypeface(null, TypefaceStyle.Bold);
            }

            layout.Background = Rows_NormalBackground;
            layout.AddView(tvDirection);
            layout.AddView(tvDegree);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return layout;
        }
        /// <summary>
        /// Even rows only, spanning two rows like the other month-level columns.
        /// </summary>
        private View GetColumn_CelestialStemCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // not ordinal, only odd rows
            if (r % 2 != 0 || ((r + 1) > solarTerms.Count))
            {
                return null;
            }

            // body cell's layout params
            var imageview_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, image_size + 10);
            imageview_layoutParams.Gravity = GravityFlags.CenterHorizontal;
            imageview_layoutParams.SetMargins(0, 10, 0, 10);

            var imageview = new ImageView(this);
            // The stem Id is 1-based, so subtracting 1 gives its position in the thumbnail table.
            imageview.SetImageResource(LocalData.CelestianStemsThumbIds[solarTerms[r].CellCelestialStem.Id - 1]);
            imageview.LayoutParameters = imageview_layoutParams;

            var element = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            element.SetMargins(0, 5, 0, 0);

            // Spaces become line breaks so that a multi-word element name stacks in a narrow
            // column instead of widening it.
            StringBuilder sb = new StringBuilder(solarTerms[r].CellCelestialStem.ElementName);
            sb.Replace(" ", "\n");

            var tvCellCelestialStemElement = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            tvCellCelestialStemElement.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            tvCellCelestialStemElement.Text = sb.ToString();
            tvCellCelestialStemElement.LayoutParameters = element;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.CenterVertical);
            var colors = new int[]
                {
                    Color.ParseColor("#FFFFFF"),
                    Color.ParseColor(solarTerms[r].CellCelestialStem.CelestialStemHEXColor)
                };
            var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, colors);
            gd.SetGradientType(GradientType.RadialGradient);
            gd.SetGradientRadius(400f);
            gd.SetGradientCenter(0.5f, 0.5f);
            layout.Background = gd;
            layout.AddView(imageview);
            layout.AddView(tvCellCelestialStemElement);

            param.ColumnSpec = GridLayout.InvokeSpec(c);
            param.RowSpec = GridLayout.InvokeSpec(r, 2);

            return layout;
        }

        /// <summary>
        /// Even rows only. Unlike the stem column, the image index is used without subtracting 1,
        /// because TerrestrialBranchId was stored 0-based.
        /// </summary>
        private View GetColumn_SolarMonthChineseNameCell(int r, int c, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // not ordinal, only odd rows
            if (r % 2 != 0 || ((r + 1) > solarTerms.Count))
            {
                return null;
            }

            // body cell's table layout params
            var imageview_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, image_size + 10);
            imageview_layoutParams.Gravity = GravityFlags.CenterHorizontal;
            imageview_layoutParams.SetMargins(0, 10, 0, 10);

            var imageview = new ImageView(this);
            imageview.SetImageResource(LocalData.TerrestialBranchesThumbIds[solarTerms[r].CellSolarMonth.TerrestrialBranchId]);
            imageview.LayoutParameters = imageview_layoutParams;

            var monthName_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            monthName_layoutParams.SetMargins(0, 5, 0, 0);

            // Spaces in the month name become line breaks, as in the element name of the stem
            // column.
            StringBuilder sb = new StringBuilder(solarTerms[r].CellSolarMonth.MonthName);
            sb.Replace(" ", "\n");

            var monthName = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            monthName.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            monthName.Text = sb.ToString();
            monthName.LayoutParameters = monthName_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.CenterVertical);
            // The tint uses the stem colour, the same one the stem column uses, so the two cells
            // of a month share a colour.
            var colors = new int[]
                {
                    Color.ParseColor("#FFFFFF"),
                    Color.ParseColor(solarTerms[r].CellCelestialStem.CelestialStemHEXColor)
                };
            var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, colors);
            gd.SetGradientType(GradientType.RadialGradient);
            gd.SetGradientRadius(400f);
            gd.SetGradientCenter(0.5f, 0.5f);
            layout.Background = gd;
            layout.AddView(imageview);
            layout.AddView(monthName);

            param.ColumnSpec = GridLayout.InvokeSpec(c);
            param.RowSpec = GridLayout.InvokeSpec(r, 2);

            return layout;
        }

        /// <summary>
        /// Returns null for even rows after row 0. Views are built for row 0 and every odd row,
        /// which shifts this column by one row against the month columns.
        /// </summary>
        private View GetColumn_AstrologicalCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            if ((r > 0) && (r < solarTerms.Count) && (r % 2 == 0))
            {
                return null;
            }

            // body cell's table layout params
            var imageview_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, image_size);
            imageview_layoutParams.Gravity = GravityFlags.CenterHorizontal;
            imageview_layoutParams.SetMargins(0, 10, 0, 10);

            var imageview = new ImageView(this);
            // The sign Id is 1-based, so subtracting 1 gives its position in the thumbnail table.
            imageview.SetImageResource(LocalData.ZodiacalSignsThumbIds[solarTerms[r].CellAstrologicalSign.Id - 1]);
            imageview.LayoutParameters = imageview_layoutParams;

            var signName_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            signName_layoutParams.SetMargins(0, 5, 0, 0);

            var signName = new TextView(this)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            signName.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            signName.Text = solarTerms[r].CellAstrologicalSign.Sign;
            signName.LayoutParameters = signName_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.CenterVertical);
            // The tint uses the sign's own colour, with a 500-pixel radius instead of the 400 the
            // other cells use.
            var colors = new int[]
                {
                    Color.ParseColor("#FFFFFF"),
                    Color.ParseColor(solarTerms[r].CellAstrologicalSign.HEXColor)
                };
            var gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, colors);
            gd.SetGradientType(GradientType.RadialGradient);
            gd.SetGradientRadius(500f);
            gd.SetGradientCenter(0.5f, 0.5f);
            layout.Background = gd;
            layout.AddView(imageview);
            layout.AddView(signName);


            param.ColumnSpec = GridLayout.InvokeSpec(c);

            // Traced with 24 rows: r=1 spans rows 1–2, r=21 spans rows 21–22, and r=23, the last
            // row, spans only itself, as does r=0.
            if (r % 2 != 0 && r < (solarTerms.Count - 1))
            {
                param.RowSpec = GridLayout.InvokeSpec(r, 2);
            }
            else
            {
                param.RowSpec = GridLayout.InvokeSpec(r);
            }

            return layout;
        }

        /// <summary>
        /// Built for every row. It shows the longitude string computed for that row in
        /// CalculateSolarMonthesOfSuiYear.
        /// </summary>
        private View GetColumn_SunLongitudeCell(int r, int c,ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
           var longitudeTv = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            longitudeTv.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            longitudeTv.Text = solarTerms[r].CellSunLongitude.Longitude;

            // Odd rows, the major terms, are bold on the flat RowsColor; even rows get the
            // gradient.
            if (r % 2 != 0)
            {
                longitudeTv.SetTypeface(null, TypefaceStyle.Bold);
                longitudeTv.SetBackgroundColor(RowsColor);
            }
            else
            {
                longitudeTv.Background = Rows_NormalBackground;
            }

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return longitudeTv;
        }

        /// <summary>
        /// Built for every row, with the term's own date and time. Odd rows get bold text on
        /// RowsColor, like the longitude column.
        /// </summary>
        private View GetColumn_SolarTermStartDateCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // body cell's table layout params
            var tv_layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            tv_layoutParams.SetMargins(lrMargin, 0, lrMargin, 0);

            // solar term's start date
            var tvDate = new TextView(this);
            tvDate.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            tvDate.Text = solarTerms[r].CellDate.GregorianDate;
            tvDate.LayoutParameters = tv_layoutParams;

            var tvTime = new TextView(this);
            tvTime.SetTextSize(ComplexUnitType.Sp, font_size_secondary);
            tvTime.Text = solarTerms[r].CellDate.GregorianTime;
            tvTime.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.DarkerGray, null)));
            tvTime.LayoutParameters = tv_layoutParams;

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            layout.SetGravity(GravityFlags.Center);

            if (r % 2 != 0)
            {
                tvDate.SetTypeface(null, TypefaceStyle.Bold);
                tvTime.SetTypeface(null, TypefaceStyle.Bold);
                layout.SetBackgroundColor(RowsColor);
            }
            else
            {
               layout.Background = Rows_NormalBackground;
            }

            layout.AddView(tvDate);
            layout.AddView(tvTime);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return layout;
        }

        /// <summary>
        /// The cell has a fixed-width box holding the J or Z designation, followed by a stack with
        /// the meaning above the smaller grey Chinese name.
        /// </summary>
        private View GetColumn_SolarTermCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableSolarTerms> solarTerms)
        {
            // id column's layout params
            var marginLayoutParams = new LinearLayout.LayoutParams((int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 24, Resources.DisplayMetrics), ViewGroup.LayoutParams.WrapContent);
            marginLayoutParams.SetMargins(lrMargin, 0, lrMargin, 0);

            var mainLayout = new LinearLayout(this)
            {
                Orientation = Orientation.Horizontal
            };
            mainLayout.SetGravity(GravityFlags.Start | GravityFlags.CenterVertical);

            // id column
            var marginLayout = new LinearLayout(this);
            marginLayout.SetGravity(GravityFlags.Center);
            marginLayout.LayoutParameters = marginLayoutParams;

            var idTv = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            idTv.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            idTv.Text = solarTerms[r].CellSolarTermDesignation.SolarTermDesignation;

            if (r % 2 != 0)
            {
                idTv.SetTypeface(null, TypefaceStyle.Bold);
            }

            marginLayout.AddView(idTv);

            // name & meaning column
            var rightLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Only a right margin is set, because the designation box already supplies the space
            // on the left.
            rightLayoutParams.SetMargins(0, 0, lrMargin, 0);

            var rightLayout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical
            };
            rightLayout.SetGravity(GravityFlags.Center);

            rightLayout.LayoutParameters = rightLayoutParams;

            var meaningTv = new TextView(this)
            {
                Gravity = GravityFlags.Start
            };
            meaningTv.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            meaningTv.Text = solarTerms[r].CellMeaning.Meaning;

            // terms
            var nameTv = new TextView(this)
            {
                Gravity = GravityFlags.Start
            };
            nameTv.SetTextSize(ComplexUnitType.Sp, font_size_secondary);
            nameTv.Text = solarTerms[r].CellSolarTerm.ChineseName;
            nameTv.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.DarkerGray, null)));

            // Odd rows make both text lines bold and switch the whole cell to the flat RowsColor.
            if (r % 2 != 0)
            {
                meaningTv.SetTypeface(null, TypefaceStyle.Bold);
                nameTv.SetTypeface(null, TypefaceStyle.Bold);
                mainLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                mainLayout.Background = Rows_NormalBackground;
            }

            rightLayout.AddView(meaningTv);
            rightLayout.AddView(nameTv);

            mainLayout.AddView(marginLayout);
            mainLayout.AddView(rightLayout);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return mainLayout;
        }

        /// <summary>
        /// Every menu item is handed to the base class's handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            RunOnUiThread(new Action(() =>
            {
           }));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Releases the calculator singleton prepared by Init in
            // CalculateSolarMonthesOfSuiYear. Each new creation of this activity calls Init again
            // before it reads Instance.
            SolarMonthsOfYearCalculate.Instance.Dispose();
        }
    }
}
