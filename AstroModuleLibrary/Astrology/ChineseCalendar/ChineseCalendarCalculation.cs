using System;
using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace AstroModuleLibrary.Astrology.ChineseCalendar
{
    public class ChineseCalendarCalculation
    {
        /// <summary>
        /// Часовий пояс.
        /// </summary>
        /// <value>Часовий пояс.</value>
        private double TimeZoneOffset { get; }

        /// <summary>
        /// Юліанська дата (епоха rd) (RD2) (en = Julian Day (epoch-rd) (RD2)).
        /// <para>Юліанська дата тут є розподіленою за новою схемою (папою) Григоріанського календаря, що діє в даний час.</para>
        /// <para>Це означає, що числа юліанської дати після 15 жовтня 1582 р., О 00:00 за гринвіцьким часом, також називаються відповідними датами (хронологія)  Григоріанський календар.</para>
        /// <para>В ролі rd = Юліанська дата, округлена до найближчого цілого числа (наприклад, в 00:00 за гринвіцьким часом).</para>
        /// </summary>
        /// <value>Юліанська дата (епоха rd) (RD2) (en = Julian Day (epoch-rd) (RD2)).</value>
        internal static double JD_Epoch_RataDie => -1721424.5;

        /// <summary>
        /// Китайська епоха юліанської дати.
        /// </summary>
        /// <value>Китайська епоха юліанської дати.</value>
        internal static double ChineseEpochJD => 758325.5;

        /// <summary>
        /// Китайська епоха назви місяця.
        /// </summary>
        /// <value>Китайська епоха назви місяця.</value>
        internal static int ChineseMonthNameEpoch => 57;

        /// <summary>
        /// Китайська епоха назви дня.
        /// </summary>
        /// <value>Китайська епоха назви дня.</value>
        private static int ChineseDayNameEpoch => 45;

        /// <summary>
        /// Обчисліть юліанську дату з юліанської дати.
        /// </summary>
        /// <param name="JD">Юліанська дата.</param>
        internal static double MomentFromJD(double JD) => JD + JD_Epoch_RataDie;

        /// <summary>
        /// Обчисліть юліанську дату з фіксованої дати.
        /// </summary>
        /// <param name="RD_date">Юліанська дата (епоха rd).</param>
        internal static double JD_FromMoment(int RD_date) => RD_date - JD_Epoch_RataDie;

        /// <summary>
        /// Обчисліть фіксовану дату (Фіксована дата — це кількість днів до R.D., тобто.
        /// R.D. day 1 — це фіксована дата 1) з деякого моменту після неба.
        /// </summary>
        /// <param name="JD">Момент після неба.</param>
        internal static int FixedFromJD(double JD) => (int) Math.Floor(MomentFromJD(JD));

        /// <summary>
        /// Обчисліть юліанську дату з фіксованої дати.
        /// </summary>
        /// <param name="RD_date">Фіксована дата (Фіксована дата — це кількість днів до R.D., тобто.</param>
        /// <returns>Юліанська дата.</returns>
        internal static double JD_FromFixed(int RD_date) => JD_FromMoment(RD_date);

        public ChineseCalendarCalculation(double timeZoneOffset) => TimeZoneOffset = timeZoneOffset;

        private ChineseCalendarCalculation()
        {
        }

        /// <summary>
        /// Обчисліть номер поточного головного сонячного терміну.
        /// </summary>
        /// <param name="JDUniversalTime">Всесвітній час (UT), представлений як юліанська дата.</param>
        private static double CurrentMajorSolarTerm(double JDUniversalTime)
        {
            // The major term number is 2 + floor(longitude / 30), wrapped by Amod into the 12-term
            // range. For example, longitude 45 gives floor 1, so term 3, and longitude 0 gives
            // term 2.
            double longitude = AASun.SolarLongitude(JDUniversalTime);
            return CoordinateTransformation.Amod(2d + Math.Floor(longitude / 30d), 12d);
        }

        /// <summary>
        /// Обчисліть номер поточного малого сонячного терміну.
        /// </summary>
        /// <param name="JDUniversalTime">Всесвітній час (UT), представлений як юліанська дата.</param>
        internal static double CurrentMinorSolarTerm(double JDUniversalTime)
        {
            // Minor terms sit 15 degrees after the major ones. For example, longitude 20 gives
            // floor(5 / 30) = 0, so term 3, and longitude 10 gives floor(-5 / 30) = -1, so term 2.
            double longitude = AASun.SolarLongitude(JDUniversalTime);
            return CoordinateTransformation.Amod(3d + Math.Floor((longitude - 15d) / 30d), 12d);
        }

        /// <summary>
        /// Обчисліть момент першого головного сонячного терміну на або після заданого моменту.
        /// </summary>
        /// <param name="JDUniversalTime">Всесвітній час (UT), представлений як юліанська дата.</param>
        internal static double MajorSolarTermOnOrAfter(double JDUniversalTime)
        {
            // This rounds the longitude up to the next multiple of 30 degrees, wrapped into
            // 0..360. For example, 47 becomes 60 and 350 becomes 0. A longitude that is already an
            // exact multiple stays the same, so a term at the moment itself counts.
            double longitude = AASun.SolarLongitude(JDUniversalTime);
            longitude = CoordinateTransformation.Mod(30d * Math.Ceiling(longitude / 30d), 360d);
            return SolarLongitudeOnOrAfter(longitude, JDUniversalTime);
        }

        /// <summary>
        /// Обчисліть момент першого малого сонячного терміну на або після заданого моменту.
        /// </summary>
        /// <param name="JDUniversalTime">Всесвітній час (UT), представлений як юліанська дата.</param>
        internal static double MinorSolarTermOnOrAfter(double JDUniversalTime)
        {
            // This rounds up to the next 15 + 30k degrees. For example, 47 gives ceil(32 / 30) =
            // 2, so the target is 75.
            double longitude = AASun.SolarLongitude(JDUniversalTime);
            longitude = CoordinateTransformation.Mod(30d * Math.Ceiling((longitude - 15d) / 30d) + 15d, 360d);
            return SolarLongitudeOnOrAfter(longitude, JDUniversalTime);
        }

        /// <summary>
        /// Перегляньте розрахунок сонячного періоду.
        /// </summary>
        /// <param name="lambda">Поточний стан Сонця у довготах.</param>
        /// <param name="JDUniversalTime">Всесвітній час (UT), представлений як юліанська дата.</param>
        private static double SolarLongitudeOnOrAfter(double lambda, double JDUniversalTime)
        {
            // The solar search runs in dynamical time (TT), so the UT input is converted before
            // the search and the result is converted back afterwards.
            double RD_Moment = DynamicalTime.UTC2TT(JDUniversalTime);
            double RD_Result = AASun.SolarLongitudeAfter(lambda, RD_Moment);
            return DynamicalTime.TT2UTC(RD_Result);
        }

        /// <summary>
        /// Визначте момент зимового сонцестояння заданого року.
        /// </summary>
        /// <param name="Year">Рік.</param>
        private static double WinterSolsticeOnOrBefore(int Year)
        {
            // The solstice is taken in TT and returned in UT, so callers can shift it into the
            // local standard time zone.
            double moment;
            moment = EquinoxesAndSolstices.SouthernSolstice(Year, true);
            return DynamicalTime.TT2UTC(moment);
        }
    
        /// <summary>
        /// Обчисліть  фіксований момент початку новоріччя місяця.
        /// </summary>
        /// <param name="JDUniversalTime">Day.</param>
        internal static double NewMoonOnOrAfter(double JDUniversalTime)
        {
            // The phase search works in TT; the result is returned in UT.
            double RD_Moment = DynamicalTime.UTC2TT(JDUniversalTime);
            double RD_Result = MoonPhases.TruePhaseOnOrAfter(RD_Moment, MoonPhases.LunarPhaseFlags.NEW_MOON);
            return DynamicalTime.TT2UTC(RD_Result);
        }
    
        /// <summary>
        /// Обчисліть фіксований час моменту, коли відбулася новоріччя місяця.
        /// </summary>
        /// <param name="JDUniversalTime">Дата.</param>
        internal static double NewMoonBefore(double JDUniversalTime)
        {
            double RD_Moment = DynamicalTime.UTC2TT(JDUniversalTime);
            double RD_Result = MoonPhases.TruePhaseBefore(RD_Moment, MoonPhases.LunarPhaseFlags.NEW_MOON);
            return DynamicalTime.TT2UTC(RD_Result);
        }
    
        /// <summary>
        /// Перевірте, що на місяць нове <paramref name="JD_UniversalTime" /> немає сонячного періоду.
        /// </summary>
        /// <param name="JD_UniversalTime">Universal time representing Julian Date.</param>
        private bool IsNoChineseMajorSolarTerm(double JD_UniversalTime)
        {
            // This compares the major term at the start of this month with the term at the next
            // new moon. If they are equal, no major term begins inside the month.
            int s2 = (int) CurrentMajorSolarTerm(JD_UniversalTime);
            // The +1 day makes the search return the next new moon rather than this month's own
            // start.
            double RD_noon = NewMoonOnOrAfter(JD_UniversalTime + 1);
            // The month boundary is the local civil midnight of the new-moon day, not the exact
            // moment of the new moon.
            RD_noon = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_noon));
            double newMoonUT = UniversalTimeFromStandardTime(RD_noon);
        
            int s3 = (int) CurrentMajorSolarTerm(newMoonUT);
            if (s2 != s3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Сначала определите, было ли на месяц <paramref name="JD_UniversalTime" /> нет основного солнечного термина.
        /// </summary>
        /// <param name="JD_UniversalTime">The Julian date.</param>
        /// <param name="JDUniversalTimeOfPrimeMoment">Time of the beginning of the month, which has no major solar term.</param>
        private bool IsChinesePriorLeapMonth(double JDUniversalTimeOfPrimeMoment, double JD_UniversalTime)
        {
            // The recursion walks back one month at a time and stops once the moment falls before
            // the prime moment. Each call moves back by roughly 29.5 days, so the depth is bounded
            // by the months since that moment.
            if (JD_UniversalTime >= JDUniversalTimeOfPrimeMoment)
            {
                // Flooring the moment and searching strictly before it gives the start of the
                // preceding month.
                double RD_TimeOfNewMoon = NewMoonBefore(Math.Floor(JD_UniversalTime));
                double solarTime = StandardTimeFromUniversalTime(RD_TimeOfNewMoon);
                RD_TimeOfNewMoon = AADate.CivilMidnight(solarTime);
                double newMoonTime = UniversalTimeFromStandardTime(RD_TimeOfNewMoon);
                // The result is true if this month or any earlier month back to the prime moment
                // lacks a major term.
                if (IsNoChineseMajorSolarTerm(JD_UniversalTime) || IsChinesePriorLeapMonth(JDUniversalTimeOfPrimeMoment, newMoonTime))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Найдите стандартное жесткое время на начало Суи (сезона) из китайского нового года суд для михе Китайский
        /// </summary>
        /// <param name="year">Year in Grigorian calendar.</param>
        internal double ChineseNewYearInSui(int year)
        {
            // The sui runs from the local midnight of one winter solstice to the next. Both bounds
            // are snapped to local civil midnight so that day-level comparisons hold.
            double RD_Solstice1 = WinterSolsticeOnOrBefore(year - 1);
            RD_Solstice1 = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_Solstice1));
            double solsticeUT = UniversalTimeFromStandardTime(RD_Solstice1);

            double RD_Solstice2 = WinterSolsticeOnOrBefore(year);
            RD_Solstice2 = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_Solstice2));
            double newSolsticeUT = UniversalTimeFromStandardTime(RD_Solstice2);

            // These are the first and second month starts after the first solstice. The +1 skips a
            // new moon that falls on the solstice day itself.
            double RD_S_NewMoon = NewMoonOnOrAfter(solsticeUT + 1);
            double newMoonUT = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_S_NewMoon));
            double newMoonUTUT = UniversalTimeFromStandardTime(newMoonUT);

            double RD_N_NewMoon = NewMoonOnOrAfter(RD_S_NewMoon + 1);
            double nextNewMoonUT = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_N_NewMoon));
            double S_NewMoon = UniversalTimeFromStandardTime(nextNewMoonUT);

            double RD_NewMoon;
            // Twelve mean lunations between the month after the first solstice and the month
            // containing the next solstice make it a 13-month sui. In that case, if either of the
            // first two months has no major term, the leap month falls there and the new year
            // moves one further month on.
            if (Math.Round((NewMoonBefore(newSolsticeUT + 1) - RD_S_NewMoon) / Constants.MeanSynodicMonth) == 12 &&
                (IsNoChineseMajorSolarTerm(newMoonUTUT) || IsNoChineseMajorSolarTerm(S_NewMoon)))
            {
                RD_NewMoon = NewMoonOnOrAfter(RD_N_NewMoon + 1);
                return StandardTimeFromUniversalTime(RD_NewMoon);
            }
            // This is the ordinary case: the new moon on or after the second new moon after the
            // solstice, normally the third month start.
            RD_NewMoon = NewMoonOnOrAfter(RD_N_NewMoon);
            double prior_new_moon = NewMoonBefore(solsticeUT + 1);
            // If that lies three or more lunations after the month containing the solstice, the
            // earlier new moon is used instead.
            if (Math.Round((RD_NewMoon - prior_new_moon) / Constants.MeanSynodicMonth) >= 3)
            {
                RD_NewMoon = RD_N_NewMoon;
            }
            return StandardTimeFromUniversalTime(RD_NewMoon);
        }

        /// <summary>
        /// Преобразует время между текущим часовым поясом (ITS) стандартного времени (st) и
        /// всемирное координированное время (uct) в соответствии с часовым поясом.
        /// </summary>
        /// <param name="jd_st">Julian Date в стандартное время относительно часового пояса.</param>
        internal double UniversalTimeFromStandardTime(double jd_st) => AADate.UniversalFromStandard(jd_st, TimeZoneOffset);

        /// <summary>
        /// Преобразует время между текущим часовым поясом (ITS) стандартного времени (st) и
        /// всемирное координированное время (uct) в соответствии с часовым поясом.
        /// </summary>
        /// <param name="jd_ut">Julian Date во всемирное координированное время (uct).</param>
        internal double StandardTimeFromUniversalTime(double jd_ut) => AADate.StandardFromUniversal(jd_ut, TimeZoneOffset);
        
        /// <summary>
        /// Обчисліть фіксовану дату першого дня в році month, що починається на або до дня, що задається фіксованою датою.
        /// </summary>
        private double ChineseNewYearOnOrBefore(double JD_ut)
        {
            // The new year is looked up for the calendar year of the local moment. If the moment
            // precedes that year's new year, it belongs to the previous Chinese year.
            double moment = StandardTimeFromUniversalTime(JD_ut);

            AADate AstronomicalDate = new AADate(moment, AADate.AfterPapalReform(moment));
            double RD_cur_year = ChineseNewYearInSui((int) AstronomicalDate.Year());
            if (moment >= RD_cur_year)
            {
                return RD_cur_year;
            }
            return ChineseNewYearInSui((int) AstronomicalDate.Year() - 1);
        }
    
        /// <summary>
        /// Ця функція виражає фіксовану дату, як китайську дату роки "годинники" місячний iry місяць і лежить день.
        /// </summary>
        /// <param name="UniversalTime">Дата у всесвітньому часі (UT).</param>
        internal ChineseDate ChineseLuniSolarFromFixed(double UniversalTime)
        {
            // The Gregorian year is lowered by one when the local moment falls before that year's
            // Chinese new year. The solstice bounds are then taken around that Chinese year.
            AADate AstronomicalDate = new AADate(UniversalTime, AADate.AfterPapalReform(UniversalTime));
            int year = (int)AstronomicalDate.Year();
            double RD_ChineseNewYear = ChineseNewYearInSui(year);
            double st = StandardTimeFromUniversalTime(AstronomicalDate.Julian());
            if (st < RD_ChineseNewYear)
            {
                --year;
            }
            double RD_Solstice1 = WinterSolsticeOnOrBefore(year - 1);
            RD_Solstice1 = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_Solstice1));
            double prevSolsticeUT = UniversalTimeFromStandardTime(RD_Solstice1);
            
            double RD_Solstice2 = WinterSolsticeOnOrBefore(year);
            RD_Solstice2 = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_Solstice2));
            double nextSolsticeUT = UniversalTimeFromStandardTime(RD_Solstice2);


            double RD_FirstNM = NewMoonOnOrAfter(prevSolsticeUT + 1d);
            double firstNMMidnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_FirstNM));
            double firstNMUT = UniversalTimeFromStandardTime(firstNMMidnight);

            // This is the new moon on or before the closing solstice day, i.e. the start of the
            // month that contains the solstice.
            double RD_NewMoon2 = NewMoonBefore(nextSolsticeUT + 1);
            double nextNewMoonMidnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_NewMoon2));
            double nextNewMoonUT = UniversalTimeFromStandardTime(nextNewMoonMidnight);

            // This is the month start two lunations after that solstice month. It is used as the
            // upper reference when testing an ordinary 12-month year.
            double newMoonAfterMoment = NewMoonOnOrAfter(NewMoonOnOrAfter(RD_NewMoon2 + 1d) + 1d);
            newMoonAfterMoment = AADate.CivilMidnight(StandardTimeFromUniversalTime(newMoonAfterMoment));
            double afterNewMoonUT = UniversalTimeFromStandardTime(newMoonAfterMoment);

            // The date is first snapped to its local civil midnight. The new moon before the next
            // day then gives the start of the month containing the date, even when the new moon
            // falls on that same day.
            double RD_NewMoon = NewMoonBefore(UniversalTimeFromStandardTime(AADate.CivilMidnight(StandardTimeFromUniversalTime(UniversalTime))) + 1d);
            double newMoonMidnight = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_NewMoon));
            double newMoonUT = UniversalTimeFromStandardTime(newMoonMidnight);

            // Twelve mean lunations from the first month after one solstice to the month of the
            // next solstice mean the sui holds 13 months and so has a leap month.
            bool leapYear = Math.Round((nextNewMoonMidnight - firstNMMidnight) / Constants.MeanSynodicMonth) == 12;
            // This flag takes two forms. In a leap sui, it holds when the month at local new year
            // midnight still has a major term. In an ordinary sui, it holds when a term-less month
            // lies between the closing solstice month and two months later.
            bool NoMajorCurrentYear = leapYear && !IsNoChineseMajorSolarTerm(UniversalTimeFromStandardTime(AADate.CivilMidnight(ChineseNewYearInSui(year)))) || !leapYear && IsChinesePriorLeapMonth(nextNewMoonUT, afterNewMoonUT);
            // Month ordinal is the number of whole mean lunations since the first new moon after
            // the opening solstice.
            double mby = Math.Round((RD_NewMoon - RD_FirstNM) / Constants.MeanSynodicMonth);

            // When a leap month already lies before the current month, the ordinal is counted from
            // one month later so that the leap month is not numbered twice.
            if (!NoMajorCurrentYear && leapYear && IsChinesePriorLeapMonth(firstNMUT, newMoonUT))
            {
                double jd_st = NewMoonOnOrAfter(RD_FirstNM + 1);
                mby = Math.Round((RD_NewMoon - jd_st) / Constants.MeanSynodicMonth);
            }
            // Subtracting 1 shifts month numbers down after a leap month has been passed. Amod
            // then keeps the result in the 12-month range.
            int leapIfSet = NoMajorCurrentYear &&
                            (leapYear && IsChinesePriorLeapMonth(firstNMUT, newMoonUT) ||
                             !leapYear && newMoonUT >= nextNewMoonUT &&
                             IsChinesePriorLeapMonth(nextNewMoonUT, newMoonUT))
                ? 1
                : 0;
            int mb = (int)CoordinateTransformation.Amod(mby - leapIfSet, 12);
            // This is set when the current month itself has no major term and no earlier month
            // did. That marks it as the leap month, which reuses the number of the month before
            // it.
            int removeSetFlagIfSame = NoMajorCurrentYear && IsNoChineseMajorSolarTerm(newMoonUT) &&
                                      (leapYear &&
                                       !IsChinesePriorLeapMonth(firstNMUT,
                                           NewMoonBefore(newMoonUT)) ||
                                       !leapYear && newMoonUT >= nextNewMoonUT &&
                                       !IsChinesePriorLeapMonth(nextNewMoonUT,
                                           NewMoonBefore(newMoonUT)))
                ? 1
                : 0;
            bool ld_is_set = removeSetFlagIfSame == 1;
            // The year count is the mean tropical years since the Chinese epoch, with a 1.5 offset
            // so that the floor lands on the running year number.
            int cy = (int)Math.Floor(1.5d - (mb / 12d) + (AADate.CivilMidnight(StandardTimeFromUniversalTime(UniversalTime)) - ChineseEpochJD) /
                Constants.MeanTropicalYear);
            // The absolute year count is split into a 60-year cycle and a position in it. For
            // example, count 60 gives cycle 1, year 60, and count 61 gives cycle 2, year 1.
            int unclipCycle = (int)Math.Floor((cy - 1) / 60d) + 1;
            int cyear = (int)CoordinateTransformation.Amod(cy, 60);
            // The day of the month is the days since the month's local midnight, plus 1, so the
            // first day is 1.
            int cd = (int)(StandardTimeFromUniversalTime(UniversalTime) - AADate.CivilMidnight(newMoonMidnight) + 1);
            return new ChineseDate(unclipCycle, cyear, mb, ld_is_set, cd, cy, NoMajorCurrentYear, leapYear);
        }

        /// <summary>
        /// С учетом года, месяца и дня с китайского календаря должны быть переведены в стандартное время с календарем Юлиана.
        /// </summary>
        internal double FixedFromLuniSolarChinese(ChineseDate date)
        {
            // The estimate aims at mid-year (the + 0.5), so the new year on or before it is the
            // one for the requested cycle and year.
            double approx = Math.Floor(ChineseEpochJD +
                                        ((date.Cycle - 1) * 60 + (date.Year - 1) + 0.5) *
                                        Constants.MeanTropicalYear);
            double RD_YearStart = ChineseNewYearOnOrBefore(approx);
            double newYearStart = UniversalTimeFromStandardTime(RD_YearStart);
            // Searching from (month - 1) * 29 days after new year stays before the wanted month
            // start, because a lunation exceeds 29 days. The next new moon is therefore that
            // month, or the leap month before it.
            double RD_MonthStart = NewMoonOnOrAfter(newYearStart + (date.Month - 1) * 29);
            RD_MonthStart = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_MonthStart));
            double monthStartUT = UniversalTimeFromStandardTime(RD_MonthStart);
            ChineseDate checkDate = ChineseLuniSolarFromFixed(monthStartUT);
            double RD_Result;
            // If the month found does not match the requested number and leap flag, a leap month
            // got in the way, so the next month start is taken.
            if (date.Month == checkDate.Month && date.LeapMonth == checkDate.LeapMonth)
            {
                RD_Result = monthStartUT;
            }
            else
            {
                double RD_NextMonta_Start = NewMoonOnOrAfter(monthStartUT + 1);
                RD_NextMonta_Start = AADate.CivilMidnight(StandardTimeFromUniversalTime(RD_NextMonta_Start));
                RD_Result = UniversalTimeFromStandardTime(RD_NextMonta_Start);
            }
            return RD_Result + date.Day - 1;
        }

        /// <summary>
        /// Обчисліть санксагезимальне ім’я, що відповідає цілому числу nYear.
        /// </summary>
        /// <param name="nYear">Year.</param>
        internal static CSName ChineseSexagesimalName(int nYear) => ChineseName((int) CoordinateTransformation.Amod(nYear, 10),
            (int) CoordinateTransformation.Amod(nYear, 12));

        /// <summary>
        /// Обчисліть китайський sexagesimalName, що відповідає <paramref name="chineseStem" />.
        /// </summary>
        /// <param name="chineseStem">Стовбур.</param>
        /// <param name="chineseBranch">Гілка.</param>
        internal static CSName ChineseName(int chineseStem, int chineseBranch)
        {
            // Only a stem and branch of equal parity form a valid name. Any other pair yields (0,
            // 0).
            if (CoordinateTransformation.Mod(chineseStem, 2) == CoordinateTransformation.Mod(chineseBranch, 2))
            {
                return new CSName(chineseStem, chineseBranch);
            }
            return new CSName(0, 0);
        }

        /// <summary>
        /// Розрахуйте різницю між двома точками у китайських слідах sexagesimalNames циклу sexagesimal.
        /// </summary>
        /// <param name="cName1">Name 1.</param>
        /// <param name="cName2">Ім’я 2.</param>
        private static int ChineseNameDifference(CSName cName1, CSName cName2)
        {
            int difference = cName2.Stem - cName1.Stem;
            int branchDiff = cName2.Branch - cName1.Branch;

            // This inverts the pairing of a 10-cycle and a 12-cycle into a 60-cycle. For example,
            // stem and branch both advancing by 1 give 1 + 25 * 0 = 1.
            return (int) CoordinateTransformation.Amod(difference + 25 * (branchDiff - difference), 60);
        }

        /// <summary>
        /// Обчисліть положення даного санксагезимального імені в циклі сексагезимального.
        /// </summary>
        /// <param name="cName">Name.</param>
        internal static int SexygesimalNamePositionIntoCycle(CSName cName) => (int) CoordinateTransformation.Amod(
            cName.Stem + 25 * (cName.Branch - cName.Stem), 60);

        /// <summary>
        /// Ця функція перетворює рік, виражений у китайському календарі cDate, в санксагезимальне ім’я відповідного року.
        /// </summary>
        /// <param name="chineseDate">chineseDate.</param>
        internal CSName ChineseNameOfYear(ChineseDate chineseDate) => ChineseSexagesimalName(chineseDate.Year);

        /// <summary>
        /// Функція повертає рік у календарі cY, заданий в сексагезимальному імені x години.
        /// </summary>
        /// <param name="nameOfYear">Ймення року.</param>
        internal static int ChineseNameToYear(CSName nameOfYear) => (int) CoordinateTransformation.Mod(
                                                                                         nameOfYear.Stem - 1 +
                                                                                         25 * (nameOfYear.Branch -
                                                                                               nameOfYear.Stem), 60) +
                                                                                     1;

        /// <summary>
        /// Перетворіть календар luni-solar в однойменний у календарі китайці.
        /// </summary>
        /// <param name="chineseDate">Китайський календар.</param>
        internal static CSName ChineseNameOfLuniSolarMonth(ChineseDate chineseDate) => ChineseSexagesimalName(
            12 * (chineseDate.Year - 1) + (chineseDate.Month - 1) - ChineseMonthNameEpoch);

        /// <summary>
        /// Перетворіть день, виражений у сконфіденційному календарі αChinese, у санксагезимальне ім’я відповідного дня.
        /// </summary>
        /// <param name="JD_StandardTime">Дата.</param>
        internal static CSName ChineseNameOfDay(double JD_StandardTime) => ChineseSexagesimalName(FixedFromJD(AADate.CivilMidnight(JD_StandardTime) + 0.5) -
                                                          ChineseDayNameEpoch);

        internal double ChineseDayNameOnOrBefore(CSName cName1, double JD_ut)
        {
            // This steps back by the offset mod 60 from the given day, so the result lies within
            // the previous 59 days or is the same day.
            int RD_Date = FixedFromJD(JD_ut);
            int targetDay = RD_Date + ChineseNameDifference(cName1, ChineseNameOfDay(1721424.5));
            return JD_FromFixed(RD_Date - (int)CoordinateTransformation.Mod(targetDay, 60));
        }

        /// <summary>
        /// Обчисліть санксагезимальне ім’я (китайську цицу) години тривалості часу від 2 годин до 24 години до часу <paramref name="JD_StandardTime" />,
        /// якому передує санксагезимальне ім’я <paramref name="cDayName" /> дня.
        /// </summary>
        /// <param name="cDayName">Имя дня.</param>
        /// <param name="JD_StandardTime">Дата.</param>
        internal static CSName ChineseNameOfHour(CSName cDayName, double JD_StandardTime)
        {
            AADate SolarMoment = new AADate(JD_StandardTime, AADate.AfterPapalReform(JD_StandardTime));
            int hour = (int) SolarMoment.Hour();
            // The day's position mod 5 selects which of five stem groups the hour stems start
            // from.
            int dayYinYang = (int) CoordinateTransformation.Amod(SexygesimalNamePositionIntoCycle(cDayName) % 5, 5);
            // Each branch covers two hours, with the first centred on midnight. Hour 0 gives
            // ceil(0) + 1 = 1, hours 1 and 2 give 2, and hour 23 gives 13, which wraps to 1.
            int min = (int) CoordinateTransformation.Amod(Math.Ceiling(hour / 2d) + 1, 12);
            // Hour 23 already belongs to the next day's first branch, so it takes the next day's
            // stem group instead of the current one.
            int chineseHour = (int) CoordinateTransformation.Amod(
                hour == 23 ? dayYinYang * 12 + min : (dayYinYang - 1) * 12 + min,
                10);
            return new CSName(chineseHour, min);
        }

        /// <summary>
        /// Інтерпретуйте рік, вираженої у китайському календарі, згідно з китайською бікевою вірою, вважаючи, що це рік.
        /// договір або китайська прикмета стосовно шлюбу.
        /// </summary>
        /// <param name="chineseDate">chineseDate.</param>
        internal MarriageAuguryFlags ChineseYearMarriageAugury(ChineseDate chineseDate)
        {
            // This uses the first days of this Chinese year and of the following one. The minor
            // term current at each of those days decides the augury.
            double RD_Date1 = FixedFromLuniSolarChinese(new ChineseDate(chineseDate.Cycle, chineseDate.Year, 1, false, 1, 0,
                false, false));
            int nextCycle;
            int nextYear;
            // Year 60 is the last of a cycle, so the following year is year 1 of the next cycle.
            if (chineseDate.Year == 60)
            {
                nextCycle = chineseDate.Cycle + 1;
                nextYear = 1;
            }
            else
            {
                nextCycle = chineseDate.Cycle;
                nextYear = chineseDate.Year + 1;
            }
            double RD_Date2 = FixedFromLuniSolarChinese(new ChineseDate(nextCycle,
                nextYear, 1, false, 1, 0, false, false));
            double firtSolarTermAfterNewMoon1 = CurrentMinorSolarTerm(RD_Date1);
            double firtSolarTermAfterNewMoon2 = CurrentMinorSolarTerm(RD_Date2);
            // Minor term 1 at this year's start and term 12 at next year's start give the four
            // combinations that map to the four flags.
            if (firtSolarTermAfterNewMoon1 == 1 && firtSolarTermAfterNewMoon2 == 12)
            {
                return MarriageAuguryFlags.DOUBLE_BLIND_YEAR;
            }
            if (firtSolarTermAfterNewMoon1 == 1 && firtSolarTermAfterNewMoon2 != 12)
            {
                return MarriageAuguryFlags.BLIND_YEAR;
            }
            if (firtSolarTermAfterNewMoon1 != 1 && firtSolarTermAfterNewMoon2 == 12)
            {
                return MarriageAuguryFlags.BRIGHT_YEAR;
            }

            return MarriageAuguryFlags.DOUBLE_BRIGHT_YEAR;
        }

        /// <summary>
        /// Хронологичесая функция which computes the 4 Chinese "pillars" or names at the <paramref name="JD_UniversalTime"/> Universal time 
        /// for the time zone offset <paramref name="timeZoneOffset"/>.
        /// </summary>
        /// <param name="JD_UniversalTime">Дата во всемирное координированное время (uct).</param>
        public static FourPillars FourPillarsOfDestiny(double JD_UniversalTime, double timeZoneOffset)
        {
            (CSName monthName, CSName yearName) =
                SolarMonthYearName(JD_UniversalTime, timeZoneOffset);

            var standardTime = AADate.StandardFromUniversal(JD_UniversalTime, timeZoneOffset);
            CSName dayName = ChineseNameOfDay(standardTime);
            CSName hourName = ChineseNameOfHour(dayName, standardTime);

            return new FourPillars(yearName, monthName, dayName, hourName);
        }

        /// <summary>
        /// Хронологичесая функция which computes the two Chinese "pillar" month and year names for the sme "pillars"
        /// computaion, the <paramref name="JD_UniversalTime"/> Universal Time, and time zone offset <paramref name="timeZoneOffset"/>
        /// to these year and month pillars.
        /// </summary>
        public static (CSName monthName, CSName yearName) SolarMonthYearName(double JD_UniversalTime, double timeZoneOffset)
        {
            AADate date = new AADate(JD_UniversalTime,
                AADate.AfterPapalReform(JD_UniversalTime));
            date.Set(date.Year(), 1, 1, 0, 0, 0, AADate.AfterPapalReform(date.Year(), 1, 1));
            // The search starts at 1 January of the date's year and looks for the Sun reaching
            // longitude 315. That longitude begins the solar year used for the pillars.
            double RD_Solstice1 = DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(CoordinateTransformation.MapTo0To360Range(315),
                date.Julian()));
            // If that moment is still ahead of the input, the input belongs to the solar year that
            // began the previous year, so the search is repeated from an earlier 1 January.
            if (RD_Solstice1 > JD_UniversalTime)
            {
                date.Set(date.Year() - 1, 1, 1, 0, 0, 0,
                    AADate.AfterPapalReform(date.Year(), 1, 1));
                RD_Solstice1 = DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(CoordinateTransformation.MapTo0To360Range(315),
                    date.Julian()));
            }

            // This finds the start of the minor-term period that contains the input, stepping
            // forward from the year start.
            double RD_MCurrentMonth = hy(in JD_UniversalTime, RD_Solstice1);
            // The term is read at the input itself: at the period's exact start the longitude may
            // fall a hair short of the term's degree and give the previous term.
            double t1 = CurrentMinorSolarTerm(JD_UniversalTime);
            // The year number in the 60-cycle is derived as in the lunisolar conversion, but
            // offset by the minor-term number instead of the lunar month.
            int nhy = (int) CoordinateTransformation.Amod((int) Math.Floor(1.5d - (t1 / 12d) +
                                                                              (AADate.CivilMidnight(AADate.StandardFromUniversal(RD_MCurrentMonth, timeZoneOffset)) -
                                                                               ChineseEpochJD) / Constants.MeanTropicalYear),
                60);
            // Months count 12 per year plus the minor-term index, and the month epoch is
            // subtracted before naming.
            int ihy = (12 * (nhy - 1) + ((int) t1 - 1));
            CSName yearName = ChineseSexagesimalName(nhy);
            CSName monthName =
                ChineseSexagesimalName(ihy - ChineseMonthNameEpoch);
            return (monthName, yearName);
        }
    
        /// <summary>
        /// Тестирование алгоритма китайского календаря.
        /// </summary>
        public void ChineseCalendarTest()
        {
            AADate date = new AADate();
            // This fixed sequence only drives the calls. Its return values are not compared
            // against anything.
            date.Set(1990, 1, 1, 0, 0, 0, true);
            ManualSettingsOfGeoLocation manualLocation = new ManualSettingsOfGeoLocation(
                31.8, -35.2, 800, 2);
            double RD_Moment = AADate.StandardFromLocal(date.Julian(), manualLocation);
            AADate.LocalFromStandard(date.Julian(), manualLocation);
            SolarLongitudeOnOrAfter(30.0, RD_Moment);
            MajorSolarTermOnOrAfter(RD_Moment);
            WinterSolsticeOnOrBefore(1989);

            NewMoonOnOrAfter(RD_Moment);
            NewMoonBefore(RD_Moment);
            double n = date.Julian();
            for (int i = 0; i < 70; ++i)
            {
                n = NewMoonOnOrAfter(n);
                ++n;
            }

            // New years are computed for each year from 1645 to 2399.
            for (int year = 1645; year < 2400; year++)
            {
                new AADate(ChineseNewYearInSui(year), true);
            }
            double cEpoch = ChineseEpochJD;
            date.Set(2001, 5, 21, 0, 0, 0, true);
            ChineseDate CDate1 = ChineseLuniSolarFromFixed(date.Julian());
            // The converter is run for the 15th of every month from 1800 to 2199.
            for (int year = 1800; year < 2200; year++)
            {
                for (int month = 1; month < 13; month++)
                {
                    date.Set(year, month, 15, 0, 0, 0, true);
                    ChineseDate CDate2 = ChineseLuniSolarFromFixed(date.Julian());
                }
            }
            int C_Cycle = 74;
            int C_Year = 56;
            int C_Month = 12;
            int C_Day = 21;
            bool C_LeapMonth = false;
            FixedFromLuniSolarChinese(new ChineseDate(C_Cycle, C_Year, C_Month, C_LeapMonth, C_Day, 0,
                false, false));

            ChineseSexagesimalName(33);

            date.Set(2016, 5, 2, 0, 0, 0, true);
            ChineseDate CDate = ChineseLuniSolarFromFixed(date.Julian());
            ChineseNameOfYear(CDate);

            date.Set(1945, 11, 12, 0, 0, 0, true);
            JD_FromFixed(FixedFromJD(date.Julian()));

            date.Set(2016, 5, 4, 0, 0, 0, true);
            ChineseNameOfDay(date.Julian());
            CDate = ChineseLuniSolarFromFixed(date.Julian());
            ChineseNameOfLuniSolarMonth(CDate);
            ChineseNameOfYear(CDate);
            CSName cn = new CSName(1, 1);
            double d = ChineseDayNameOnOrBefore(cn, date.Julian());
            date.Set(d, true);
            ChineseNameOfDay(date.Julian());
            date.Set(2017, 3, 1, 0, 0, 0, true);
            CDate = ChineseLuniSolarFromFixed(date.Julian());
            ChineseYearMarriageAugury(CDate);
        }
    
        /// <summary>
        /// Обчисліть початок періоду між малими сонячними термінами, починаючи з <paramref name="initialDateUT"/>,
        /// в якому знаходиться <paramref name="dateInMonthUT"/>.
        /// </summary>
        internal static double hy(in double dateInMonthUT, double initialDateUT)
        {
            // The +1 day keeps the search from returning the starting term itself, so each
            // recursive step advances exactly one minor term. The recursion depth grows by one for
            // about every 30 days between the two dates.
            double minorSolarTerm = MinorSolarTermOnOrAfter(initialDateUT + 1);
            // The period is half-open: it includes its start and excludes the next term.
            if (dateInMonthUT >= initialDateUT && dateInMonthUT < minorSolarTerm)
            {
                return initialDateUT;
            }
            return hy(in dateInMonthUT, minorSolarTerm);
        }
    }
}
