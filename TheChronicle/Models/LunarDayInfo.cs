/*
 * Describes one lunar day for display: its number, sign, name, start, end and duration, the signs
 * at its start and end with their images, a description, and the settings for showing it.
 */
using AndroidX.Core.Text;
using Java.Lang;

namespace TheChronicle.Models
{
    /// <summary>
    /// Because this is a struct, assignment copies the values, but the copy still shares the same
    /// Settings object and DayDescription sequence.
    /// </summary>
    public struct LunarDayInfo
    {
        public int DayNumber { get; set; }
        public int ZodiacSignNumber { get; set; }
        public string DayName { get; set; }
        public string DayStart { get; set; }
        public string DayEnd { get; set; }
        public string Duration { get; set; }
        public string StartDayZSignName { get; set; }
        public string EndDayZSignName { get; set; }
        public int StartDayZSignImage { get; set; }
        public int EndDayZSignImage { get; set; }

        public ICharSequence DayDescription { get; set; }

        public string ZSignOfLunarDayTitle { get; set; }

        public LunarDayDescriptionSettings Settings { get; set; }
    }
}
