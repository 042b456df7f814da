using System;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Enums
{
    /// <summary>
    /// Земные ветви.
    /// </summary>
    [Flags]
    public enum TerrestrialBranchesFlags : byte
    {
        /// <summary>
        /// None (0) means no branch. Zǐ is set to 1 and the rest follow implicitly, up to Hài = 12.
        /// </summary>
        None = 0,

        /// <summary>
        /// Цзы́ – Мыши.
        /// </summary>
        Zǐ = 1,

        /// <summary>
        /// Чоу - Корове.
        /// </summary>
        Chǒu,

        /// <summary>
        /// Ӥньн - Тигре.
        /// </summary>
        Yín,

        /// <summary>
        /// Мао́ - Зайце.
        /// </summary>
        Mǎo,

        /// <summary>
        /// Чэн - Дракону.
        /// </summary>
        Chén,

        /// <summary>
        /// Сы́ - Змее.
        /// </summary>
        Sì,

        /// <summary>
        /// У – Лошади.
        /// </summary>
        Wǔ,

        /// <summary>
        /// Вэй - Овце.
        /// </summary>
        Wèi,

        /// <summary>
        /// Шэнь - Обезьяне.
        /// </summary>
        Shēn,

        /// <summary>
        /// Ю́ – Петуху.
        /// </summary>
        Yǒu,

        /// <summary>
        /// Сюй - Собаке.
        /// </summary>
        Xū,

        /// <summary>
        /// Хай - Свинье.
        /// </summary>
        Hài,
    }
}
