/*
 * Computes an ayanamsa in degrees for a Julian Day and a chosen AyanamsaFlags method. The method
 * picks one of five formulas: nutation alone, a fixed longitude minus a catalogued star's
 * precessed X, or a per-method starting point (Ayan_t0, 0) at epoch T0 carried forward to JD by
 * FK4 or ecliptic precession and then negated. Nutation in longitude is added in most of the
 * precession families but not in the last group of cases. The nested AyanamsaInitData struct
 * supplies T0 and Ayan_t0, and it is filled for every method before the switch runs.
 */
using System;
using AstroModuleLibrary.Astrology.Enums;

namespace AstroModuleLibrary.Astrology
{
    /// <summary>
    /// Holds only the static CalculateAyanamsa entry point and the private table of starting values
    /// it reads.
    /// </summary>
    internal class Ayanamsa
    {
        /// <summary>
        /// Return Type: double
        /// </summary>
        public static double CalculateAyanamsa(double JD, AyanamsaFlags ayanamsaType)
        {
            // Declarations
            double Ayanamsa;
            AA2DCoordinate EquatorianCoord;
            // Built for every method, but only the precession branches read T0 and Ayan_t0; the
            // star-based and tropical branches ignore it.
            AyanamsaInitData AyanInitData = new AyanamsaInitData(ayanamsaType);

            // Nutation in longitude, in degrees
            double trueObliquity = Nutation.NutationInLongitude(JD) / 3600d;

            // Every accepted flag falls into one of five branches; any flag not listed here
            // reaches the default and throws.
            switch (ayanamsaType)
            {
                case AyanamsaFlags.TROPICAL:
                    // For TROPICAL the result is the nutation term alone, for example 0.0041667°
                    // for 15".
                    Ayanamsa = trueObliquity; break;
                case AyanamsaFlags.TRUE_CHITRAPAKSHA:
                    EquatorianCoord =
                        Precession.CalculateEllipticalPositionOfAStar(
                        JD,
                        StarsCatalog.Spica,
                        Precession.PrecessMethod.FK5,
                        false,
                        false);
                    // The result is a fixed 180° minus the star's computed X. If X came out as
                    // 203.8, the result is -23.8.
                    Ayanamsa = 180d - EquatorianCoord.X;
                    break;
                case AyanamsaFlags.TRUE_FAGAN_BRADLEY:
                    EquatorianCoord =
                        Precession.CalculateEllipticalPositionOfAStar(
                        JD,
                        StarsCatalog.Spica,
                        Precession.PrecessMethod.FK5,
                        false,
                        false);
                    // Uses the same star as TRUE_CHITRAPAKSHA with a different fixed constant, so
                    // the two results differ only by that constant.
                    Ayanamsa = 179.1013888888889 - EquatorianCoord.X;
                    break;
                case AyanamsaFlags.TRUE_PUSHYA_PAKSHA:
                    EquatorianCoord =
                        Precession.CalculateEllipticalPositionOfAStar(
                        JD,
                        StarsCatalog.DeltaCancri,
                        Precession.PrecessMethod.FK5,
                        false,
                        false);
                    // Uses Delta Cancri with a fixed 106°. If X were 129.5, the result is -23.5.
                    Ayanamsa = 106d - EquatorianCoord.X;
                    break;
                case AyanamsaFlags.FAGAN_BRADLEY:
                case AyanamsaFlags.LAHIRI_ORIGINAL:
                case AyanamsaFlags.LAHIRI_1940:
                case AyanamsaFlags.RAMAN:
                case AyanamsaFlags.KRISHNAMURTI:
                    // Calculation of Ayanamsa, using fk4 precession is done in the edtions later than the 1st
                    // edition of Meeus AA
                    EquatorianCoord = Precession.PrecessEquatorialFK4(AyanInitData.Ayan_t0, 0d,
                        AyanInitData.T0, JD);
                    // Nutation is added to the precessed X before negation, so the nutation term
                    // is negated along with it.
                    EquatorianCoord.X += trueObliquity;
                    // The result is -(X + nutation). If the precessed X is 24.0 and nutation is
                    // 0.004°, this branch returns -24.004.
                    Ayanamsa = EquatorianCoord.X;
                    // Convert the Sidereal Longitude to Tropical
                    Ayanamsa = -Ayanamsa;
                    break;
                case AyanamsaFlags.LAHIRI_STANDARD:
                case AyanamsaFlags.LAHIRI_1980:
                case AyanamsaFlags.USHASHASHI:
                case AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN:
                case AyanamsaFlags.YUKTESHWAR:
                case AyanamsaFlags.JN_BHASIN:
                case AyanamsaFlags.BABYL_KUGLER1:
                case AyanamsaFlags.BABYL_KUGLER2:
                case AyanamsaFlags.BABYL_KUGLER3:
                case AyanamsaFlags.BABYL_HUBER:
                case AyanamsaFlags.BABYL_ETPSC:
                case AyanamsaFlags.BABYL_BRITTON:
                case AyanamsaFlags.HIPPARCHOS:
                case AyanamsaFlags.SASSANIAN:
                case AyanamsaFlags.SURYASIDDHANTA:
                case AyanamsaFlags.SURYASIDDHANTA_MSUN:
                case AyanamsaFlags.ARYABHATA:
                case AyanamsaFlags.ARYABHATA_MSUN:
                case AyanamsaFlags.SURYASIDDHANTA_REVATI:
                case AyanamsaFlags.SURYASIDDHANTA_CITRA:
                case AyanamsaFlags.SHILL_POND:
                case AyanamsaFlags.LARRY_ELY:
                case AyanamsaFlags.VETTIUS_VALENS:
                case AyanamsaFlags.SUNDARA_RAJAN:
                case AyanamsaFlags.HOUCK:
                    // Calculation of Ayanamsa, using newcomb precession formulae is done in the first edition of Meeus AA
                    EquatorianCoord = Precession.PrecessEcliptic(AyanInitData.Ayan_t0, 0d,
                        AyanInitData.T0, JD);
                    // Same arithmetic as the FK4 branch, but the starting point is precessed with
                    // the ecliptic routine instead.
                    EquatorianCoord.X += trueObliquity;
                    Ayanamsa = EquatorianCoord.X;
                    // Convert the Sidereal Longitude to Tropical
                    Ayanamsa = -Ayanamsa;
                    break;
                case AyanamsaFlags.DELUCE:
                case AyanamsaFlags.DJWHAL_KHUL:
                case AyanamsaFlags.ALDEBARAN_15TAU:
                case AyanamsaFlags.GALCENT_0SAG:
                case AyanamsaFlags.GALACTIC_SKYDRAM:
                case AyanamsaFlags.GALACTIC_FIORENZA:
                case AyanamsaFlags.SURYASIDDHANTA_KALI_MIDNIGHT:
                    // Calculation of Ayanamsa, using newcomb precession formulae is done in the first edition of Meeus AA
                    // However the nutation is not added in the ayanamsa while calculating the ayanamsa
                    // using the DeLuce method. This is relative to the first epoch and not the zero epoch like other algorithms
                    EquatorianCoord = Precession.PrecessEcliptic(AyanInitData.Ayan_t0, 0d,
                        AyanInitData.T0, JD);
                    // No nutation is added here, so the result is just -X of the precessed point.
                    // If X is 25.0, the result is -25.0.
                    Ayanamsa = EquatorianCoord.X;
                    // Convert the Sidereal Longitude to Tropical
                    Ayanamsa = -Ayanamsa;
                    break;
                default:
                    // Reached only by flags missing from every case label above, even though
                    // AyanamsaInitData accepted them through its own default.
                    throw new ArgumentOutOfRangeException("The method no exist!!!");
            }

            // Degrees. The sign depends on the branch: star branches give the constant minus X,
            // and precession branches give the negated X.
            return Ayanamsa;
        }

        /// <summary>
        /// Struct AyanamsaInitData : Used to initialize values for all ayanamsa methods
        /// </summary>
        private struct AyanamsaInitData
        {
            /// <summary>
            /// Julian Day of the epoch at which the starting offset applies. It is passed as the
            /// starting epoch to the precession routines, with JD as the target.
            /// </summary>
            public double T0
            { get; private set; }

            /// <summary>
            /// Starting offset in degrees at T0. It is passed as the first coordinate of the point
            /// being precessed, with 0 as the second.
            /// </summary>
            public double Ayan_t0
            { get; private set; }

            /// <summary>
            ///  Constructor for all ayanamsa methods
            /// </summary>
            /// <param name="ayanamsaName"></param>
            public AyanamsaInitData(AyanamsaFlags ayanamsaName)
            {
                // Each flag that CalculateAyanamsa accepts has an explicit case here; the default
                // only serves flags that CalculateAyanamsa then rejects.
                switch (ayanamsaName)
                {
                    case AyanamsaFlags.FAGAN_BRADLEY:
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                    case AyanamsaFlags.LAHIRI_STANDARD:
                        T0 = 2435553.5;
                        Ayan_t0 = 23.245524743;
                        break;
                    case AyanamsaFlags.LAHIRI_ORIGINAL:
                        T0 = 2435553.5;
                        Ayan_t0 = 23.24535793;
                        break;
                    case AyanamsaFlags.LAHIRI_1940:
                        T0 = Constants.J1900;
                        Ayan_t0 = 22.44597222;
                        break;
                    case AyanamsaFlags.LAHIRI_1980:
                        // Methods with Ayan_t0 = 0 get their whole result from precessing the zero
                        // point from T0 to JD.
                        T0 = 1825235.245851303;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.DELUCE:
                        T0 = 1721057.5;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.RAMAN:
                        T0 = Constants.J1900;
                        Ayan_t0 = 21.01444;
                        break;

                    case AyanamsaFlags.USHASHASHI:
                        T0 = Constants.J1900;
                        // Derived from degrees and minutes: 39.6576 / 60 = 0.66096, so the value
                        // is 18.66096°.
                        Ayan_t0 = (18 + 39.6576d / 60d);
                        break;
                    case AyanamsaFlags.KRISHNAMURTI:
                        T0 = Constants.J1900;
                        Ayan_t0 = 22.363889;
                        break;
                    case AyanamsaFlags.KRISHNAMURTI_SENTHILATHIBAN:
                        T0 = 1827424.752255678;
                        Ayan_t0 = 0d;
                        break;

                    case AyanamsaFlags.DJWHAL_KHUL:
                        T0 = Constants.J1900;
                        Ayan_t0 = 26.9630976;
                        break;
                    case AyanamsaFlags.YUKTESHWAR:
                        T0 = Constants.J1900;
                        Ayan_t0 = 21.082222d;
                        break;
                    case AyanamsaFlags.JN_BHASIN:
                        T0 = Constants.J1900;
                        Ayan_t0 = 21.365556;
                        break;

                    case AyanamsaFlags.BABYL_KUGLER1:
                        T0 = 1684532.5;
                        // The negative offsets in this group pass through the same precession and
                        // negation as the positive ones, so a value such as -5.66667 comes out
                        // with the opposite sign to the usual results.
                        Ayan_t0 = -5.66667;
                        break;
                    case AyanamsaFlags.BABYL_KUGLER2:
                        T0 = 1684532.5;
                        Ayan_t0 = -4.26667;
                        break;
                    case AyanamsaFlags.BABYL_KUGLER3:
                        T0 = 1684532.5;
                        Ayan_t0 = -3.41667;
                        break;
                    case AyanamsaFlags.BABYL_HUBER:
                        T0 = 1684532.5;
                        Ayan_t0 = -4.46667;
                        break;
                    case AyanamsaFlags.BABYL_ETPSC:
                        T0 = 1673941d;
                        Ayan_t0 = -5.079167;
                        break;
                    case AyanamsaFlags.BABYL_BRITTON:
                        T0 = 1721057.5;
                        Ayan_t0 = -3.2;
                        break;
                    case AyanamsaFlags.ALDEBARAN_15TAU:
                        T0 = 1684532.5;
                        Ayan_t0 = -4.44138598;
                        break;
                    case AyanamsaFlags.HIPPARCHOS:
                        T0 = 1674484d;
                        Ayan_t0 = -9.33333;
                        break;
                    case AyanamsaFlags.SASSANIAN:
                        T0 = 1927135.8747793;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.GALCENT_0SAG:
                        T0 = 1746447.518;
                        Ayan_t0 = 0d;
                        break;

                    case AyanamsaFlags.GALACTIC_SKYDRAM:
                        T0 = 2451079.734892;
                        Ayan_t0 = 30.0d;
                        break;
                    case AyanamsaFlags.GALACTIC_FIORENZA:
                        T0 = 2451544.5;
                        Ayan_t0 = 25d;
                        break;
                    case AyanamsaFlags.SURYASIDDHANTA_KALI_MIDNIGHT:
                        T0 = 1911797.740782065;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.SURYASIDDHANTA:
                        T0 = 1903396.8128654;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.SURYASIDDHANTA_MSUN:
                        T0 = 1903396.8128654;
                        Ayan_t0 = -0.21463395;
                        break;
                    case AyanamsaFlags.ARYABHATA:
                        T0 = 1903396.7895321;
                        Ayan_t0 = 0d;
                        break;
                    case AyanamsaFlags.ARYABHATA_MSUN:
                        T0 = 1903396.7895321;
                        Ayan_t0 = -0.23763238;
                        break;
                    case AyanamsaFlags.SURYASIDDHANTA_REVATI:
                        T0 = 1903396.8128654;
                        Ayan_t0 = -0.79167046;
                        break;
                    case AyanamsaFlags.SURYASIDDHANTA_CITRA:
                        T0 = 1903396.8128654;
                        Ayan_t0 = 2.11070444;
                        break;
                    case AyanamsaFlags.SHILL_POND:
                        T0 = Constants.J1900;
                        Ayan_t0 = 19.17717;
                        break;
                    case AyanamsaFlags.LARRY_ELY:
                        T0 = Constants.J1900;
                        Ayan_t0 = 26.61105;
                        break;
                    case AyanamsaFlags.TROPICAL:
                        // In this case it does not matter.
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                    case AyanamsaFlags.TRUE_CHITRAPAKSHA:
                        // For True Chitrapaksha we do not need to precess for a particular
                        // epoch, instead we directly calculate the Equatorian Coordinates using
                        // the Spica catalog.
                        // No initialization required.
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                    case AyanamsaFlags.TRUE_FAGAN_BRADLEY:
                        // For True Fagan Bradley we do not need to precess for a particular
                        // epoch, instead we directly calculate the Equatorian Coordinates using
                        // the Spica catalog.
                        // No initialization required.
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                    case AyanamsaFlags.TRUE_PUSHYA_PAKSHA:
                        // For True Pushya Paksha we do not need to precess for a particular
                        // epoch, instead we directly calculate the Equatorian Coordinates using
                        // the Delta Cancri catalog.
                        // No initialization required.
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                    case AyanamsaFlags.VETTIUS_VALENS:
                        T0 = 1775845.5;
                        Ayan_t0 = -2.9422;
                        break;
                    case AyanamsaFlags.SUNDARA_RAJAN:
                        T0 = Constants.J1900;
                        Ayan_t0 = 21.5070100;
                        break;
                    case AyanamsaFlags.HOUCK:
                        T0 = Constants.J1900;
                        Ayan_t0 = 22.3743250;
                        break;
                    // Uses the same pair as FAGAN_BRADLEY. The struct never throws, and rejection
                    // of unknown flags is left to CalculateAyanamsa.
                    default:
                        T0 = 2433282.42346;
                        Ayan_t0 = 24.042044444;
                        break;
                }
            }
        }
    }
}
