/*
 * Holds three settable switches for which lunar-day descriptions are shown: the general one, a
 * custom one and the zodiac sign one.
 */
namespace TheChronicle.Models
{
    public class LunarDayDescriptionSettings
    {
        public bool IsShowDescription { get; set; }

        public bool IsShowCustomDescription { get; set; }

        public bool IsShowZodiacSignDescription { get; set; }

        public LunarDayDescriptionSettings(bool isShowDescription, bool isShowCustomDescription, bool isShowZodiacSignDescription)
        {
            IsShowDescription = isShowDescription;
            IsShowCustomDescription = isShowCustomDescription;
            IsShowZodiacSignDescription = isShowZodiacSignDescription;
        }
    }
}
