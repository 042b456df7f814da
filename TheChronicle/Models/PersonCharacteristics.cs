/*
 * Bundles three results about one person into one object: the person's details, the four pillars
 * from the astrology library and the zodiac sign. The constructor sets the three references once.
 */
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

namespace TheChronicle.Models
{
    public class PersonCharacteristics
    {
        public PersonInfo PersonInfo { get; private set; }

        public FourPillars FourPillars { get; private set; }

        public PersonZodiacSign PersonZodiacSign { get; private set; }

        public PersonCharacteristics(
            PersonInfo personInfo,
            FourPillars fourPillars,
            PersonZodiacSign personZodiacSign)
        {
            this.PersonInfo = personInfo;
            this.FourPillars = fourPillars;
            this.PersonZodiacSign = personZodiacSign;
        }
    }
}
