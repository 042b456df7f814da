using System;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Enums
{
    /// <summary>
    /// Тип года для бракосочетания.
    /// </summary>
    [Flags]
    public enum MarriageAuguryFlags : byte
    {
        /// <summary>
        /// This is the zero value, so a default or uninitialised field reads as DOUBLE_BLIND_YEAR.
        /// The others follow implicitly as 1, 2 and 3.
        /// </summary>
        DOUBLE_BLIND_YEAR = 0,

        /// <summary>
        /// Благоприятный год для невесты: Год Свиньи, Кошки, Овцы, Змеи, Крысы, Собаки.
        /// </summary>
        BLIND_YEAR,

        /// <summary>
        /// Благоприятный год для жениха: Год Кролика, Обезьяны, Тигра, Дракона, Лошади, Петуха.
        /// </summary>
        BRIGHT_YEAR,

        /// <summary>
        /// Благоприятный год для жениха и невесты: Год Коровы, Быка.
        /// </summary>
        DOUBLE_BRIGHT_YEAR,
    }
}
