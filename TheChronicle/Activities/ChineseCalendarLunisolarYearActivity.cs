/*
 * Shows one Chinese lunisolar year as a table with one row per lunar month. OnCreate takes the
 * Gregorian year from the SelectedYear intent extra, or else the current year.
 * CalculateLunarMonthsOfNianLunisolarYear merges that year's computed months with month names read
 * from the database into TableLunisolarMonths rows. CreateLunarMonthsGridTable then lays the rows
 * out in two GridLayouts, one for the headers and one for the content, building each content cell
 * through the column-specific method chosen in GetViewOfCell. lunisolarMonthsColumns supplies the
 * column count, widths and header names, so it must exist before the grid is built.
 * ComparesLeapMonth separately matches computed leap months against lines of the LeapMonth.txt
 * asset.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.GridLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using TheChronicle.Fragments;
using TheChronicle.Helpers;
using TheChronicle.Models;
using static Android.Views.View;
using GridLayout = AndroidX.GridLayout.Widget.GridLayout;

namespace TheChronicle.Activities
{
    /// <summary>
    /// Declares MainActivity as the Up-navigation parent, both through the attribute and through
    /// the support-library parent metadata key.
    /// </summary>
    [Activity(Label = "Chinese Calendar", ParentActivity = typeof(MainActivity))]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "TheChronicle.activities.MainActivity")]

    public class ChineseCalendarLunisolarYearActivity : BaseActivity
    {
        /// <summary>
        /// Layout that holds mainLayout and the two grid layouts that OnCreate and
        /// CreateLunarMonthsGridTable look up by id.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.activity_chinese_calendar_lunisolar_year;

        /// <summary>
        /// Text sizes in sp: the primary size is used for all main cell and header text, the
        /// secondary size only for the time line under the Gregorian date.
        /// </summary>
        private int font_size_primary = 12;
        private int font_size_secondary = 10;

        /// <summary>
        /// Left and right margin in dp around each cell's text. CreateLunarMonthsGridTable converts
        /// it to pixels once and passes the result to every cell builder.
        /// </summary>
        private int left_right_margin = 5;

        /// <summary>
        /// Each read builds a new two-stop, top-to-bottom linear gradient, so every caller gets its
        /// own drawable instance rather than a shared one.
        /// </summary>
        private GradientDrawable Page_Background
        {
            get
            {
                var Colors = new int[] {
                    (int) Color.ParseColor("#0B2D50"),
                    (int) Color.ParseColor("#0037A1")
                };

                var gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.TopBottom, Colors);
                gradientDrawable.SetGradientType(GradientType.LinearGradient);
                return gradientDrawable;
            }
        }

        /// <summary>
        /// Each read builds a new radial gradient from a three-color list, centred in the view with
        /// a radius of 400 pixels. GetHeaderCell gives every header cell its own instance.
        /// </summary>
        private GradientDrawable Header_Background
        {
            get
            {
                var Colors = new int[] {
                    (int) Color.ParseColor("#FFFFFF"),
                    (int) Color.ParseColor("#FFFE90"),
                    (int) Color.ParseColor("#FFFE90")
                };

                var gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.TlBr, Colors);
                gradientDrawable.SetGradientType(GradientType.RadialGradient);
                gradientDrawable.SetGradientRadius(400);
                gradientDrawable.SetGradientCenter(0.5f, 0.5f);
                return gradientDrawable;
            }
        }

        /// <summary>
        /// Built the same way as Header_Background but with its own colors. Every non-leap content
        /// cell reads it once, so each cell gets a separate instance.
        /// </summary>
        private GradientDrawable Rows_NormalBackground
        {
            get
            {
                var Colors = new int[] {
                    (int) Color.ParseColor("#FFFFFF"),
                    (int) Color.ParseColor("#FEFAEE"),
                    (int) Color.ParseColor("#FEFAEE")
                };

                var gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.TlBr, Colors);
                gradientDrawable.SetGradientType(GradientType.RadialGradient);
                gradientDrawable.SetGradientRadius(400);
                gradientDrawable.SetGradientCenter(0.5f, 0.5f);
                return gradientDrawable;
            }
        }

        /// <summary>
        /// Column definitions with count, order, dp widths and header names. OnCreate assigns this
        /// before the grid is built, because CreateLunarMonthsGridTable and GetHeaderCell read
        /// Columns.
        /// </summary>
        LunisolarMonthsColumns lunisolarMonthsColumns;
        /// <summary>
        /// Flat background given to every cell of a leap-month row in place of
        /// Rows_NormalBackground, so the whole row stands out.
        /// </summary>
        static Color RowsColor = Color.ParseColor("#e8ffe8");

        /// <summary>
        /// Inclusive Gregorian year range that ComparesLeapMonth checks. Lines whose date falls
        /// outside 1805..2050 are skipped.
        /// </summary>
        static int testDateFrom = 1805;
        static int testDateTo = 2050;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Must run before CreateLunarMonthsGridTable, which reads Columns for the count, the
            // widths and the header text.
            lunisolarMonthsColumns = new LunisolarMonthsColumns(this);

            var LinearLayout = FindViewById<LinearLayout>(Resource.Id.mainLayout);
            LinearLayout.Background = Page_Background;

            // Defaults to the current year. If extras exist but lack the SelectedYear key, GetInt
            // returns its default of 0, and 0 is then passed on as the year.
            int selectedYear = DateTime.Now.Year;
            Bundle extras = Intent.Extras;

            if (extras != null)
            {
                selectedYear = extras.GetInt("SelectedYear");
            }

            // Data is computed before any view is made, because the list's count sets the content
            // grid's row count.
            List<TableLunisolarMonths> lunarMonths = CalculateLunarMonthsOfNianLunisolarYear(selectedYear);
            CreateLunarMonthsGridTable(lunarMonths);
        }

        /// <summary>
        /// Comparisons of the date of the leap month obtained after archive data 
        /// with the correct leap months from the text file to control the calculation
        /// Call it into the OnCreate method temporarily
        /// </summary>
        static void ComparesLeapMonth(List<LunisolarMonth> startingLeapMonthOfYear)
        {
            // Each asset line has the form month-code '=' Gregorian date. The date is compared
            // with the first computed leap month whose new moon falls in the same Gregorian year.
            try
            {
                // The whole asset is read into stringList first, so the stream is closed before
                // any parsing or comparison runs.
                AssetManager assets = Android.App.Application.Context.Assets;
                List<string> stringList = new List<string>();

                // Read the control list of leaping months from a text file
                using (StreamReader streamReader = new StreamReader(assets.Open("LeapMonth.txt")))
                {
                    string line;

                    while ((line = streamReader.ReadLine()) != null)
                    {
                        stringList.Add(line);
                    }
                }

                int records = 0;

                for (int i = 0; i < stringList.Count; i++)
                {
                    // A line without '=' splits into a single part and is dropped by the length
                    // check.
                    string[] parts = stringList[i].Split('=');

                    if (parts != null && parts.Count() >= 2)
                    {
                        // 1997-06-20 CE
                        var gregorianDateElements = Regex.Replace(parts[1], "[CE ]", "").Split('-');
                        // Stripping every C, E and space leaves year-month-day, so 1997-06-20
                        // splits into 1997, 6 and 20. A field that fails to parse leaves 0.
                        var year = 0; int.TryParse(gregorianDateElements[0], out year);
                        var month = 0; int.TryParse(gregorianDateElements[1], out month);
                        var day = 0; int.TryParse(gregorianDateElements[2], out day);
                        DateTime myDate = new DateTime(year, month, day);

                        // L4-05-- CHL*
                        var hebrewMonthElements = Regex.Replace(parts[0], "[CHL* ]", "").Split('-');
                        // Uses the third dash-separated field of the left side after C, H, L, *
                        // and spaces are removed. A non-numeric field gives 0.
                        var nessesaryMonth = 0; int.TryParse(hebrewMonthElements[2], out nessesaryMonth);

                        // Only lines with a nonzero year, month and day whose year lies inside
                        // testDateFrom..testDateTo reach the comparison.
                        if (year != 0 && month != 0 && day != 0 && (myDate.Year >= testDateFrom && myDate.Year <= testDateTo))
                        {
                            // Takes the first computed leap month whose standard-time new moon
                            // lies in the line's year. If there is none, the line is skipped.
                            LunisolarMonth startingLeapMonth = startingLeapMonthOfYear.FirstOrDefault(leapMonth => leapMonth.NewMoon_StandardTime.Year == year);

                            if (startingLeapMonth != null)
                            {
                                // Despite its name, this holds the computed new moon time, not the
                                // date read from the text.
                                var leapMonthDateFromTxt = startingLeapMonth.NewMoon_StandardTime;
                                // Negative when the text date is earlier than the computed new
                                // moon, zero when they are equal, and positive when it is later.
                                // Each branch formats one numbered report line and advances
                                // records by one.
                                var compareLeapMonths = DateTime.Compare(myDate, leapMonthDateFromTxt);
                                var leapMonthNumber = startingLeapMonth.MonthNumber;
                                var textMonthNumber = nessesaryMonth;

                                if (compareLeapMonths < 0)
                                {
                                    string results = string.Format("№{0} Моя дата: {1} Месяц-{2} раньше, чем: {3} Месяц-{4}", ++records, leapMonthDateFromTxt.ToString("dd.MMMM.yyyy HH:mm"), startingLeapMonth.MonthNumber, myDate.ToString("dd.MMMM.yyyy"), textMonthNumber);
                                }
                                else if (compareLeapMonths == 0)
                                {
                                    string results = string.Format("№{0} Моя дата: {1} Месяц-{2} = {3} Месяц-{4}", ++records, leapMonthDateFromTxt.ToString("dd.MMMM.yyyy HH:mm"), startingLeapMonth.MonthNumber, myDate.ToString("dd.MMMM.yyyy"), textMonthNumber);
                                }
                                else
                                {
                                    string results = string.Format("№{0} Моя дата: {1} Месяц-{2} позже, чем: {3} Месяц-{4}", ++records, leapMonthDateFromTxt.ToString("dd.MMMM.yyyy HH:mm"), startingLeapMonth.MonthNumber, myDate.ToString("dd.MMMM.yyyy"), textMonthNumber);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {

            }
        }

        List<TableLunisolarMonths> CalculateLunarMonthsOfNianLunisolarYear(int gregorianYear)
        {
            // Database list of month names and related texts. Rows read it at position index, not
            // r, at positions 0 through 11.
            var LunarMonths = DataAccessNative.DataAccess.Instance.GetChineseLunisolarMonthsSpecifics();

            List<TableLunisolarMonths> tableLunisolarMonths = new List<TableLunisolarMonths>();

            // Get lunar months for current year
            LunisolarMonthsOfYearCalculate.Init(ChineseCalendarFragment.GTimeZoneOffsetType);
            LunisolarYear luninsolarYear = LunisolarMonthsOfYearCalculate.Instance.CalculateLuninsolarYear(gregorianYear);

            // Lookup lists for stem and branch names. They are indexed below with the 1-based Stem
            // and Branch values of each computed month.
            var cellestianStemCount = DataAccessNative.DataAccess.Instance.GetChineseCelestialStems();
            var terrestrialBranchCount = DataAccessNative.DataAccess.Instance.GetTerrestrialBranches();

            // isLeapMonth records that the leap month has been met, so the step back happens at
            // most once. index is the database position, and after a leap month it trails r by
            // one.
            bool isLeapMonth = false;
            int index = 0;

            // Trace for a 13-month year whose leap month is r = 4: rows 0 to 3 use entries 0 to 3,
            // row 4 steps index back to 3 and shares entry 3, and rows 5 to 12 use entries 4 to
            // 11. A 12-month year maps r straight to index.
            for (int r = 0; r < luninsolarYear.LunarMonths.Count; r++)
            {
                TableLunisolarMonths table = new TableLunisolarMonths();

                // Gregorian date and time text come from the new moon's standard-time Julian Day
                // of month r. Month number, leap flag and length come from its begin date.
                table.CellDate.GregorianDate = MyDateTime.JD_To_StringDayAndMonth(luninsolarYear.LunarMonths[r].NewMoon_JDStandardTime, true);
                table.CellDate.GregorianTime = MyDateTime.JD_To_24HoursStringTime(luninsolarYear.LunarMonths[r].NewMoon_JDStandardTime, true);

                table.CellLunarMonth.MonthNumber = luninsolarYear.LunarMonths[r].LunarMonthBeginDate.Month;
                table.CellLunarMonth.IsLeapMonth = luninsolarYear.LunarMonths[r].LunarMonthBeginDate.LeapMonth;
                table.CellLunarMonth.TotalDays = luninsolarYear.LunarMonths[r].TotalDays;

                // Хак для того, чтобы не писать красу - код руками
                // Suppose that a leap month occurs in the middle of the year
                // Thanks to this hack, the data from the database will not shift
                if (!isLeapMonth)
                {
                    // Until the leap month is found, index equals r, so this tests the current
                    // month. At r > 0 the leap month steps index back by one to share the previous
                    // month's entry. At r = 0 there is nothing to step back to, so index stays 0.
                    if (luninsolarYear.LunarMonths[index].LunarMonthBeginDate.LeapMonth == true)
                    {
                        if (index > 0)
                        {
                            index--;
                        }

                        isLeapMonth = true;
                    }
                }

                // This is a hack
                // In the year of the leap month, there are 13 months, and in such a year, the 13th month will break the loop
                // This is a breach of the control.
                if (index >= 12)
                {
                    // Caps index at 11. If the leap month is r = 0, index reaches 12 on the last
                    // of 13 rows and drops to 11, so rows 11 and 12 share entry 11. With a later
                    // leap month, the step back already keeps index at 11 or below.
                    index = index - 1;
                }

                // Thanks to the peepholes, we get the correct data
                table.CellLunarMonth.Name = LunarMonths[index].Name;
                // Both the normal name and the leap name are copied. GetColumn_ModernMonthNameCell
                // chooses one by IsLeapMonth, so a leap row shows the LeapMonthName of the entry
                // it shares with the month before it.
                table.CellLunarMonth.LeapMonthName = LunarMonths[index].LeapMonthName;
                table.CellLunarMonth.EarlyBranchName = LunarMonths[index].EarlyBranchName;

                // I take out the Stem and Trunk in separate variables because that's how it turns out
                var stem = luninsolarYear.LunarMonths[r].ChineseNameOfTheMonth.Stem;
                var branch = luninsolarYear.LunarMonths[r].ChineseNameOfTheMonth.Branch;

                // Stem and Branch are treated as 1-based: a stem of 1 reads element 0. A value of
                // 0, or one above the list length, would throw.
                table.CellLunarMonth.CellestianStemChineseName = cellestianStemCount[stem - 1].Stem;
                table.CellLunarMonth.TerrestrialBranchChineseName = terrestrialBranchCount[branch - 1].Name;

                // We get the correct phenological name in the loop
                // Through a hole in the loop
                table.CellLunarMonth.PhenologicalName = LunarMonths[index].PhenologicalName;

                tableLunisolarMonths.Add(table);
                // Advances after every row, leap or not. The one-time step back earlier is what
                // keeps later names aligned.
                index++;
            }

            return tableLunisolarMonths;
        }

        void CreateLunarMonthsGridTable(List<TableLunisolarMonths> lunarMonths)
        {
            // Grid shape follows the column definitions and the month count, for example 13
            // content rows in a year with a leap month.
            int columnsCount = lunisolarMonthsColumns.Columns.Count;
            int monthsCount = lunarMonths.Count;

            var gridHeaders = FindViewById<GridLayout>(Resource.Id.gridLayoutHeadersTable);
            var gridContent = FindViewById<GridLayout>(Resource.Id.gridLayoutContentTable);

            // Part 1. Headers

            gridHeaders.ColumnCount = columnsCount;
            gridHeaders.RowCount = 1;
            gridHeaders.Orientation = GridLayout.Horizontal;

            //Part 2. Rows

            gridContent.ColumnCount = columnsCount;
            gridContent.RowCount = monthsCount;
            gridContent.Orientation = GridLayout.Horizontal;

            // dp values become pixels for the current density, and the int casts truncate. At
            // density 1.5 the 1 dp line width is 1 px and cellMargins is 1 / 2 = 0. At density 2
            // they are 2 and 1.
            var cellPadding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            var paramsGridTableWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
            var lrMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, left_right_margin, Resources.DisplayMetrics);
            // Inner edges get half the line width, so two neighbouring cells together leave one
            // full line width between them. Outer edges of the table get the full width.
            var cellMargins = paramsGridTableWidth / 2;

            // Create the column headers of the grid control
            for (int column = 0; column < columnsCount; column++)
            {
                GridLayout.LayoutParams gridParams = new GridLayout.LayoutParams();
                // The header row is always row 0. GetHeaderCell sets the row and column spec on
                // gridParams, and this loop then adds height, width, margins and gravity.
                View cell = GetHeaderCell(0, column, ref gridParams);

                if (cell != null)
                {
                    gridParams.Height = ViewGroup.LayoutParams.WrapContent;
                    // Header width comes from the column's dp width. Content row 0 later gets the
                    // same width, so both grids size each column alike.
                    gridParams.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, lunisolarMonthsColumns.Columns[column].Width, Resources.DisplayMetrics);

                    // Teying the control on ActivityRules to frame and make margins
                    if (column == 0)
                    {
                        // First column: full left and top margins. Last column: full right and top
                        // margins. Others: half side margins with a full top. Every header cell
                        // gets a half bottom margin.
                        gridParams.SetMargins(paramsGridTableWidth, paramsGridTableWidth, cellMargins, cellMargins);
                    }
                    else if (column == (columnsCount - 1))
                    {
                        gridParams.SetMargins(cellMargins, paramsGridTableWidth, paramsGridTableWidth, cellMargins);
                    }
                    else
                    {
                        gridParams.SetMargins(cellMargins, paramsGridTableWidth, cellMargins, cellMargins);
                    }

                    cell.SetPadding(cellPadding, cellPadding, cellPadding, cellPadding);

                    // Set the cell content Gravity
                    gridParams.SetGravity((int)GravityFlags.Fill);
                    // Fill gravity stretches the view over its whole grid cell, so the background
                    // covers the full column width even when the text is narrower.
                    cell.LayoutParameters = gridParams;

                    // Add this cell to grid view
                    gridHeaders.AddView(cell);
                }
            }

            // Walks the grid row by row. column advances on every pass and wraps to 0 with month +
            // 1 at columnsCount, so the loop runs monthsCount × columnsCount times; with 6
            // columns, 12 months give 72 passes.
            for (int month = 0, column = 0; month < monthsCount;)
            {
                GridLayout.LayoutParams gridParams = new GridLayout.LayoutParams();
                // A null cell, returned for a column index with no builder, is not added. column
                // still advances, so the later cells keep their positions.
                View cell = GetViewOfCell(month, column, lrMargin, ref gridParams, lunarMonths);

                if (cell != null)
                {
                    gridParams.Height = ViewGroup.LayoutParams.WrapContent;
                    // Only row 0 gets an explicit pixel width. Later rows get 0 and, with Fill
                    // gravity, stretch to the column width that row 0 sets.
                    gridParams.Width = month == 0 ? (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, lunisolarMonthsColumns.Columns[column].Width, Resources.DisplayMetrics) : 0;

                    // Tying the control on ActivityRules to frame and make margins
                    if (month < monthsCount - 1)
                    {
                        // Rows above the last get half top and bottom margins, with a full left
                        // margin on column 0 and a full right margin on the last column.
                        if (column == 0)
                        {
                            gridParams.SetMargins(paramsGridTableWidth, cellMargins, cellMargins, cellMargins);
                        }
                        else if (column == (columnsCount - 1))
                        {
                            gridParams.SetMargins(cellMargins, cellMargins, paramsGridTableWidth, cellMargins);
                        }
                        else
                        {
                            gridParams.SetMargins(cellMargins, cellMargins, cellMargins, cellMargins);
                        }
                    }
                    else
                    {
                        // The last row swaps in a full bottom margin, which closes the table's
                        // lower edge. Its side margins follow the same rule as the other rows.
                        if (column == 0)
                        {
                            gridParams.SetMargins(paramsGridTableWidth, cellMargins, cellMargins, paramsGridTableWidth);
                        }
                        else if (column == (columnsCount - 1))
                        {
                            gridParams.SetMargins(cellMargins, cellMargins, paramsGridTableWidth, paramsGridTableWidth);
                        }
                        else
                        {
                            gridParams.SetMargins(cellMargins, cellMargins, cellMargins, paramsGridTableWidth);
                        }
                    }

                    cell.SetPadding(cellPadding, cellPadding, cellPadding, cellPadding);

                    // Determine cell content gravity
                    gridParams.SetGravity((int)GravityFlags.Fill);
                    cell.LayoutParameters = gridParams;

                    // Add this cell to grid view
                    gridContent.AddView(cell);
                }

                column++;

                if (column == columnsCount)
                {
                    column = 0;
                    month++;
                }
            }
        }

        View GetViewOfCell(int row, int column, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            // The column index is cast to ColumnsSequence, so that enum's order decides which
            // builder fills each grid column. Any value without a case returns null.
            switch ((LunisolarMonthsColumns.ColumnsSequence)column)
            {
                case LunisolarMonthsColumns.ColumnsSequence.MonthNumber:
                    {
                        return GetColumn_MonthNumberCell(row, column, lrMargin, ref param, lunarMonths);
                    }

                case LunisolarMonthsColumns.ColumnsSequence.GregorianDate:
                    {
                        return GetColumn_GregorianDateCell(row, column, lrMargin, ref param, lunarMonths);
                    }

                case LunisolarMonthsColumns.ColumnsSequence.ModernName:
                    {
                        return GetColumn_ModernMonthNameCell(row, column, lrMargin, ref param, lunarMonths);
                    }

                case LunisolarMonthsColumns.ColumnsSequence.EarthlyBranchName:
                    {
                        return GetColumn_EarthlyBranchName(row, column, lrMargin, ref param, lunarMonths);
                    }

                case LunisolarMonthsColumns.ColumnsSequence.PhenologicalName:
                    {
                        return GetColumn_PhenologicalName(row, column, lrMargin, ref param, lunarMonths);
                    }

                case LunisolarMonthsColumns.ColumnsSequence.TotalDays:
                    {
                        return GetColumn_TotalDaysCell(row, column, lrMargin, ref param, lunarMonths);
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        View GetHeaderCell(int r, int c, ref GridLayout.LayoutParams param)
        {
            // Header text is centred, sized with the primary font, and drawn over a fresh
            // Header_Background.
            var textView = new TextView(this)
            {
                Gravity = GravityFlags.Center,
            };

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            textView.Text = lunisolarMonthsColumns.Columns[c].HeaderName;

            // Set the cell content colors
            textView.Background = Header_Background;

            // Sets the row and column spec on the caller's params. CreateLunarMonthsGridTable then
            // finishes those params and assigns them to the returned view.
            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return textView;
        }

        View GetColumn_MonthNumberCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            // These params give the text wrap-content size with lrMargin on the left and right
            // inside the cell's LinearLayout. Each builder creates its own set.
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this);

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            textView.Text = $"{lunarMonths[r].CellLunarMonth.MonthNumber}";

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            // Set the cell content colors
            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                // Leap-month rows get the flat RowsColor. Every column builder repeats this check,
                // so all cells of a row share one look.
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        View GetColumn_GregorianDateCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this);
            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            textView.Text = lunarMonths[r].CellDate.GregorianDate;

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            // The time of the new moon goes under the date, in the smaller secondary size and a
            // darker gray system color. It reuses the same text layout params object as the date.
            var textViewTime = new TextView(this);
            textViewTime.SetTextSize(ComplexUnitType.Sp, font_size_secondary);
            textViewTime.Text = lunarMonths[r].CellDate.GregorianTime;

            // Set the cell text colors
            textViewTime.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.DarkerGray, null)));


            // Set the cell's text parameters
            textViewTime.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);
            // Vertical orientation stacks the date above the time. Centre gravity keeps both lines
            // in the middle of the cell.
            linearLayout.Orientation = Orientation.Vertical;

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);
            linearLayout.AddView(textViewTime);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        View GetColumn_ModernMonthNameCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);

            if (lunarMonths[r].CellLunarMonth.IsLeapMonth == false)
            {
                // A line break is put before each '(', so text of the form 'Name (note)' shows its
                // bracketed part on a second line. Leap rows apply the same change to
                // LeapMonthName.
                textView.Text = Regex.Replace(lunarMonths[r].CellLunarMonth.Name, "[(]", "\n(");
            }
            else
            {
                textView.Text = Regex.Replace(lunarMonths[r].CellLunarMonth.LeapMonthName, "[(]", "\n(");
            }

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Orientation.Vertical;

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        View GetColumn_EarthlyBranchName(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            // The first line is the EarlyBranchName of the database entry chosen by index for this
            // row.
            textView.Text = lunarMonths[r].CellLunarMonth.EarlyBranchName;

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            var textViewChinese = new TextView(this);
            textViewChinese.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            // The second line joins the stem and branch Chinese names with one space. These come
            // from month r's own computed stem and branch, not from the database entry, and are
            // drawn in a blue system color.
            textViewChinese.Text = lunarMonths[r].CellLunarMonth.CellestianStemChineseName + " " + lunarMonths[r].CellLunarMonth.TerrestrialBranchChineseName;

            // Set the cell text colors
            textViewChinese.SetTextColor(new Color(ResourcesCompat.GetColor(Resources, Android.Resource.Color.HoloBlueDark, null)));

            // Set the cell's text parameters
            textViewChinese.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Orientation.Vertical;

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);
            linearLayout.AddView(textViewChinese);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        View GetColumn_PhenologicalName(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this)
            {
                Gravity = GravityFlags.Center
            };

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            // The phenological name comes from the database entry chosen by index, so a leap row
            // repeats the text of the month before it.
            textView.Text = lunarMonths[r].CellLunarMonth.PhenologicalName;

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Orientation.Vertical;

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        View GetColumn_TotalDaysCell(int r, int c, int lrMargin, ref GridLayout.LayoutParams param, List<TableLunisolarMonths> lunarMonths)
        {
            var textlayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Setting up cell margins
            textlayoutParam.SetMargins(lrMargin, 0, lrMargin, 0);

            var textView = new TextView(this);

            textView.SetTextSize(ComplexUnitType.Sp, font_size_primary);
            // Month length in days, taken from TotalDays of the computed month r.
            textView.Text = $"{lunarMonths[r].CellLunarMonth.TotalDays}";

            // Set the cell's text parameters
            textView.LayoutParameters = textlayoutParam;

            var linearLayout = new LinearLayout(this);

            // Set the cell content Gravity
            linearLayout.SetGravity(GravityFlags.Center);

            // Set the cell content colors
            if (lunarMonths[r].CellLunarMonth.IsLeapMonth)
            {
                linearLayout.SetBackgroundColor(RowsColor);
            }
            else
            {
                linearLayout.Background = Rows_NormalBackground;
            }

            // Add view to the view
            linearLayout.AddView(textView);

            param.RowSpec = GridLayout.InvokeSpec(r);
            param.ColumnSpec = GridLayout.InvokeSpec(c);

            return linearLayout;
        }

        /// <summary>
        /// Every menu item is passed on to the base class. The chosen item id does not affect the
        /// result.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            RunOnUiThread(() =>
            {

            });
        }
    }
}
