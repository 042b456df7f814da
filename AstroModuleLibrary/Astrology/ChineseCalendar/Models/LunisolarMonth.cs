/*
 * Carries one lunar month of a Chinese year: its number, its Chinese start date, its sexagesimal
 * name and that name's cycle position, its length in days, and its new moon as a standard-time JD.
 */
using System;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	public class LunisolarMonth
	{
		public ChineseDate LunarMonthBeginDate { get; private set; }
		public int MonthNumber{ get; private set; }

		public double NewMoon_JDStandardTime { get; private set; }

		/// <summary>
		/// AADate.AfterPapalReform chooses Julian or Gregorian reckoning for the stored JD, and
		/// only year, month and day reach the DateTime, so the time of day is dropped.
		/// </summary>
		public DateTime NewMoon_StandardTime
		{
			get
			{
				var astronomicalDate = new AADate(NewMoon_JDStandardTime, AADate.AfterPapalReform(NewMoon_JDStandardTime));
				return	new DateTime((int)astronomicalDate.Year(), (int)astronomicalDate.Month(), (int)astronomicalDate.Day());
			}
		}

		public int TotalDays { get; private set; }

		public CSName ChineseNameOfTheMonth { get; private set; }
		public int SexygesimalNamePositionIntoCycle { get; private set; }

		public LunisolarMonth(int monthNumber, ChineseDate lunarMonthBeginDate, CSName chineseNameOfTheMonth, int sexygesimalNamePositionIntoCycle, int totalDays, double newMoon_JDStandardTime)
		{
			MonthNumber = monthNumber;
			LunarMonthBeginDate = lunarMonthBeginDate;
			ChineseNameOfTheMonth = chineseNameOfTheMonth;
			SexygesimalNamePositionIntoCycle = sexygesimalNamePositionIntoCycle;
			TotalDays = totalDays;
			NewMoon_JDStandardTime = newMoon_JDStandardTime;
		}
	}
}
