/*
 * Gathers what the lunar-day view shows for a local time. The time is converted to UT with the
 * caller's offset, and the library gives the Moon's tropical zodiac sign and the lunar day for the
 * given coordinates. The stored description setting for that day number is read from the user
 * database. Everything is computed synchronously and returned as an already completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using TheChronicle.DataAccessNative;
using TheChronicle.DataAccessNative.Models;
using TheChronicle.Helpers;
using TheChronicle.Models;

namespace TheChronicle.Adapters
{
    class LunarDayInfoAdapter
    {	
		public static Task<LunarDayInfo> GetLunarDayInfo(AppCompatActivity activity, 
		                                                 DateTime localTime, 
		                                                 double localeTimeZoneOffset,		          
                                                         double longitude,
                                                         double latitude)
	    {
			// Converting the local time to UT
			var aa = new AstroModuleLibrary.AADate(localTime.Year, localTime.Month, localTime.Day, 
			                                       localTime.Hour, localTime.Minute, localTime.Second,
			                                       true);
	
			var jd = aa.Julian();
            // Here the offset comes from the caller, not from a location lookup; the same offset
            // turns the lunar day's start and end back into local time below.
            var jdInUt = AstroModuleLibrary.AADate.UniversalFromStandard(jd, localeTimeZoneOffset);
            
			// Tropical means the sign is measured from the equinox rather than from the fixed
			// stars.
			var moonInfo = AstroModuleLibrary.Astrology.TropicalAndSiderealZodiac.GetPlanetZodiacSignOnTheDate(jdInUt, AstroModuleLibrary.Astrology.AyanamsaFlags.TROPICAL, AstroModuleLibrary.Astrology.Enums.CelestialBodyEnum.Moon);
			var moonSignIntTag = (byte)moonInfo.ZodiacalSign;

			// The lunar day depends on the observer's coordinates as well as the instant; its
			// begin and end are treated as UT Julian days when converted for display.
			var lunarDay = AstroModuleLibrary.Astrology.LunarDays.GetLunarDay(jdInUt, longitude, latitude);

			// The sign tags are used as 1-based. The thumbnail lookups subtract 1, and the name
			// lookups need a ZodiacSigns entry whose Id equals the tag.
			var startDayZSignIntTag = (byte)lunarDay.StartDayZodiacSignInformation.ZodiacalSign;
			var endDayZSignIntTag = (byte)lunarDay.EndDayZodiacSignInformation.ZodiacalSign;

			var res = activity.Resources;
			// This array is indexed by the raw tag, unlike the thumbnails; for example, tag 3
			// reads string index 3 but thumbnail index 2.
			var zodiacSignsInPlanets = res.GetStringArray(Resource.Array.sign_of_the_moon);

			var dayDesc = string.Empty;

			// The setting is read by lunar day number on the caller's thread, before the completed
			// task is created.
			var descSettings = DataAccess.Instance.GetLunarDayDescriptionSettingFromUserDatabase(lunarDay.Day);

            // Task to show Lunar Day Info View
            return Task.FromResult(new LunarDayInfo
                                    {
                                        DayNumber = lunarDay.Day,
                                        ZodiacSignNumber = moonSignIntTag,
                                        DayName = $"{lunarDay.Day} {res.GetString(Resource.String.lunarday)}",
                                        DayDescription = dayDesc.FromHtml(),
                                        DayStart = MyDateTime.DateJD_To_ShortStringDate(AstroModuleLibrary.AADate.StandardFromUniversal(lunarDay.DateOfBegin, localeTimeZoneOffset)),
                                        StartDayZSignImage = LocalData.ZodiacalSignsThumbIds[startDayZSignIntTag - 1],
                                        StartDayZSignName = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == startDayZSignIntTag).Sign + $" ({ExtMethods.Degrees2String(lunarDay.StartDayZodiacSignInformation.PlanetPositionIntoZodiacalSign)})",
                                        DayEnd = MyDateTime.DateJD_To_ShortStringDate(AstroModuleLibrary.AADate.StandardFromUniversal(lunarDay.DateOfEnd, localeTimeZoneOffset)),
                                        EndDayZSignImage = LocalData.ZodiacalSignsThumbIds[endDayZSignIntTag - 1],
                                        EndDayZSignName = LocalData.Instance.ZodiacSigns.FirstOrDefault(i => i.Id == endDayZSignIntTag).Sign + $" ({ExtMethods.Degrees2String(lunarDay.EndDayZodiacSignInformation.PlanetPositionIntoZodiacalSign)})",
                                        Duration = MyDateTime.GeStringDayDuration(res, lunarDay.Duration),
                                        ZSignOfLunarDayTitle = $"{zodiacSignsInPlanets[moonSignIntTag]} ({ExtMethods.Degrees2String(moonInfo.PlanetPositionIntoZodiacalSign)})",
                                        Settings = descSettings
                                    });
            }
    }
}
