using System;
using System.Collections.Generic;
using AstroModuleLibrary.Astrology;

namespace AstroModuleLibrary
{
	class MoonRiseTransitSet
	{
		#region values
		/// <summary>
		/// Rise, Transit and Set are standard-time JDs, and 0 means no event was found for that
		/// day.
		/// </summary>
		public struct MoonRTS
		{
			public int Day { get; private set; }
			public double Rise { get; private set; }
			public double Transit { get; private set; }
			public double Set { get; private set; }

			public MoonRTS(int Day, double Rise, double Transit, double Set)
			{
				this.Day = Day;
				this.Rise = Rise;
				this.Transit = Transit;
				this.Set = Set;
			}
		}

		// Returns a list of RTS values for the whole month of a given date
		internal static List<MoonRTS> MoonRiseTransitSetForGivenMonth(double JDStandardTimeA)
		{
			// Assume dates will be valid and do not test for invalid arguments 
			// Determine parameter culture calendar by using the JD number
			bool bCalGreg = AADate.AfterPapalReform(JDStandardTimeA);
			// Call the Date class to instantiate the JDStandardTimeA and set culture calendar
			AADate date = new AADate(JDStandardTimeA, bCalGreg);
			// The scan covers this many days from the first day of the given date's month.
			JDStandardTimeA -= date.Day() - 1;
			int numberOfDaysInMonth = (int)date.DaysInMonth();
			// Assign each consequtive day in month to see which days of RTS can be found
			double JDStandardTimeB = JDStandardTimeA + numberOfDaysInMonth;
			// Create geographic coordinates for each day
			GeoLocation locationA = new GeoLocation(JDStandardTimeA);
			// The end point gets its own offset because daylight saving may differ at the end of
			// the range.
			GeoLocation locationB = new GeoLocation(JDStandardTimeB);
			// Assign the time zone offsets for day A and B calculations
			double timeZoneOffset_A = locationA.TimeZoneOffset + locationA.DaylightSavingTime;
			double timeZoneOffset_B = locationB.TimeZoneOffset + locationB.DaylightSavingTime;
			// Move the marker to a day before the month range begins to make sure we get all points on the first input standard day
			double JDUniversalTimeA = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeA, timeZoneOffset_A) - 1);
			// Move the marker to a day after the month range ends to make sure we get all points on the last input standard day
			double JDUniversalTimeB = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeB, timeZoneOffset_B) + 1);
			// Move the markers to the start of the month range for calculations
			JDStandardTimeA = AADate.CivilMidnight(JDStandardTimeA);
			JDStandardTimeB = AADate.CivilMidnight(JDStandardTimeB);
			// Assign the Coordinates from the location A object (could have been B, doesn't matter)
			double longitude = locationA.Longitude;
			double latitude = locationA.Latitude;
			// Hold all results
			List<MoonRTS> data = new List<MoonRTS>();
			// Hold Standard dates in Universal Time for the Month
			List<double> listStandard_Rise = new List<double>();
			List<double> listStandard_Transit = new List<double>();
			List<double> listStandard_Set = new List<double>();

			// RTS values are UniversalTime. Convert them to StandardTime
			for (double t = JDUniversalTimeA; t <= JDUniversalTimeB; t++)
			{
				// Calculate the RTS in Universal Time based on coordinates
				RiseTransitSetDetails riseTranistSetDetailsDays_JDUni = AAMoon.GetMoonRiseTransitSet(t, longitude,
					latitude);

				#region Add Rise Dates converted from UTC to Standard For month
				if (riseTranistSetDetailsDays_JDUni.bRiseValid)
				{
					// JD Universal Time based on utc
					double JDRise = t + riseTranistSetDetailsDays_JDUni.Rise / 24.0;
					// Get basic geographical information(sea position & political Time Zone information)
					GeoLocation locationRise = new GeoLocation(JDRise);
					// Get Standard Time Zone Efective at objectGeoLoctaion
					double timeZoneOffsetRise = locationRise.TimeZoneOffset + locationRise.DaylightSavingTime;
					JDRise = AADate.StandardFromUniversal(JDRise, timeZoneOffsetRise);

					// If it converted Standard Date is within the input scope, add it to the list
					if (JDRise >= JDStandardTimeA && JDRise <= JDStandardTimeB)
					{
						listStandard_Rise.Add(JDRise);
					}
				}

				if (riseTranistSetDetailsDays_JDUni.bTransitValid)
				{
					double JDTransit = t + riseTranistSetDetailsDays_JDUni.Transit / 24.0;
					GeoLocation locationTransit = new GeoLocation(JDTransit);
					double timeZoneOffsetTransit = locationTransit.TimeZoneOffset + locationTransit.DaylightSavingTime;
					JDTransit = AADate.StandardFromUniversal(JDTransit, timeZoneOffsetTransit);

					if (JDTransit >= JDStandardTimeA && JDTransit <= JDStandardTimeB)
					{
						listStandard_Transit.Add(JDTransit);
					}
				}

				if (riseTranistSetDetailsDays_JDUni.bSetValid)
				{
					double JDSet = t + riseTranistSetDetailsDays_JDUni.Set / 24.0;
					GeoLocation locationSet = new GeoLocation(JDSet);
					double timeZoneOffsetSetDate = locationSet.TimeZoneOffset + locationSet.DaylightSavingTime;
					JDSet = AADate.StandardFromUniversal(JDSet, timeZoneOffsetSetDate);

					if (JDSet >= JDStandardTimeA && JDSet <= JDStandardTimeB)
					{
						listStandard_Set.Add(JDSet);
					}
				} 
				#endregion
			}

			// Clean for multi days for same event
			for (int day = 1; day <= numberOfDaysInMonth; day++)
			{
				// 0 stays when no event falls on this day of the month.
				double Standard_Rise = 0;
				double Standard_Transit = 0;
				double Standard_Set = 0;

				#region Find day per day which are in the day
				// Rise
				for (int q = 0; q < listStandard_Rise.Count; q++)
				{
					AADate dt = new AADate(listStandard_Rise[q], AADate.AfterPapalReform(listStandard_Rise[q]));

					if (dt.Day() == day)
					{
						Standard_Rise = listStandard_Rise[q];
						break;
					}

					// If the selected day is greater than the current day the date doesn't exist
					if (dt.Day() > day)
					{
						Standard_Rise = 0;
						break;
					}
				}

				// Transit
				for (int q = 0; q < listStandard_Transit.Count; q++)
				{
					AADate dt = new AADate(listStandard_Transit[q], AADate.AfterPapalReform(listStandard_Transit[q]));

					if (dt.Day() == day)
					{
						Standard_Transit = listStandard_Transit[q];
						break;
					}

					// If the selected day is greater than the current day the date doesn't exist
					if (dt.Day() > day)
					{
						Standard_Transit = 0;
						break;
					}
				}

				// Set
				for (int q = 0; q < listStandard_Set.Count; q++)
				{
					AADate dt = new AADate(listStandard_Set[q], AADate.AfterPapalReform(listStandard_Set[q]));

					if (dt.Day() == day)
					{
						Standard_Set = listStandard_Set[q];
						break;
					}

					// If the selected day is greater than the current day the date doesn't exist
					if (dt.Day() > day)
					{
						Standard_Set = 0;
						break;
					}
				}
				#endregion

				data.Add(new MoonRTS(day, Standard_Rise, Standard_Transit, Standard_Set));
			}

			// Data should now be clean of multiple days in the month falling for the same day and it should be in StandardTime
			return data;
		}

		internal static MoonRTS MoonRiseTransitSetOnADay(DateTime localTime)
		{
			bool bCalGreg = AADate.AfterPapalReform(localTime.Year, localTime.Month, localTime.Day);
			AADate date = new AADate
				(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, localTime.Second, bCalGreg);
			double JDStandardTimeA = date.Julian();
			// The day of the month is taken before the JD is moved to midnight.
			int day = (int)date.Day();
			/* Assign an additional days so that events occuring out of normal UTC and Standard Time range are included*/
			// Assign each consequtive day range after the passed date
			double JDStandardTimeB = JDStandardTimeA + 1;
			// Create geographic coordinates for each day
			GeoLocation locationA = new GeoLocation(JDStandardTimeA);
			GeoLocation locationB = new GeoLocation(JDStandardTimeB);
			// Assign the time zone offsets for day A and B calculations
			double timeZoneOffset_A = locationA.TimeZoneOffset + locationA.DaylightSavingTime;
			double timeZoneOffset_B = locationB.TimeZoneOffset + locationB.DaylightSavingTime;
			// Move the marker to a day before the range begins to make sure we get all points on the first input standard day
			double JDUniversalTimeA = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeA, timeZoneOffset_A) - 1);
			// Move the marker to a day after the range ends to make sure we get all points on the last input standard day
			double JDUniversalTimeB = AADate.CivilMidnight(AADate.UniversalFromStandard(JDStandardTimeB, timeZoneOffset_B) + 1);
			// Move the markers to the start of the range for calculations
			JDStandardTimeA = AADate.CivilMidnight(JDStandardTimeA);
			// The window spans one standard day, from this midnight to the next.
			JDStandardTimeB = AADate.CivilMidnight(JDStandardTimeB);
			// Assign the Coordinates from the location A object (could have been B, doesn't matter)
			double longitude = locationA.Longitude;
			double latitude = locationA.Latitude;
			//MoonRTS data returns
			double Standard_Rise = 0;
			double Standard_Transit = 0;
			double Standard_Set = 0;

			// RTS values are UniversalTime. Convert them to StandardTime
			for (double t = JDUniversalTimeA; t <= JDUniversalTimeB; t++)
			{
				// Calculate the RTS in Universal Time based on coordinates
				RiseTransitSetDetails riseTranistSetDetailsDays_JDUni = AAMoon.GetMoonRiseTransitSet(t, longitude, latitude);

				#region Add Rise Dates converted from UTC to Standard For the day
				if (riseTranistSetDetailsDays_JDUni.bRiseValid)
				{
					// JD Universal Time based on utc
					double JDRise = t + riseTranistSetDetailsDays_JDUni.Rise / 24.0;
					// Get basic geographical information(sea position & political Time Zone information)
					GeoLocation locationRise = new GeoLocation(JDRise);
					// Get Standard Time Zone Efective at objectGeoLoctaion
					double timeZoneOffsetRise = locationRise.TimeZoneOffset + locationRise.DaylightSavingTime;
					JDRise = AADate.StandardFromUniversal(JDRise, timeZoneOffsetRise);

					// If it converted Standard Date is within the input scope, keep it
					if (JDRise >= JDStandardTimeA && JDRise <= JDStandardTimeB)
					{
						// A later in-range match overwrites an earlier one, so the last event
						// found in the scan is the one returned.
						Standard_Rise = JDRise;
					}
				}

				if (riseTranistSetDetailsDays_JDUni.bTransitValid)
				{
					double JDTransit = t + riseTranistSetDetailsDays_JDUni.Transit / 24.0;
					GeoLocation locationTransit = new GeoLocation(JDTransit);
					double timeZoneOffsetTransit = locationTransit.TimeZoneOffset + locationTransit.DaylightSavingTime;
					JDTransit = AADate.StandardFromUniversal(JDTransit, timeZoneOffsetTransit);

					if (JDTransit >= JDStandardTimeA && JDTransit <= JDStandardTimeB)
					{
						Standard_Transit = JDTransit;
					}
				}

				if (riseTranistSetDetailsDays_JDUni.bSetValid)
				{
					double JDSet = t + riseTranistSetDetailsDays_JDUni.Set / 24.0;
					GeoLocation locationSet = new GeoLocation(JDSet);
					double timeZoneOffsetSet = locationSet.TimeZoneOffset + locationSet.DaylightSavingTime;
					JDSet = AADate.StandardFromUniversal(JDSet, timeZoneOffsetSet);

					if (JDSet >= JDStandardTimeA && JDSet <= JDStandardTimeB)
					{
						Standard_Set = JDSet;
					}
				}
				#endregion
			}

			return new MoonRTS(day, Standard_Rise, Standard_Transit, Standard_Set);
		}
		#endregion
	}
}
