/*
 * Declares the app's data-access contract. Reference reads cover lunar days, zodiac signs and
 * constellations, and Chinese calendar names. They also cover stems, branches, solar terms,
 * lunisolar months and person characteristics. User-database calls store people along with their
 * western zodiac sign, four pillars, notes, and per-item display settings. Write methods come in
 * insert, insert-or-replace and update forms.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;
using System.Collections.Generic;
using TheChronicle.DataAccessNative.Models;
using TheChronicle.Models;

namespace TheChronicle.DataAccessNative
{
    internal interface IDataAccess
    {
        void CreateDbIfNotExist();

        string GetLunarDayDescription(int lunarDayId);
        List<ZodiacSign> GetZodiacSigns();
        List<ZodiacSign> GetZodiacConstellations();
        string GetChineseZodiacAnimalMeaning(int zodiacAnimalId);
        List<TerrestrialBranch> GetTerrestrialBranches();
        List<SolarTerm> GetSolarTermsSpecifics();
        List<LunarMonth> GetChineseLunisolarMonthsSpecifics();
        List<string> GetChineseYearsNames();
        List<string> GetChineseMonthesNames();
        List<CelestialStem> GetChineseCelestialStems();
        List<PersonCharacteristics> GetPersonCharacteristics();
        FourPillars GetFourPillarsOfDestinyByPersonId(int personId);
        string GetPersonNotesByPersonId(int personId);

        string GetLunarDayDescriptionFromUserDatabase(int lunarDayId);
        string GetLunarZodiacSignDescriptionFromUserDatabase(int zodiacSignId);
        LunarDayDescriptionSettings GetLunarDayDescriptionSettingFromUserDatabase(int lunarDayId);
        PersonDescriptionSettings GetPersonDescriptionSettingFromUserDatabase(int personId);

        /// <summary>
        /// Returns an int, which is the kind of personId the other person-keyed methods take.
        /// </summary>
        int InsertPersonInfoIntoUserdatabase(PersonInfo person);
        void InsertWesternZodiacSignIntoUserDatabase(int personId, int zodiacSignId, double zodiacSignOffset);
        void InsertFourPillarsOfDestinyIntoUserDatabase(int personId, FourPillars fourPillars);
        void InsertOrReplacePersonNotesIntoUserDatabase(int personId, string notes);
        void InsertOrReplaceLunarDayDescriptionIntoUserDatabase(int lunarDayId, string description);
        void InsertOrReplaceLunarZodiacSignDescriptionIntoUserDatabase(int lunarZodiacSignId, string description);
        /// <summary>
        /// Every display flag defaults to true, so leaving them out turns all description parts on.
        /// </summary>
        void InsertOrReplaceLunarDayDescriptionSettingsIntoUserDatabase(int lunarDayId, bool isShowDescription = true, bool isShowCustomDescription = true, bool isShowZodiacSignDescription = true);
        /// <summary>
        /// As above, every omitted flag defaults to true.
        /// </summary>
        void InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(int personId, bool isShowWesternAstrologyDescription = true, bool isShowChineseAstrologyDescription = true, bool isShowEasternAstrologyDescription = true, bool isShowCustomNotes = true);

        void UpdatePersonInfoIntoUserDatabase(PersonInfo person);
        void UpdateFourPillarsOfDestinyIntoUserDatabase(int personId, FourPillars fourPillars);
        void UpdateWesternZodiacSignIntoUserDatabase(int personId, int zodiacSignId, double zodiacSignOffset);

        /// <summary>
        /// Returns a bool, unlike every other write method here, which returns void.
        /// </summary>
        bool DeletePerson(PersonInfo person);

        void Dispose();
    }
}
