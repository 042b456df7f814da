namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	/// <summary>
	/// A Stem and Branch of 0 mark a pair that is not in the sixty-name cycle.
	/// </summary>
	public class CSName
	{
		/// <summary>
		/// Heavenly stem 1-10 的天干.
		/// </summary>
		public int Stem { get; private set; }

		/// <summary>
		/// Earthly branch 1-12 的地支.
		/// </summary>
		public int Branch { get; private set; }

		/// <summary>
		/// Инициализирует имя стволом и ветвью.
		/// </summary>
		public CSName(int Stem, int Branch)
		{
			this.Stem = Stem;
			this.Branch = Branch;
		}
	}
}
