using System.Collections.Generic;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	public struct SolarTermYear
    {
		/// <summary>
		/// Год по обычному календарю.
		/// </summary>
		public int GregorianYear { get; private set; }

		/// <summary>
		/// Шестидесятилетний цикл по китайскому календарю.
		/// </summary>
		public int Cycle { get; private set; }


		/// <summary>
		/// Год по китайскому календарю
		/// </summary>
		public int ChineseYear { get; private set; }

		/// <summary>
		/// Пройденные годы по обычному календарю относительно эпохи китайского календаря
		/// </summary>
		public int ElapsedYears { get; private set; }

		/// <summary>
		/// Год.
		/// </summary>
		public CSName ChineseNameOfTheYear { get; private set; }

		/// <summary>
		/// Позиция имени в шестидесятеричном цикле.
		/// </summary>
		public int SexygesimalNamePositionIntoCycle { get; private set; }

		/// <summary>
		/// Месяцы солнечного года.
		/// </summary> 
		public List<SolarTermMonth> Months { get; private set; }

		/// <summary>
		/// ChineseYear is 1..60 within Cycle; ElapsedYears counts from the calendar epoch.
		/// </summary>
		public SolarTermYear(int gregorianYear, int cycle, int chineseYear, int elapsedYears, CSName chineseNameOfTheYear,
			int sexygesimalNamePositionIntoCycle, List<SolarTermMonth> months)
        {
			GregorianYear = gregorianYear;
			Cycle = cycle;
			ChineseYear = chineseYear;
			ElapsedYears = elapsedYears;
			ChineseNameOfTheYear = chineseNameOfTheYear;
			SexygesimalNamePositionIntoCycle = sexygesimalNamePositionIntoCycle;
			Months = months;
		}
    }
}
