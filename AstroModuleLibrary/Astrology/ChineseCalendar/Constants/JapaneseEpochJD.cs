namespace AstroModuleLibrary.Astrology.ChineseCalendar.Models
{
    /// <summary>
    /// Юлианские даты начала некоторых эр Японии.
    /// </summary>
    internal struct JapaneseEpochJD
    {
        /// <summary>
        /// Хэйсэй.
        /// </summary>
        public const double HeiseiEra = +2447534.5;

        /// <summary>
        /// Сева.
        /// </summary>
        public const double ShowaEra = +2424510.5;

        /// <summary>
        /// Тайсе.
        /// </summary>
        public const double TaishoEra = +2419614.5;

        /// <summary>
        /// Мейдзи.
        /// </summary>
        public const double MeijiEra = +2403698.5;

        /// <summary>
        /// Кэйё.
        /// </summary>
        public const double KeioEra = +2402333.5;
    }
}
