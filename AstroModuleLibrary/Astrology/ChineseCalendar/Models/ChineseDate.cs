namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	/// <summary>
	/// Chinese Calendar
	/// 
	/// 	Simple Lunisolar Calendar
	/// 
	/// The new year occurs at the new moon closest to February 4.
	/// Months have 30 days (depending on the position of the moon)
	/// and are numbered in sequence starting with 1 for month
	/// containing the first major solar term. If a month does not
	/// contain a major solar term it is called a leap month and is
	/// labelled with the name of the numbered month preceeding it,
	/// for example leap month 6. A leap month has the same month
	/// number as the last full month before in preceeds.
	/// </summary>
	public struct ChineseDate
	{
		/// <summary>
		/// Колличество 60-тилетний циклов.
		/// </summary>
		public int Cycle { get; private set; }

		/// <summary>
		/// Год в обычной формате.
		/// </summary>
		public int Year { get; private set; }

		/// <summary>
		/// Месяц в обычном формате.
		/// </summary>
		public int Month { get; private set; }

		/// <summary>
		/// Високосный ли месяц?
		/// </summary>
		public bool LeapMonth { get; private set; }

		/// <summary>
		/// День.
		/// </summary>
		public int Day { get; private set; }

		/// <summary>
		/// Пройденные годы (от начала эпохи).
		/// </summary>
		public int ElapsedYears { get; private set; }

		/// <summary>
		/// Високосный ли год?
		/// </summary>
		public bool IsNianALeapYear { get; private set; }

		/// <summary>
		/// Високосен ли год суй?
		/// </summary>
		public bool IsSuiALeapYear { get; private set; }

		/// <summary>
		/// Колличество для конструктора.
		/// </summary>
		/// <param name="Cycle">Колличество 60-тилетний циклов.</param>
		/// <param name="Year">Год по китайскому календарю.</param>
		/// <param name="Month">месяц по китайскому календарю.</param>
		/// <param name="LeapMonth">Високосный ли месяц?</param>
		/// <param name="Day">Дата не високосного дня.</param>
		/// <param name="ElapsedYears">Пройденные годы.</param>
		/// <param name="IsNianALeapYear">Високосный ли год?</param>
		/// <param name="IsSuiALeapYear">Високосен ли год суй?</param>
		public ChineseDate(int Cycle, int Year, int Month, bool LeapMonth, int Day, int ElapsedYears,
			bool IsNianALeapYear, bool IsSuiALeapYear = false)
		{
			this.Cycle = Cycle;
			this.Year = Year;
			this.Month = Month;
			this.LeapMonth = LeapMonth;
			this.Day = Day;
			this.ElapsedYears = ElapsedYears;
			this.IsNianALeapYear = IsNianALeapYear;
			this.IsSuiALeapYear = IsSuiALeapYear;
		}
	}
}
