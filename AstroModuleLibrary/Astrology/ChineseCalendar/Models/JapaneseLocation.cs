/*
 * Holds coordinates and a time-zone offset for a JD in the same shape as ChineseLocation, but does
 * not declare IGeoLocation.
 */
namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
	public struct JapaneseLocation
	{
		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
		public double Elevation { get; private set; }

		public double TimeZoneOffset { get; private set; }

		public JapaneseLocation(double JD)
        {
			var date = new AADate(JD, true);
			// From 1888 on, a whole 9-hour offset is used; earlier years get a fractional offset
			// and other coordinates.
			if (date.Year() >= 1888)
			{
				Latitude = 35.0;
				Longitude = -135.0;
				Elevation = 0;
				TimeZoneOffset = 9.0;
			}
			else // По Токио
			{
				Latitude = 35.1166666666667;
				Longitude = -139.7666666666666;
				Elevation = 24;
				TimeZoneOffset = 9.3177777777778;
			}
		}
	}
}
