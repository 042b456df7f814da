using AstroModuleLibrary.Astrology.ChineseCalendar.Enums;
using System.Collections.Generic;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	public class LunisolarYear
	{
		/// <summary>
		/// Текущий год по обычному календарю.
		/// </summary>
		public int GregorianYear { get; private set; }
		/// <summary>
		/// Дата начала года по китайскому календарю.
		/// </summary>
		public ChineseDate ChineseDateOfTheBeginYear { get; private set; }
		/// <summary>
		/// Имя у текущего года по китайскому календарю.
		/// </summary>
		public CSName ChineseNameOfTheYear { get; private set; }

		/// <summary>
		/// Position 1..60 of the year's name in the sixty-name cycle.
		/// </summary>
		public int SexygesimalNamePositionIntoCycle { get; private set; }

		/// <summary>
		/// Тип года, предсказывающий благоприятность для брака в текущем году.
		/// </summary>
		public MarriageAuguryFlags MarriageAuguryType { get; private set; }

		/// <summary>
		/// Получает список лунных месяцев по китайскому календарю в текущем году.
		/// </summary>
		public List<LunisolarMonth> LunarMonths { get; private set; }


		public LunisolarYear(int gregorianYear, ChineseDate chineseDateOfTheBeginYear, CSName chineseNameOfTheYear, 
			int sexygesimalNamePositionIntoCycle, MarriageAuguryFlags marriageAuguryType, List<LunisolarMonth> monthsOfTheLunarYear)
		{
			GregorianYear = gregorianYear;
			ChineseDateOfTheBeginYear = chineseDateOfTheBeginYear;
			ChineseNameOfTheYear = chineseNameOfTheYear;
			SexygesimalNamePositionIntoCycle = sexygesimalNamePositionIntoCycle;
			MarriageAuguryType = marriageAuguryType;
			LunarMonths = monthsOfTheLunarYear;
		}
	}
}
