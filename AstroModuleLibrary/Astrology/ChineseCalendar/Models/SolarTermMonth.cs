namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	/// <summary>
	/// Месяц в солнечном календаре с точки зрения китайского солнечного календаря.
	/// </summary>
	public struct SolarTermMonth
    {
		/// <summary>
		/// Месяц света.
		/// </summary>
		public byte Month { get; private set; }

		/// <summary>
		/// Минорный солнечный этап (начало месяца).
		/// </summary>
		public double MinorSolarTerm_JDStandardTime { get; private set; }

		/// <summary>
		/// Основной солнечный этап (конец месяца).
		/// </summary>
		public double MajorSolarTerm_JDStandardTime { get; private set; }

		/// <summary>
		/// Месяц.
		/// </summary>
		public CSName ChineseNameOfTheMonth { get; private set; }

		/// <summary>
		/// Позиция имени в шестидесятеричном цикле.
		/// </summary>
		public int SexygesimalNamePositionIntoCycle { get; private set; }

		/// <summary>
		/// Инициализирует солнечный месяц
		/// </summary>
		/// <param name="month">Месяц.</param>
		/// <param name="minorSolarTermJD">Минорный солнечный термин месяца.</param>
		/// <param name="majorSolarTermJD">Основной солнечный термин месяца.</param>
		/// <param name="nameOfTheMonth">Имя месяца.</param>
		/// <param name="sexygesimalNamePositionIntoCycle">Позиция имени в шестидесятеричном цикле.</param>
		public SolarTermMonth(byte month, double minorSolarTermJD, double majorSolarTermJD, CSName nameOfTheMonth, int sexygesimalNamePositionIntoCycle)
        {
			Month = month;
			MinorSolarTerm_JDStandardTime = minorSolarTermJD;
			MajorSolarTerm_JDStandardTime = majorSolarTermJD;
			ChineseNameOfTheMonth = nameOfTheMonth;
			SexygesimalNamePositionIntoCycle = sexygesimalNamePositionIntoCycle;
		}
	}
}
