using System;
using System.Collections.Generic;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The Moon's perigees and apogees (Meeus, ch. 50). k is an integer for a perigee and an
	/// integer + 0.5 for an apogee.
	/// </summary>
	public static class MoonPerigeeApogee
	{
		public enum EventType
		{
			PerigeesAndApogees,
			Perigees,
			Apogees,
			ExtremePerigeesAndApogees,
			ExtremePerigees,
			ExtremeApogees
		}

		public static double TruePerigee(double k)
		{
			throw new NotImplementedException();
		}

		public static double TrueApogee(double k)
		{
			throw new NotImplementedException();
		}

		public static double PerigeeParallax(double k)
		{
			throw new NotImplementedException();
		}

		public static double ApogeeParallax(double k)
		{
			throw new NotImplementedException();
		}

		public static double LunationNumber(double fractionalYear, bool bPerigee)
		{
			throw new NotImplementedException();
		}

		public static List<MoonPerigeeApogeeDetails> GetAllPerigeeApogeeInTheRangeOfDates(double jdeStart, double jdeEnd, EventType eventType)
		{
			throw new NotImplementedException();
		}
	}
}
