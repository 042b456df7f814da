/*
 * A dialog that lets the user pick a year between two bounds with three spinners: the first holds
 * the leading digits (the "17" of 1755), the second the tens digit and the third the units digit.
 * CE/BCE radio buttons are shown only when the lower bound is 0 or below. NewInstance must run
 * first: it stores the start year and the bounds, split into byte digit parts, in static fields
 * that every later call reads. OnCreateView builds the lists through SetCurrentYear, and each
 * spinner's selection handler rebuilds the lists to its right so that only years inside the bounds
 * can be chosen. OkClicked joins the three selected strings into a year, turns a BCE choice into a
 * zero-or-negative number and passes it to the handler given to NewInstance.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace TheChronicle.DialogFragments
{
    /// <summary>
    /// View.IOnClickListener serves the current-year image button, whose clicks arrive in OnClick.
    /// </summary>
    class DialogEnterYear : DialogFragment, View.IOnClickListener
    {
        /// <summary>
        /// True when the lower bound given to NewInstance is 0 or below; it decides whether the era
        /// radio group is shown and how every list is bounded. It is static, so it carries over to
        /// every instance until NewInstance runs again.
        /// </summary>
        static bool bUseBCE;

        /// <summary>
        /// Era of the year being edited: true for CE, false for BCE. SetCurrentYear sets it from
        /// the sign of currentYear and the radio group from the user's choice; every list fill and
        /// OkClicked read it.
        /// </summary>
        bool isCE = true;

        /// <summary>
        /// Evaluates to "EnterYearDIALOGENTERYEAR".
        /// </summary>
        public static readonly string TAG = "EnterYear" + typeof(DialogEnterYear).Name.ToUpper();

        /// <summary>
        /// Starts as an empty delegate so OkClicked can invoke it on an instance built without
        /// NewInstance.
        /// </summary>
        Action<int> _yearSelectedHandler = delegate { };

        Button mButtonOk;
        Button mButtonCancel;
        RadioGroup mRadioGroup;
        RadioButton radioBtnCE, radioBtnBCE;
        /// <summary>
        /// Spinners and adapters are static, so all instances share them and each OnCreateView
        /// rebinds them; the fill methods and handlers reach the current views only through these
        /// fields.
        /// </summary>
        static Spinner mSpinner_1, mSpinner_2, mSpinner_3;
        static ArrayAdapter mSpinnerAdapter_1, mSpinnerAdapter_2, mSpinnerAdapter_3;
        ImageView imgBtnCurrentYear;

        /// <summary>
        /// Selected text of each spinner: leading part, tens digit, units digit. OkClicked
        /// concatenates them, so 1755 is held as "17", "5", "5" and 22 as "0", "2", "2".
        /// </summary>
        string tmpValYear1;
        string tmpValYear2;
        string tmpValYear3;

        bool bIsFilledSpinner2;
        bool bIsFilledSpinner3;

        /// <summary>
        /// True after FillDropDownList_2 built a bounded tens list because the first part sits on a
        /// bound; the next change of the first part then rebuilds it, so it can widen back to 0..9.
        /// </summary>
        bool bIsFilledSpinner2_ZeroToYearPart2;
        /// <summary>
        /// Set when FillDropDownList_3 built a units list for the first two parts both "0" by a
        /// branch that ends at 9; it stops that list being rebuilt on every selection and tells the
        /// handlers a rebuild is due once either part leaves "0".
        /// </summary>
        bool bIsFilledSpinner3_OneToNine;

        /// <summary>
        /// Year shown when the lists are built, in the signed form OkClicked produces: 1 BCE is 0
        /// and 6 BCE is -5. It is static, and OkClicked overwrites it with the chosen year.
        /// </summary>
        static int currentYear;

        /// <summary>
        /// Digit parts of the upper bound as split by SetSeparatedOnBytePartOfYear: 2024 gives 20,
        /// 2, 4.
        /// </summary>
        static byte yearTo_Part1 = 0;
        static byte yearTo_Part2 = 0;
        static byte yearTo_Part3 = 0;

        /// <summary>
        /// Digit parts of the lower bound. For a bound of 0 or below they hold the BCE number, one
        /// more than the absolute value: -999 gives 1000, so 10, 0, 0. In BCE mode these are the
        /// largest digits offered.
        /// </summary>
        static byte yearFrom_Part1 = 0;
        static byte yearFrom_Part2 = 0;
        static byte yearFrom_Part3 = 0;

        public static DialogEnterYear NewInstance(Action<int> onYearSelected, int _currentYear, int _yearFrom, int _yearTo)
        {
            // Equal bounds are refused as well, so the range always spans at least two years.
            if (_yearTo <= _yearFrom) throw new ArgumentException("_yearTo <= _yearFrom");

            // Retained, so a rotation keeps the handler, which a fragment rebuilt by the system
            // would lose.
            DialogEnterYear frag = new DialogEnterYear
            {
                _yearSelectedHandler = onYearSelected,
                RetainInstance = true
            };

            // The start year is not checked against the bounds; SetCurrentYear later selects
            // whatever list entries match its parts.
            currentYear = _currentYear;

            // Вычисляем временные переменные по заданным границам ввода года
            SetRestrictYearsValues(_yearFrom, _yearTo);

            return frag;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The no-title feature must be requested before the dialog gets its content, so this
            // comes before the layout is inflated and returned.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflate the layout containing a title and body text.
            View view = inflater.Inflate(Resource.Layout.dialog_selectyear, container, false);

            // Определяем компоненты диалогового окна
            mSpinner_1 = view.FindViewById<Spinner>(Resource.Id.mSpinner_1);
            mSpinner_2 = view.FindViewById<Spinner>(Resource.Id.mSpinner_2);
            mSpinner_3 = view.FindViewById<Spinner>(Resource.Id.mSpinner_3);

            mRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.mRadioGroup);
            radioBtnCE = view.FindViewById<RadioButton>(Resource.Id.mRadioButton_CE);
            radioBtnBCE = view.FindViewById<RadioButton>(Resource.Id.mRadioButton_BCE);

            imgBtnCurrentYear = view.FindViewById<ImageView>(Resource.Id.imgBtnCurrentYear);

            mButtonOk = view.FindViewById<Button>(Resource.Id.buttonOk);
            mButtonCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);

            // Если летосчисление до РХ не используется, скрываем компоненты управления
            if (!bUseBCE)
                mRadioGroup.Visibility = ViewStates.Gone;

            // События компонентов
            imgBtnCurrentYear.SetOnClickListener(this); // => обработка клика по кнопке текущего года
            // The handlers are attached before SetCurrentYear, so the selections it makes can
            // cascade through them.
            mSpinner_1.ItemSelected += OnSpinnerItemSelected_1;
            mSpinner_2.ItemSelected += OnSpinnerItemSelected_2;
            mSpinner_3.ItemSelected += OnSpinnerItemSelected_3;
            mRadioGroup.CheckedChange += OnCheckedChange;
            mButtonOk.Click += OkClicked;
            mButtonCancel.Click += delegate {
                Dismiss();
            };

            //устанавливаем текущий год
            SetCurrentYear();

            return view;
        }

        public void OnClick (View v)
        {
            if (v.Id == Resource.Id.imgBtnCurrentYear)
            {
                // Resets to the device's current year, which is always CE, and rebuilds all three
                // lists from it.
                currentYear = DateTime.Now.Year;
                SetCurrentYear(); //вновь устанавливаем отображаемый год
            }
        }

        /// <summary>
        /// Splits currentYear into the three display parts, picks the era from its sign (0 and
        /// below is BCE), rebuilds the lists left to right so that each uses the parts chosen
        /// before it, then selects those parts in the spinners.
        /// </summary>
        private void SetCurrentYear()
        {
            // Определяем временные значения для вывода текущего года
            GetSeparatedOnPartStringYear(currentYear, ref tmpValYear1, ref tmpValYear2, ref tmpValYear3);

            // Формат CE or BCE
            if (currentYear > 0)
            {
                isCE = true;
                // Checking a radio button can raise OnCheckedChange, which rebuilds the first list
                // again for the same era.
                radioBtnCE.Checked = true;
            }
            else
            {
                isCE = false;
                radioBtnBCE.Checked = true;
            }

            // Заполняем выпадающие списки
            FillDropDownList_1(isCE);
            // Lists 2 and 3 may move tmpValYear2 and tmpValYear3 into the bounds, so the positions
            // below are looked up only after all three fills.
            FillDropDownList_2(tmpValYear1, tmpValYear2, isCE);
            FillDropDownList_3(tmpValYear1, tmpValYear2, tmpValYear3, isCE);

            // Получаем позиции для строки в адаптере для установки выбранного элемента
            int posAdapt_1 = mSpinnerAdapter_1.GetPosition(tmpValYear1);
            int posAdapt_2 = mSpinnerAdapter_2.GetPosition(tmpValYear2);
            int posAdapt_3 = mSpinnerAdapter_3.GetPosition(tmpValYear3);
            // Set the selected option in your spinner
            mSpinner_1.SetSelection(posAdapt_1);
            mSpinner_2.SetSelection(posAdapt_2);
            mSpinner_3.SetSelection(posAdapt_3);
        }

        // Имитация выбора значения формата (CE - BCE времени (» (before Christ era) | н.э. (нашей эры)))
        void OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            switch (e.CheckedId)
            {
                case Resource.Id.mRadioButton_CE:
                    isCE = true;
                    break;
                case Resource.Id.mRadioButton_BCE:
                    // A BCE first part can't exceed the lower bound's first part, so a larger one
                    // kept from CE (say 20 with a BCE bound part of 10) is lowered to it before
                    // the list is rebuilt.
                    isCE = false;
                    //проверим не выходим ли мы за границы
                    if (int.Parse(tmpValYear1) > yearFrom_Part1)
                        tmpValYear1 = yearFrom_Part1.ToString();
                    break;
            }

            // Only the first list is rebuilt here; lists 2 and 3 follow when the first spinner
            // reports its selection to OnSpinnerItemSelected_1.
            FillDropDownList_1(isCE);
            int posAdapt = mSpinnerAdapter_1.GetPosition(tmpValYear1);
            mSpinner_1.SetSelection(posAdapt);
        }

        /// <summary>
        /// Builds the leading-part list. In CE it runs up to yearTo_Part1, starting at
        /// yearFrom_Part1 when no BCE is allowed and otherwise at 0, so CE years under 1000 stay
        /// reachable; in BCE it runs from 0 to yearFrom_Part1. Bounds 1600..2100 give 16..21;
        /// bounds -999..2100 give 0..21 in CE and 0..10 in BCE.
        /// </summary>
        void FillDropDownList_1(bool bNewIsCE)
        {
            List<string> yearPart1List = new List<string>();

            if (bNewIsCE == true)
            {
                int yearPartFrom;
                if (bUseBCE == false)
                {
                    yearPartFrom = yearFrom_Part1 > 0 ? yearFrom_Part1 : 0;
                } 
                else
                {
                    yearPartFrom = 0; 
                }

                for (int i = yearPartFrom; i <= yearTo_Part1; i++)
                {
                    yearPart1List.Add(i + "");
                }
            }
            else
            {
                for (int i = 0; i <= yearFrom_Part1; i++)
                {
                    yearPart1List.Add(i + "");
                }
            }

            // Each fill makes a new adapter and replaces the static field, so later GetPosition
            // calls search the current list.
            mSpinnerAdapter_1 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart1List);
            mSpinnerAdapter_1.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
            mSpinner_1.Adapter = mSpinnerAdapter_1;

        }

        /// <summary>
        /// Builds the tens-digit list. If the first part is off the bound that matters for the era
        /// (the lower one for BCE, the upper one for CE, either one when no BCE is allowed), all
        /// ten digits are offered and the stored digit is kept; otherwise the list is cut at that
        /// bound's tens digit and tmpValYear2 is moved into it.
        /// </summary>
        void FillDropDownList_2(string yearPart1, string yearPart2, bool bNewIsCE)
        {
            List<string> yearPart2List = new List<string>();

            if ((yearPart1 != yearFrom_Part1.ToString() && bNewIsCE == false
                || yearPart1 != yearTo_Part1.ToString() && bNewIsCE == true)
                && bUseBCE == true
                || yearPart1 != yearFrom_Part1.ToString()
                && yearPart1 != yearTo_Part1.ToString()
                && bUseBCE == false)
                
            {
                for (int i = 0; i <= 9; i++)
                {
                    yearPart2List.Add(i + "");
                }

                mSpinnerAdapter_2 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart2List);
                mSpinnerAdapter_2.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
                mSpinner_2.Adapter = mSpinnerAdapter_2;

                int posAdapt = mSpinnerAdapter_2.GetPosition(tmpValYear2);
                mSpinner_2.SetSelection(posAdapt);

                bIsFilledSpinner2_ZeroToYearPart2 = false;
                bIsFilledSpinner2 = false;

                return;
            }

            // Example with bounds 1755..2024 in CE: first part 17 gives 5..9 and a stored 3
            // becomes 5; first part 20 gives 0..2 and a stored 7 becomes 2.
            if (bNewIsCE == true)
            {
                if (yearPart1 == yearFrom_Part1.ToString())
                {
                    for (int i = yearFrom_Part2; i <= 9; i++)
                    {
                        yearPart2List.Add(i + "");
                    }

                    tmpValYear2 = byte.Parse(tmpValYear2) < yearFrom_Part2 ? yearFrom_Part2.ToString() : tmpValYear2;

                }
                else
                {
                    for (int i = 0; i <= yearTo_Part2; i++)
                    {
                        yearPart2List.Add(i + "");
                    }

                    tmpValYear2 = byte.Parse(tmpValYear2) > yearTo_Part2 ? yearTo_Part2.ToString() : tmpValYear2;
                }
            }
            else //BCE
            {
                // In BCE the first part equals yearFrom_Part1 here, so the list runs from 0 to the
                // bound's tens digit and the stored digit is set to that largest entry.
                for (int i = 0; i <= yearFrom_Part2; i++)
                {
                    yearPart2List.Add(i + "");
                }

                tmpValYear2 = yearFrom_Part2.ToString();
            }

            mSpinnerAdapter_2 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart2List);
            mSpinnerAdapter_2.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
            mSpinner_2.Adapter = mSpinnerAdapter_2;

            int posAdapt2 = mSpinnerAdapter_2.GetPosition(tmpValYear2);
            mSpinner_2.SetSelection(posAdapt2);

            // Marks the tens list as bounded, so the next change of the first part rebuilds it.
            bIsFilledSpinner2_ZeroToYearPart2 = true;
        }

        /// <summary>
        /// Builds the units-digit list in three cases. With the first two parts both "0" the year
        /// has one digit and 0 is left out, since neither era counts a year shown as 000. When the
        /// first two parts don't both sit on the era's bound, all ten digits are offered. Otherwise
        /// the list is cut at the bound's units digit and tmpValYear3 is moved into it.
        /// </summary>
        void FillDropDownList_3(string yearPart1, string yearPart2, string yearPart3, bool bNewIsCE)
        {
            List<string> yearPart3List = new List<string>();

            if (yearPart1 == "0" && yearPart2 == "0")
            {
                if (!bIsFilledSpinner3_OneToNine)
                {
                    // Without BCE the list runs from the lower bound's units digit, at least 1, to
                    // 9: a lower bound of 5 gives 5..9.
                    if (bUseBCE == false)
                    {
                        int yearFrom_Part3_int = yearFrom_Part3 > 1 ? yearFrom_Part3 : 1;

                        for (int i = yearFrom_Part3_int; i <= 9; i++)
                        {
                            yearPart3List.Add(i + "");
                        }
                        tmpValYear3 = byte.Parse(tmpValYear3) < yearFrom_Part3_int ? yearFrom_Part3_int.ToString(): tmpValYear3;

                        bIsFilledSpinner3_OneToNine = true;
                    }
                    else if (yearFrom_Part1 == 0 && yearFrom_Part2 == 0 && yearFrom_Part3 >= 1 && bNewIsCE == false)
                    {
                        // A BCE lower bound between -8 and 0 is stored as 1..9, and this list ends
                        // one below that digit, at least 1: a bound of -5, stored as 6, gives
                        // 1..5.
                        byte yearFrom_Part3_int = (byte)Math.Abs(yearFrom_Part3 - 1);
                        if (yearFrom_Part3_int == 0)
                            yearFrom_Part3_int = 1;

                        for (int i = 1; i <= yearFrom_Part3_int; i++)
                        {
                            yearPart3List.Add(i + "");
                        }
                        tmpValYear3 = byte.Parse(tmpValYear3) < yearFrom_Part3_int ? yearFrom_Part3_int.ToString() : tmpValYear3;

                        bIsFilledSpinner3_OneToNine = false;
                    }
                    else
                    {
                        // The remaining cases with BCE allowed: CE, or BCE with a lower bound
                        // whose stored number has more than one digit, so all of 1..9 are offered.
                        for (int i = 1; i <= 9; i++)
                        {
                            yearPart3List.Add(i + "");
                        }
                        tmpValYear3 = byte.Parse(tmpValYear3) < 1 ? "1" : tmpValYear3;
                        bIsFilledSpinner3_OneToNine = true;
                    }

                    mSpinnerAdapter_3 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart3List);
                    mSpinnerAdapter_3.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
                    mSpinner_3.Adapter = mSpinnerAdapter_3;

                    int posAdapt3 = mSpinnerAdapter_3.GetPosition(tmpValYear3);
                    mSpinner_3.SetSelection(posAdapt3);
                }

                // Returns whether or not a rebuild happened, so the bounded cases below never
                // handle one-digit years.
                return;
            }
            else if ((yearPart1 != yearFrom_Part1.ToString() && bNewIsCE == false
                    || yearPart1 != yearTo_Part1.ToString() && bNewIsCE == true
                    || yearPart1 == yearTo_Part1.ToString() && yearPart2 != yearTo_Part2.ToString() && bNewIsCE == true
                    || yearPart1 == yearFrom_Part1.ToString() && yearPart2 != yearFrom_Part2.ToString() && bNewIsCE == false)
                    && bUseBCE == true
                    || (yearPart1 != yearFrom_Part1.ToString() && yearPart1 != yearTo_Part1.ToString()
                    || yearPart1 == yearTo_Part1.ToString() && yearPart2 != yearTo_Part2.ToString() || yearPart1 == yearFrom_Part1.ToString() && yearPart2 != yearFrom_Part2.ToString()) 
                    && bUseBCE == false) 
               
            {
                // The units digit is free when the first part is off the era's bound or the tens
                // digit differs from that bound's tens digit. With bounds 1755..2024, 1860 and
                // 2010 get 0..9, while the 1750s and 2020s fall through to the bounded lists.
                for (int i = 0; i <= 9; i++)
                {
                    yearPart3List.Add(i + "");
                }

                mSpinnerAdapter_3 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart3List);
                mSpinnerAdapter_3.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
                mSpinner_3.Adapter = mSpinnerAdapter_3;

                int posAdapt3 = mSpinnerAdapter_3.GetPosition(tmpValYear3);
                mSpinner_3.SetSelection(posAdapt3);

                // Both flags are cleared, so the handlers know this list is neither bounded nor
                // the one-digit list.
                bIsFilledSpinner3 = false;
                bIsFilledSpinner3_OneToNine = false;

                return;
            }
            
            // Here the first two parts equal the era's bound. With bounds 1755..2024 in CE, 17 and
            // 5 give 5..9 and 20 and 2 give 0..4, with the stored digit pulled into range.
            if (bNewIsCE == true)
            {
                if (yearPart1 == yearFrom_Part1.ToString())
                {
                    for (int i = yearFrom_Part3; i <= 9; i++)
                    {
                        yearPart3List.Add(i + "");
                    }

                    tmpValYear3 = byte.Parse(tmpValYear3) < yearFrom_Part3 ? yearFrom_Part3.ToString() : tmpValYear3;

                }
                else
                {
                    for (int i = 0; i <= yearTo_Part3; i++)
                    {
                        yearPart3List.Add(i + "");
                    }

                    tmpValYear3 = byte.Parse(tmpValYear3) > yearTo_Part3 ? yearTo_Part3.ToString() : tmpValYear3;
                }
               
            }
            else //BCE
            {
                // In BCE the list runs from 0 to the lower bound's units digit, and a larger
                // stored digit is lowered to it.
                for (int i = 0; i <= yearFrom_Part3; i++)
                {
                    yearPart3List.Add(i + "");
                }

                tmpValYear3 = byte.Parse(tmpValYear3) > yearFrom_Part3 ? yearFrom_Part3.ToString() : tmpValYear3;
            }

            mSpinnerAdapter_3 = new ArrayAdapter<string>(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, yearPart3List);
            mSpinnerAdapter_3.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item2);
            mSpinner_3.Adapter = mSpinnerAdapter_3;

            int posAdapt3_2 = mSpinnerAdapter_3.GetPosition(tmpValYear3);
            mSpinner_3.SetSelection(posAdapt3_2);

            // Marks the units list as bounded, so OnSpinnerItemSelected_1 rebuilds it on the next
            // change of the first part.
            bIsFilledSpinner3 = true;
        }

        // Обработчики событий элементов выпадающих списков
        void OnSpinnerItemSelected_1(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Stores the new first part, then rebuilds the lists to its right when it lands on a
            // bound or they were last built bounded or for one-digit years, so they narrow or
            // widen to match. Rebuilding list 2 may change tmpValYear2 before the test for list 3
            // reads it.
            var spinner = sender as Spinner;
            tmpValYear1 = spinner.GetItemAtPosition(e.Position).ToString();
                        
            if (tmpValYear1 == yearTo_Part1.ToString() && tmpValYear2 != yearTo_Part2.ToString()
                || tmpValYear1 == yearFrom_Part1.ToString() && tmpValYear2 != yearFrom_Part2.ToString() && isCE == false
                || bIsFilledSpinner2_ZeroToYearPart2
                || bIsFilledSpinner2
                || tmpValYear1 == yearTo_Part1.ToString()
                || tmpValYear1 == yearFrom_Part1.ToString() && !bIsFilledSpinner2_ZeroToYearPart2 && !bIsFilledSpinner2)
            {
                FillDropDownList_2(tmpValYear1, tmpValYear2, isCE);
            }

            // бежим по кругу заполняя данные в зависимости от сделанного выбора в других полях
            if (tmpValYear1 == yearTo_Part1.ToString() && tmpValYear3 != yearTo_Part3.ToString()
                || tmpValYear1 == yearFrom_Part1.ToString() && tmpValYear3 != yearFrom_Part3.ToString() && isCE == false
                ||
                (tmpValYear1 == "0" && tmpValYear2 == "0" && bIsFilledSpinner3_OneToNine == false ||
                bIsFilledSpinner3_OneToNine == true && tmpValYear1 != "0" ||
                bIsFilledSpinner3_OneToNine == true && tmpValYear2 != "0" ||
                bIsFilledSpinner3))
            {
                FillDropDownList_3(tmpValYear1, tmpValYear2, tmpValYear3, isCE);
            }
        }

        void OnSpinnerItemSelected_2(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Rebuilds the units list when the tens choice enters or leaves the one-digit range
            // (first two parts "0") or when the tens list was bounded, the cases where the units
            // range depends on it.
            var spinner = sender as Spinner;
            string selectedItem = spinner.GetItemAtPosition(e.Position).ToString();

            tmpValYear2 = selectedItem;

            if (((tmpValYear1 == "0" && tmpValYear2 == "0" && bIsFilledSpinner3_OneToNine == false ||
                bIsFilledSpinner3_OneToNine == true && tmpValYear1 != "0" ||
                bIsFilledSpinner3_OneToNine == true && tmpValYear2 != "0") ||
                bIsFilledSpinner2_ZeroToYearPart2))
            {
                FillDropDownList_3(tmpValYear1, tmpValYear2, tmpValYear3, isCE);
            }


        }

        void OnSpinnerItemSelected_3(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Only stores the choice; no other list depends on the units digit.
            var spinner = sender as Spinner;
            string selectedItem = spinner.GetItemAtPosition(e.Position).ToString();

            tmpValYear3 = selectedItem;
        }

        /// <summary>
        /// Splits the static currentYear into the three display strings with the same BCE shift as
        /// SetSeparatedOnBytePartOfYear: 1755 gives "17", "5", "5"; 22 gives "0", "2", "2"; -5
        /// becomes 6 and gives "0", "0", "6". Five or more digits leave the strings unchanged.
        /// </summary>
        void GetSeparatedOnPartStringYear(int year, ref string strYearPart1, ref string strYearPart2, ref string strYearPart3)
        {
            string strCurrentYear = Math.Abs(currentYear <= 0 ? currentYear - 1 : currentYear).ToString();
            int currentYearLength = strCurrentYear.Length;
            //1732
            if (currentYearLength == 4)
            {
                strYearPart1 = strCurrentYear.Substring(0, 2);
                strYearPart2 = strCurrentYear.Substring(2, 1);
                strYearPart3 = strCurrentYear.Substring(3, 1);
            }
            //953
            else if (currentYearLength == 3)
            {
                strYearPart1 = strCurrentYear.Substring(0, 1);
                strYearPart2 = strCurrentYear.Substring(1, 1);
                strYearPart3 = strCurrentYear.Substring(2, 1);
            }
            //22
            else if (currentYearLength == 2)
            {
                strYearPart1 = "0";
                strYearPart2 = strCurrentYear.Substring(0, 1);
                strYearPart3 = strCurrentYear.Substring(1, 1);
            }
            //8
            else if (currentYearLength == 1)
            {
                strYearPart1 = "0";
                strYearPart2 = "0";
                strYearPart3 = strCurrentYear.Substring(0, 1);
            }
        }

        /// <summary>
        /// Runs from NewInstance before any view exists; a lower bound of 0 or below turns on BCE.
        /// </summary>
        static void SetRestrictYearsValues(int _yearFrom, int _yearTo)
        {
            // Определяем границы формата
            bUseBCE = (_yearFrom > 0 ? false : true);

            // Получаем границы 
            SetSeparatedOnBytePartOfYear(_yearFrom, out yearFrom_Part1, out yearFrom_Part2, out yearFrom_Part3);
            SetSeparatedOnBytePartOfYear(_yearTo, out yearTo_Part1, out yearTo_Part2, out yearTo_Part3);
        }

        /// <summary>
        /// Splits a signed year into byte parts after shifting zero and negative years to their BCE
        /// number (0 becomes 1, -999 becomes 1000). Four digits give a two-digit first part, as
        /// 1732 gives 17, 3, 2; shorter numbers fill the leading parts with 0; five or more digits
        /// throw IndexOutOfRangeException.
        /// </summary>
        static void SetSeparatedOnBytePartOfYear(int year, out byte intYearPart1, out byte intYearPart2, out byte intYearPart3)
        {
            year = Math.Abs(year <= 0 ? year - 1 : year); // Для BCE, формат хранится с цифрой на единицу больше, поэтому вычисляем временные значения
            StringBuilder sbYear = new StringBuilder(Math.Abs(year).ToString());

            int sbYearLength = sbYear.Length;
            //1732
            if (sbYearLength == 4)
            {
                intYearPart1 = byte.Parse(sbYear[0].ToString() + sbYear[1].ToString());
                intYearPart2 = byte.Parse(sbYear[2].ToString());
                intYearPart3 = byte.Parse(sbYear[3].ToString());
            }
            //953
            else if (sbYearLength == 3)
            {
                intYearPart1 = byte.Parse(sbYear[0].ToString());
                intYearPart2 = byte.Parse(sbYear[1].ToString());
                intYearPart3 = byte.Parse(sbYear[2].ToString());
            }
            //22
            else if (sbYearLength == 2)
            {
                intYearPart1 = 0;
                intYearPart2 = byte.Parse(sbYear[0].ToString());
                intYearPart3 = byte.Parse(sbYear[1].ToString());
            }
            //8
            else if (sbYearLength == 1)
            {
                intYearPart1 = 0;
                intYearPart2 = 0;
                intYearPart3 = byte.Parse(sbYear[0].ToString());
            }
            else
            {
                throw new IndexOutOfRangeException("Не верно задан год!");
            }
        }

        private void OkClicked(object sender, EventArgs e)
        {
            // Joining the strings gives the year as shown: "17"+"5"+"5" is 1755, and "0"+"2"+"2"
            // parses as 22.
            string strResultTMP = tmpValYear1 + tmpValYear2 + tmpValYear3;

            try
            {
                currentYear = int.Parse(strResultTMP);
                // A BCE display d becomes 1 - d, so 1 BCE is 0 and 6 BCE is -5, the inverse of the
                // shift in SetSeparatedOnBytePartOfYear.
                if (!this.isCE)
                    currentYear = (currentYear - 1) * -1;//-1 -> BCE      1 -> CE
            }
            catch (FormatException ex) { }

            // If parsing failed, currentYear keeps its previous value, and that value is what the
            // handler receives.
            _yearSelectedHandler(currentYear);
            Dismiss();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A tap outside the dialog doesn't dismiss it, so Ok and Cancel are the buttons that
            // close it.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.Window.Attributes.WindowAnimations = TheChronicle.Resource.Style.animation;
        }
    }
}
