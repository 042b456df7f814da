using System;

namespace AstroModuleLibrary.Astrology.Enums
{
    [Flags]
    public enum ZodiacSignFlag : byte
    {
        /// <summary>
        /// None (0) means no sign. Aries to Pisces are 1 to 12, so a sign index can be cast
        /// directly.
        /// </summary>
        None = 0,

        /// <summary>
        /// Овен
        /// </summary>
        Aries = 1,
        /// <summary>
        /// Телец
        /// </summary>
        Taurus = 2,
        /// <summary>
        /// Близнецы
        /// </summary>
        Gemini = 3,
        /// <summary>
        /// Рак
        /// </summary>
        Cancer = 4,
        /// <summary>
        /// Лев
        /// </summary>
        Leo = 5,
        /// <summary>
        /// Дева
        /// </summary>
        Virgo = 6,
        /// <summary>
        /// Весы
        /// </summary>
        Libra = 7,
        /// <summary>
        /// Скорпион
        /// </summary>
        Scorpio = 8,
        /// <summary>
        /// Стрелец
        /// </summary>
        Sagittarius = 9,
        /// <summary>
        /// Козерог
        /// </summary>
        Capricorn = 10,
        /// <summary>
        /// Водолей
        /// </summary>
        Aquarius = 11,
        /// <summary>
        /// Рыбы
        /// </summary>
        Pisces = 12,
    }
}
