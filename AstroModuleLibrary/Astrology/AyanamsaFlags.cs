using System;

namespace AstroModuleLibrary.Astrology
{
    /// <summary>
    /// Values are consecutive ordinals, not bit masks. Compare them by equality, because a
    /// combination equals another member: LAHIRI_STANDARD | LAHIRI_ORIGINAL is 1 | 2 = 3, which is
    /// LAHIRI_1940.
    /// </summary>
    [Flags]
    public enum AyanamsaFlags
    {
        /// <summary>
        /// Fagan/Bradley
        /// </summary>
        FAGAN_BRADLEY = 0,

        /// <summary>
        /// Lahiri (Standard)
        /// </summary>
        LAHIRI_STANDARD = 1,

        /// <summary>
        /// Lahiri (Original)
        /// </summary>
        LAHIRI_ORIGINAL = 2,

        /// <summary>
        /// Lahiri (1940)
        /// </summary>
        LAHIRI_1940 = 3,

        /// <summary>
        /// Lahiri (1980)
        /// </summary>
        LAHIRI_1980 = 4,

        /// <summary>
        /// Deluce
        /// </summary>
        DELUCE = 5,

        /// <summary>
        /// Raman
        /// </summary>
        RAMAN = 6,

        /// <summary>
        /// Usha Shashi
        /// </summary>
        USHASHASHI = 7,

        /// <summary>
        /// Krishnamurti
        /// </summary>
        KRISHNAMURTI = 8,

        /// <summary>
        /// Krishnamurti/Senthilathiban
        /// </summary>
        KRISHNAMURTI_SENTHILATHIBAN = 9,

        /// <summary>
        /// Djwhal Khul
        /// </summary>
        DJWHAL_KHUL = 10,

        /// <summary>
        /// Yukteshwar
        /// </summary>
        YUKTESHWAR = 11,

        /// <summary>
        /// JN Bhasin
        /// </summary>
        JN_BHASIN = 12,

        /// <summary>
        /// Babylonian/Kugler 1
        /// </summary>
        BABYL_KUGLER1 = 13,

        /// <summary>
        /// Babylonian/Kugler 2
        /// </summary>
        BABYL_KUGLER2 = 14,

        /// <summary>
        /// Babylonian/Kugler 3
        /// </summary>
        BABYL_KUGLER3 = 15,

        /// <summary>
        /// Babylonian/Huber
        /// </summary>
        BABYL_HUBER = 16,

        /// <summary>
        /// Babylonian/ETPSC
        /// </summary>
        BABYL_ETPSC = 17,

        /// <summary>
        /// Babylonian/Britton
        /// </summary>
        BABYL_BRITTON = 18,

        /// <summary>
        /// Aldebaran=15 Tau
        /// </summary>
        ALDEBARAN_15TAU = 19,

        /// <summary>
        /// Hipparchos
        /// </summary>
        HIPPARCHOS = 20,

        /// <summary>
        /// Sassanian
        /// </summary>
        SASSANIAN = 21,

        /// <summary>
        /// Galact. Center = 0 Sag
        /// </summary>
        GALCENT_0SAG = 22,

        /// <summary>
        /// Suryasiddhanta: T. de Saussure
        /// </summary>
        SURYASIDDHANTA = 23,

        /// <summary>
        /// Suryasiddhanta: mean Sun (81.4145%.)
        /// </summary>
        SURYASIDDHANTA_MSUN = 24,

        /// <summary>
        /// Aryabhata: T. de Saussure
        /// </summary>
        ARYABHATA = 25,

        /// <summary>
        /// Aryabhata: mean Sun (81.4145%.)
        /// </summary>
        ARYABHATA_MSUN = 26,

        /// <summary>
        /// Suryasiddhanta: Revati zero
        /// </summary>
        SURYASIDDHANTA_REVATI = 27,

        /// <summary>
        /// Suryasiddhanta: Chitra at 180
        /// </summary>
        SURYASIDDHANTA_CITRA = 28,

        /// <summary>
        /// Members from 29 on keep fixed numbers. Inserting a new member earlier would shift any
        /// value stored or passed as an integer.
        /// </summary>
        SHILL_POND = 29,

        LARRY_ELY = 30,

        /// <summary>
        /// Tropical zero Aries.
        /// </summary>
        TROPICAL = 31,

        /// <summary>
        /// Stored or passed numbers rely on these positions, so new systems go after HOUCK (40).
        /// </summary>
        GALACTIC_SKYDRAM = 32,

        GALACTIC_FIORENZA = 33,

        VETTIUS_VALENS = 34,

        /// <summary>
        /// Suryasiddhanta at midnight
        /// </summary>
        SURYASIDDHANTA_KALI_MIDNIGHT = 35,

        /// <summary>
        /// True Chitrapaksha (using an Ephemeris)
        /// </summary>
        TRUE_CHITRAPAKSHA = 36,

        /// <summary>
        /// True Fagan/Bradley (using an Ephemeris)
        /// </summary>
        TRUE_FAGAN_BRADLEY = 37,

        /// <summary>
        /// True Pushyapaksha (using an Ephemeris)
        /// </summary>
        TRUE_PUSHYA_PAKSHA = 38,

        /// <summary>
        /// Sundara Rajan
        /// </summary>
        SUNDARA_RAJAN = 39,

        /// <summary>
        /// J. E. Houck
        /// </summary>
        HOUCK = 40,
    }
}
