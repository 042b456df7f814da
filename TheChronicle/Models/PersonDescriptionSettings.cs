namespace TheChronicle.Models
{
    /// <summary>
    /// Flags for which description blocks the person card shows: Western, Chinese and Eastern
    /// astrology, plus custom notes.
    /// </summary>
    public class PersonDescriptionSettings
    {
        public bool IsShowWesternAstrologyDescription { get; set; } //Показывать ли описание Западной Астрологии
        public bool IsShowChineseAstrologyDescription { get; set; } //Показывать ли описание Китайской Астрологии
        public bool IsShowEasternAstrologyDescription { get; set; } //Показывать ли описание Астрологии Востока
        public bool IsShowCustomNotes { get; set; } //Показывать ли описание пользовательских заметок
        public PersonDescriptionSettings(
            bool isShowWesternAstrologyDescription,
            bool isShowChineseAstrologyDescription,
            bool isShowEasternAstrologyDescription,
            bool isShowCustomNotes)
        {
            IsShowWesternAstrologyDescription = isShowWesternAstrologyDescription;
            IsShowChineseAstrologyDescription = isShowChineseAstrologyDescription;
            IsShowEasternAstrologyDescription = isShowEasternAstrologyDescription;
            IsShowCustomNotes = isShowCustomNotes;
        }
    }
}
