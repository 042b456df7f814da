/*
 * Binds each PersonCharacteristics entry to a card showing name, birth date, age, four-pillar stem
 * and branch icons, a zodiac icon and an optional photo, and keeps the user database in step with
 * the list. Remove, add and update write through DataAccess first, and only then change the list
 * and notify the RecyclerView. Add and update recompute the four pillars and the Sun's tropical
 * sign from birthday and time zone before saving. The list is the same instance the caller passed
 * in, so the caller sees every change.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

using Java.IO;

using System;
using System.Collections.Generic;
using System.Text;

using TheChronicle.DataAccessNative;
using TheChronicle.Helpers;
using TheChronicle.Models;

using static AstroModuleLibrary.Astrology.TropicalAndSiderealZodiac;

using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace TheChronicle.Adapters.Swipe
{
    public class SwipeRVAdapter : RecyclerView.Adapter
    {
        private List<PersonCharacteristics> persons;
        private Context context;

        public event EventHandler<int> ItemClick;

        public event EventHandler<int> ItemLongClick;

        public SwipeRVAdapter(List<PersonCharacteristics> persons, Context context)
        {
            this.persons = persons;
            this.context = context;
        }

        public override int ItemCount => persons.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup viewGroup, int viewType)
        {
            View view = LayoutInflater.From(context).Inflate(Resource.Layout.recyclerview_card, viewGroup, false);

            SwipeRVViewHolder holder = new SwipeRVViewHolder(view);

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var example = persons[position];

            var viewHolder = holder as SwipeRVViewHolder;
            viewHolder.NameTextView.Text = example.PersonInfo.LastName + " " + example.PersonInfo.FirstName;
            // When the birth time is unknown only the date is shown, for example 05.03.1990;
            // otherwise the time is added, as in 05.03.1990 14:30.
            viewHolder.BirthDateTextView.Text = (example.PersonInfo.IsBirthTimeUnknown ? (example.PersonInfo.Birthday).ToString("dd.MM.yyyy") : (example.PersonInfo.Birthday).ToString("dd.MM.yyyy HH:mm"));
            viewHolder.AgeTextView.Text = CalculateAge(example.PersonInfo);

            // Stem and branch values are 1-based while the thumbnail arrays are 0-based, so stem 1
            // uses index 0; the zodiac sign is cast to byte and shifted the same way.
            viewHolder.HeavenlyStemDay.SetImageResource(LocalData.CelestianStemsThumbIds[example.FourPillars.Day.Stem - 1]);
            viewHolder.HeavenlyStemMonth.SetImageResource(LocalData.CelestianStemsThumbIds[example.FourPillars.Month.Stem - 1]);
            viewHolder.HeavenlyStemYear.SetImageResource(LocalData.CelestianStemsThumbIds[example.FourPillars.Year.Stem - 1]);
            viewHolder.EarthlyBranchDay.SetImageResource(LocalData.TerrestialBranchesThumbIds[example.FourPillars.Day.Branch - 1]);
            viewHolder.EarthlyBranchMonth.SetImageResource(LocalData.TerrestialBranchesThumbIds[example.FourPillars.Month.Branch - 1]);
            viewHolder.EarthlyBranchYear.SetImageResource(LocalData.TerrestialBranchesThumbIds[example.FourPillars.Year.Branch - 1]);
            viewHolder.ZodiacSign.SetImageResource(LocalData.ZodiacalSignsThumbIds[(byte)example.PersonZodiacSign.ZodiacalSign - 1]);

            // Photos are read from a Pictures folder under the app's files directory; when the
            // file is missing no bitmap is set here.
            File file = new File(context.FilesDir.ToString() + "/Pictures/" + example.PersonInfo.Photo);

            if (file.Exists())
            {
                Bitmap bitmap = BitmapFactory.DecodeFile(file.AbsolutePath);
                viewHolder.PictureCircleImageView.SetImageBitmap(bitmap);
            }
        }

        public void RemoveSwipeItem(int position)
        {
            // The database row is deleted before the list entry, and NotifyItemRemoved follows
            // RemoveAt so ItemCount already matches the shorter list.
            DataAccess.Instance.DeletePerson(persons[position].PersonInfo);

            persons.RemoveAt(position);
            NotifyItemRemoved(position);

        }

        public void AddSwipeItem(int position, PersonInfo person)
        {
            try
            {
                // The person is inserted first because the returned id keys the pillars, zodiac
                // and notes rows written after it.
                int personId = DataAccess.Instance.InsertPersonInfoIntoUserdatabase(person);

                FourPillars pillarsOfDestiny = CalculatePillarsOfDestiny(person);
                PersonZodiacSign personZodiacSign = CalculatePersonTropicalZodiac(person);

                DataAccess.Instance.InsertFourPillarsOfDestinyIntoUserDatabase(personId, pillarsOfDestiny);
                DataAccess.Instance.InsertWesternZodiacSignIntoUserDatabase(personId, (byte)personZodiacSign.ZodiacalSign, personZodiacSign.PlanetPositionIntoZodiacalSign);

                //opcjonalnie notatki
                if (person.Notes != null && !string.IsNullOrWhiteSpace(person.Notes))
                {
                    // Notes are written only when they contain non-whitespace text.
                    DataAccess.Instance.InsertOrReplacePersonNotesIntoUserDatabase(personId, person.Notes);
                }

                // The entry is built with the returned id, so later delete or update calls on this
                // row pass that id to DataAccess.
                persons.Insert(position, new PersonCharacteristics(new PersonInfo(personId, person), pillarsOfDestiny, personZodiacSign));
                NotifyItemInserted(position);
            }
            catch (Exception e)
            {
            }
        }

        public void UpdateSwipeItem(int position, PersonInfo person)
        {
            try
            {
                // Both calculations run before any database write, so a calculation error reaches
                // the catch before anything is updated.
                FourPillars pillarsOfDestiny = CalculatePillarsOfDestiny(person);
                PersonZodiacSign personZodiacSign = CalculatePersonTropicalZodiac(person);

                DataAccess.Instance.UpdatePersonInfoIntoUserDatabase(person);
                DataAccess.Instance.UpdateFourPillarsOfDestinyIntoUserDatabase(person.Id, pillarsOfDestiny);
                DataAccess.Instance.UpdateWesternZodiacSignIntoUserDatabase(person.Id, (byte)personZodiacSign.ZodiacalSign, personZodiacSign.PlanetPositionIntoZodiacalSign);

                // Blank notes skip the notes write, leaving any stored notes as they were.
                if (person.Notes != null && !string.IsNullOrWhiteSpace(person.Notes))
                {
                    DataAccess.Instance.InsertOrReplacePersonNotesIntoUserDatabase(person.Id, person.Notes);
                }

                // Replacing the entry and calling NotifyItemChanged makes the RecyclerView rebind
                // only this row.
                persons[position] = new PersonCharacteristics(person, pillarsOfDestiny, personZodiacSign);
                NotifyItemChanged(position);
            }
            catch (Exception e)
            {

            }
        }

        #region PRIVATE_METHODS

        private void OnClick(int position)
        {
            // Raises ItemClick with the row position when any handler is subscribed.
            ItemClick?.Invoke(this, position);
        }

        private void OnLongClick(int position)
        {
            ItemLongClick?.Invoke(this, position);
        }

        /// <summary>
        /// Method calculates the age of individual
        /// </summary>
        private string CalculateAge(PersonInfo person)            
        {
            // The birth moment uses the stored birthday with seconds fixed at 1 and the calendar
            // flag from AfterPapalReform, then goes through UniversalFromStandard with the
            // person's own time zone.
            AADate birthDateOfPastDate = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, AADate.AfterPapalReform(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day));
            double standardTimeZone = person.TimeZone;
            double universalTimeOfPastDate = AADate.UniversalFromStandard(birthDateOfPastDate.Julian(), standardTimeZone);

            DateTime currentTime = DateTime.Now;
            AADate currentDateWitBirthLocationTimeZone = new AADate(currentTime.Year, currentTime.Month, currentTime.Day, currentTime.Hour, currentTime.Minute, currentTime.Second, true);

            // The current moment uses the device's present UTC offset, not the birth time zone; an
            // offset of +2:00 is 120 minutes, so timeZone is 2.0.
            TimeSpan utcTimeZoneOffset = TimeZoneInfo.Local.GetUtcOffset(currentTime);
            double timeZone = utcTimeZoneOffset.TotalMinutes / 60.0d;
            double universalTime = AADate.UniversalFromStandard(currentDateWitBirthLocationTimeZone.Julian(), timeZone);


            AADate firstDate = new AADate(universalTimeOfPastDate, AADate.AfterPapalReform(universalTimeOfPastDate));
            AADate secondDate = new AADate(universalTime, AADate.AfterPapalReform(universalTime));

            // The age is the difference of the two FractionalYear values, split by truncation:
            // 30.3 gives 30 years, 0.3 × 12 = 3.6 gives 3 months, and 0.6 times DaysInMonth, 18
            // for a 30-day month, gives the days.
            double difference = secondDate.FractionalYear() - firstDate.FractionalYear();


            int years = (int)Math.Truncate(difference);

            double chop = (difference - years) * 12;
            int months = (int)Math.Truncate(chop);

            int days = (int)Math.Truncate((chop - months) * secondDate.DaysInMonth());


            StringBuilder builder = new StringBuilder();

            // Years and months are added only when positive, while days are always added, so a
            // newborn shows just a day count; each part ends with a space.
            if (years > 0)
            {
                // The count and three localized word forms go to DeclensionGenerator.Generate,
                // which picks the word written after the number.
                builder.AppendFormat("{0} {1} ", years, DeclensionGenerator.Generate(years, context.GetString(Resource.String.year1), context.GetString(Resource.String.year234), context.GetString(Resource.String.year567)));
            }

            if (months > 0)
            {
                builder.AppendFormat("{0} {1} ", months, DeclensionGenerator.Generate(months, context.GetString(Resource.String.month1), context.GetString(Resource.String.month234), context.GetString(Resource.String.month567)));
            }

            builder.AppendFormat("{0} {1} ", days, DeclensionGenerator.Generate(days, context.GetString(Resource.String.day1), context.GetString(Resource.String.day234), context.GetString(Resource.String.day567)));

            return builder.ToString();
        }

        /// <summary>
        /// Method calculates the zodiac of person (Tropical zodiac).
        /// </summary>
        private PersonZodiacSign CalculatePersonTropicalZodiac(PersonInfo person)
        {
            // Builds the birth moment the same way as CalculateAge, then asks for the Sun's sign
            // in the tropical zodiac at that universal time.
            AADate personBirthDate = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, person.Birthday.Minute, 1, AADate.AfterPapalReform(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day));

            double jdBirthDate = AADate.UniversalFromStandard(personBirthDate.Julian(), person.TimeZone);

            ZodiacalSignInfo zodiacInformation = GetPlanetZodiacSignOnTheDate(jdBirthDate, AyanamsaFlags.TROPICAL, AstroModuleLibrary.Astrology.Enums.CelestialBodyEnum.Sun);

            return new PersonZodiacSign(zodiacInformation.ZodiacalSign, zodiacInformation.PlanetPositionIntoZodiacalSign);
        }

        /// <summary>
        /// Method calculates the pillars of destiny (Chinese four pillars).
        /// </summary>
        private FourPillars CalculatePillarsOfDestiny(PersonInfo person)
        {
            // Unlike the other two calculations, the last AADate argument is always true instead
            // of coming from AfterPapalReform, and the time zone is passed on to
            // FourPillarsOfDestiny along with the universal time.
            AADate personialDate = new AADate(person.Birthday.Year, person.Birthday.Month, person.Birthday.Day, person.Birthday.Hour, (double)person.Birthday.Minute, 1, true);

            double timeZone = person.TimeZone;
            double birthUniversalTime = AADate.UniversalFromStandard(personialDate.Julian(), timeZone);

            return ChineseCalendarCalculation.FourPillarsOfDestiny(birthUniversalTime, timeZone);
        }

        #endregion
    }
}
