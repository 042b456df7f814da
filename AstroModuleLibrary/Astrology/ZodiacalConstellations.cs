/*
 * Works with thirteen unequal ecliptic constellations, including Ophiuchus. Base boundary
 * longitudes fixed at one epoch are precessed to the working date. They are then used either to
 * find when the Sun or Moon next crosses a boundary, or to name the constellation holding a body's
 * longitude. Public methods take UTC, convert to TT for the longitude and precession calls, and
 * convert search results back to UTC. The entry list calls the constellation lookup for each
 * crossing, which repeats the UTC-to-TT step.
 */
using AstroModuleLibrary.Astrology.Enums;
using System;
using static System.Enum;

namespace AstroModuleLibrary.Astrology
{
    internal class ZodiacalConstellations
    {
        public struct BoundaryOfConstellation
        {
            public ConstellationFlags Constellation { get; private set; }
            public double DateOfSunEnters { get; private set; }
            public BoundaryOfConstellation(ConstellationFlags Constellation, double DateOfSunEnters)
            {
                this.Constellation = Constellation;
                this.DateOfSunEnters = DateOfSunEnters;
            }
        }

        /// <summary>
        /// Each constant is the ecliptic longitude in degrees where that constellation begins at
        /// the base epoch used by PrecessConstellation. The values rise from Aries to Pisces, which
        /// the interval test in GetNameZodiacalConstellationOnTheDate depends on.
        /// </summary>
        private struct BaseBoundariesOfZodiacalConstellations
        {
            public const double
                Aries = 29.05,
                Taurus = 53.43,
                Gemini = 90.40,
                Cancer = 118.22,
                Leo = 138.15,
                Virgo = 174.12,
                Libra = 217.77,
                Scorpius = 241.11,
                Ophiuchus = 248.0,
                Sagittarius = 266.57,
                Capricornus = 299.68,
                Aquarius = 327.85,
                Pisces = 351.54;
        }

        [Flags]
        public enum ConstellationFlags : byte
        {
            ARIES = 0x1, // "Овен" "Aries"
            TAURUS = 0x2, // "Телец" "Taurus"
            GEMINI = 0x3, // "Близнецы" "Gemini"
            CANCER = 0x4, // "Рак" "Cancer"
            LEO = 0x5, // "Лев" "Leo"
            VIRGO = 0x6, // "Дева" "Virgo"
            LIBRA = 0x7, // "Весы" "Libra"
            SCORPIUS = 0x8, // "Скорпион" "Scorpius"
            OPHIUCHUS = 0x9, // "Змееносец" "Ophiuchus"
            SAGITTARIUS = 0xA, // "Стрелец" "Sagittarius"
            CAPRICORNUS = 0xB, // "Козерог" "Capricorn"
            AQUARIUS = 0xC, // "Водолей" "Aquarius"
            PISCES = 0xD  // "Рыбы" "Pisces"
        }

        // precess zodiacal constellation boundaries relative to base boundary epoch
        private static double PrecessConstellation(double JD, ConstellationFlags constellation)
        {
            // The base longitude, with ecliptic latitude 0, is precessed from epoch JD 2457388.5
            // to JD, and the X component of the result is used as the boundary longitude.
            return
                Precession.PrecessEcliptic(
                    GetBaseBoundaryOfConstellation(constellation), 0.0, 2457388.5, JD
                ).X;
        }

        private static double GetBaseBoundaryOfConstellation(ConstellationFlags constellation)
        {
            switch (constellation)
            {
                case ConstellationFlags.ARIES:
                    return BaseBoundariesOfZodiacalConstellations.Aries;
                case ConstellationFlags.TAURUS:
                    return BaseBoundariesOfZodiacalConstellations.Taurus;
                case ConstellationFlags.GEMINI:
                    return BaseBoundariesOfZodiacalConstellations.Gemini;
                case ConstellationFlags.CANCER:
                    return BaseBoundariesOfZodiacalConstellations.Cancer;
                case ConstellationFlags.LEO:
                    return BaseBoundariesOfZodiacalConstellations.Leo;
                case ConstellationFlags.VIRGO:
                    return BaseBoundariesOfZodiacalConstellations.Virgo;
                case ConstellationFlags.LIBRA:
                    return BaseBoundariesOfZodiacalConstellations.Libra;
                case ConstellationFlags.SCORPIUS:
                    return BaseBoundariesOfZodiacalConstellations.Scorpius;
                case ConstellationFlags.OPHIUCHUS:
                    return BaseBoundariesOfZodiacalConstellations.Ophiuchus;
                case ConstellationFlags.SAGITTARIUS:
                    return BaseBoundariesOfZodiacalConstellations.Sagittarius;
                case ConstellationFlags.CAPRICORNUS:
                    return BaseBoundariesOfZodiacalConstellations.Capricornus;
                case ConstellationFlags.AQUARIUS:
                    return BaseBoundariesOfZodiacalConstellations.Aquarius;
                case ConstellationFlags.PISCES:
                    return BaseBoundariesOfZodiacalConstellations.Pisces;
                // Any value outside 1 to 13, such as 0, falls back to the Aries boundary.
                default:
                    return BaseBoundariesOfZodiacalConstellations.Aries;
            }
        }

        public static double DateOfCelestialBodyEntryInZodiacalConstellation(double JD, ConstellationFlags constellation, CelestialBodyEnum celestialBody)
        {
            // JD is reassigned to TT, so the precession and the longitude search both work in TT.
            JD = DynamicalTime.UTC2TT(JD); // TT
            double CBonstellationBoundary = PrecessConstellation(JD, constellation);

            // get JD by sun longitude using inverse interpolation

            double JD1 = 0;

            // Only Sun and Moon set JD1; any other body leaves it at 0 before the UTC conversion.
            switch (celestialBody)
            {
                case CelestialBodyEnum.Sun:
                    JD1 = AASun.SolarLongitudeAfter(CBonstellationBoundary, JD); // TT
                    break;
                case CelestialBodyEnum.Moon:
                    JD1 = AAMoon.MoonLongitudeAfter(CBonstellationBoundary, JD); // TT
                    break;
            }

            return DynamicalTime.TT2UTC(JD1); // UTC
        }

        public static System.Collections.Generic.List<BoundaryOfConstellation> GetDatesOfCelestialBodyEntryIntoEachZodiacalConstellations(double JD, CelestialBodyEnum celestialBody)
        {
            JD = DynamicalTime.UTC2TT(JD); // TT
            System.Collections.Generic.List<BoundaryOfConstellation> datesOfZodiacEntryList 
                = new System.Collections.Generic.List<BoundaryOfConstellation>();

            // i runs from 1 to 13, one pass per constellation. Every search starts at the same JD,
            // and the boundaries are precessed to that JD. As a result, entries follow enum order,
            // not necessarily time order.
            for (int i = 1; i <= GetNames(typeof(ConstellationFlags)).Length; ++i)
            {
                double CBonstellationBoundary = PrecessConstellation(JD, (ConstellationFlags)i);

                // get JD by sun longitude using inverse interpolation

                double JD1 = 0;

                switch (celestialBody)
                {
                    case CelestialBodyEnum.Sun:
                        JD1 = AASun.SolarLongitudeAfter(CBonstellationBoundary, JD); // TT
                        break;
                    case CelestialBodyEnum.Moon:
                        JD1 = AAMoon.MoonLongitudeAfter(CBonstellationBoundary, JD); // TT
                        break;
                }

                // The crossing time goes back to UTC because GetNameZodiacalConstellationOnTheDate
                // expects UTC and converts it to TT itself.
                double JD2 = DynamicalTime.TT2UTC(JD1); // UTC

                // determine constellation sign
                ConstellationFlags cs = GetNameZodiacalConstellationOnTheDate(JD2, celestialBody);

                datesOfZodiacEntryList.Add(new BoundaryOfConstellation (cs, JD2));
            }

            return datesOfZodiacEntryList;
        }

        public static ConstellationFlags GetNameZodiacalConstellationOnTheDate(double JD, CelestialBodyEnum celestialBody)
        {
            double jdTT = DynamicalTime.UTC2TT(JD);

            double Lambda = 0; // zodiacal sign confirmation thru True Sun longitude

            switch (celestialBody)
            {
                case CelestialBodyEnum.Sun:
                    Lambda = AASun.ApparentEclipticLongitude(jdTT, false);
                    break;
                case CelestialBodyEnum.Moon:
                    Lambda = AAMoon.EclipticLongitude(jdTT);
                    break;
            }

            // i stops at 12, so i + 1 never goes past PISCES. Each pass tests the half-open
            // interval from constellation i's boundary up to the next one. With base-epoch
            // boundaries, Lambda 250 lies in [248, 266.57) and gives OPHIUCHUS.
            for (int i = 1; i < GetNames(typeof(ConstellationFlags)).Length; ++i)
            {
                double signBoundaryLower = PrecessConstellation(jdTT, (ConstellationFlags)i);
                double signBoundaryUpper = PrecessConstellation(jdTT, (ConstellationFlags)(i + 1));

                if (Lambda >= signBoundaryLower && Lambda < signBoundaryUpper)
                {
                    return (ConstellationFlags)i;
                }
            }
            // Reached when Lambda is at or above the Pisces boundary or below the Aries boundary,
            // so both 352 and 10 return PISCES.
            return ConstellationFlags.PISCES;
        }
    }
}
