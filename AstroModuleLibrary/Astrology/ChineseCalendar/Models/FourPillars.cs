namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	/// <summary>
	/// Four pillars - yâ zhù.
	/// 
	/// Four pillars describe the four Heavenly Stems and four Earthly Branches 
	/// which denote the chronograms for the year, month, day and hour of a person's birth.
	/// </summary>
	public class FourPillars
	{
		/// <summary>
		/// Часы.
		/// </summary>
		public CSName Hours { get; }

		/// <summary>
		/// День.
		/// </summary>
		public CSName Day { get; }

		/// <summary>
		/// Месяц.
		/// </summary>
		public CSName Month { get; }


		/// <summary>
		/// Год.
		/// </summary>
		public CSName Year { get; }

		/// <summary>
		/// Parameters run year to hour, unlike the property order.
		/// </summary>
		public FourPillars(CSName year, CSName month, CSName day, CSName hours)
		{
			Year = year;
			Month = month;
			Day = day;
			Hours = hours;
		}
	}
}
