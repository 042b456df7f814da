using System;

namespace AstroModuleLibrary.Astrology.ChineseCalendar.Enums
{
    /// <summary>
    /// Небесные стволы.
    /// </summary>
    [Flags]
    public enum CelestialStemFlags : byte
    {
        /// <summary>
        /// None (0) means no stem. The real stems run 1 to 10 implicitly, from Jiă to Guĭ.
        /// </summary>
        None = 0,

        /// <summary>
        /// Цзя – Древесное дерево, первое.
        /// </summary>
        Jiă,

        /// <summary>
        /// Ӥ – Древесная трава, второй.
        /// </summary>
        Yĭ,

        /// <summary>
        /// Бин – Огненный ветер, третий.
        /// </summary>
        Bĭng,

        /// <summary>
        /// Дин – Огненный свет, четвёртый.
        /// </summary>
        Dīng,

        /// <summary>
        /// У – Земляные горы, пятый.
        /// </summary>
        Wù,

        /// <summary>
        /// Ци – Земляные равнины, шестой.
        /// </summary>
        Jĭ,

        /// <summary>
        /// Гэн – Металлическое оружие, седьмой.
        /// </summary>
        Gēng,

        /// <summary>
        /// Синь – Металлические украшения, восьмой.
        /// </summary>
        Xīn,

        /// <summary>
        /// Жэнь – Водные реки, девятый.
        /// </summary>
        Rén,

        /// <summary>
        /// Гуэй – Водный дождь, десятый.
        /// </summary>
        Guĭ,
    }
}
