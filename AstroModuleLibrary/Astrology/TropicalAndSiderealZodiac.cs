/*
 * Finds which 30-degree sign the Sun or Moon occupies once an ayanamsa offset is added to its
 * ecliptic longitude, and lists when the Sun reaches each successive sign boundary. Both public
 * methods convert the input from UTC to TT first. The boundary list calls the sign lookup for
 * every entry, passing it UTC so that it converts again. Both rely on
 * GetPositionOfPlanetIntoZodiacalSign for the offset within a sign.
 */
using AstroModuleLibrary.Astrology.Enums;
using System;
using System.Collections.Generic;
using static System.Enum;
using static System.Math;

namespace AstroModuleLibrary.Astrology
{
    public class ZodiacalSignInfo
    {
        public double AyanamsaOffset { get; private set; }
        public double Lambda { get; private set; }
        public double PlanetPositionIntoZodiacalSign { get; private set; }
        public ZodiacSignFlag ZodiacalSign { get; private set; }

        public ZodiacalSignInfo(double ayanamsaOffset, double lambda, double planetPositionIntoZodiacalSign,
            ZodiacSignFlag zodiacalSign)
        {
            AyanamsaOffset = ayanamsaOffset;
            Lambda = lambda;
            PlanetPositionIntoZodiacalSign = planetPositionIntoZodiacalSign;
            ZodiacalSign = zodiacalSign;
        }
    }

    internal class TropicalAndSiderealZodiac
    {
        public struct BoundaryOfZodiacSign
        {
            public ZodiacSignFlag SignOfSiderealZodiac { get; private set; }
            public double DateOfSunEnters { get; private set; }

            public BoundaryOfZodiacSign(ZodiacSignFlag SignOfSiderealZodiac, double DateOfSunEnters)
            {
                this.SignOfSiderealZodiac = SignOfSiderealZodiac;
                this.DateOfSunEnters = DateOfSunEnters;
            }
        }

        public static ZodiacalSignInfo GetPlanetZodiacSignOnTheDate(double JD, AyanamsaFlags ayanamsaType,
            CelestialBodyEnum planet)
        {
            double jdTT = DynamicalTime.UTC2TT(JD);

            double Lambda = 0; // zodiacal sign confirmation thru True Sun longitude
            // Only Sun and Moon set Lambda; any other body keeps 0.
            switch (planet)
            {
                case CelestialBodyEnum.Sun:
                    Lambda = AASun.ApparentEclipticLongitude(jdTT, false);
                    break;
                case CelestialBodyEnum.Moon:
                    Lambda = AAMoon.EclipticLongitude(jdTT);
                    break;
            }

            double ayanamsaOffset = Ayanamsa.CalculateAyanamsa(jdTT, ayanamsaType);

            Lambda = CoordinateTransformation.MapTo0To360Range(Lambda + ayanamsaOffset);

            // The argument to Amod equals Floor(Lambda/30)+1, which is 1 to 12 for Lambda in
            // [0,360). Lambda 45 gives 2 + Floor(15/30) = 2, and Lambda 10 gives 2 + Floor(-20/30)
            // = 1.
            byte signOfZodiac = (byte)CoordinateTransformation.Amod(2.0 + Floor((Lambda - 30.0) / 30.0), 12.0);

            double positionOfPlanetIntoZodiacalSign = GetPositionOfPlanetIntoZodiacalSign(Lambda);

            // return: [ayanamsaOffset; Lambda; positionOfPlanetIntoZodiacalSign; signOfZodiac]
            return new ZodiacalSignInfo(ayanamsaOffset, Lambda, positionOfPlanetIntoZodiacalSign, (ZodiacSignFlag)signOfZodiac);
        }

        public static List<BoundaryOfZodiacSign> GetDatesOfPlanetEntryIntoEachZodiacalSign(double JD,
            AyanamsaFlags ayanamsaType, CelestialBodyEnum planet)
        {
            double jdTT = DynamicalTime.UTC2TT(JD);

            // true solar longitude
            double Lambda = AASun.ApparentEclipticLongitude(jdTT, false);

            // start from the solar longitude of the next sign boundary
            Lambda = CoordinateTransformation.MapTo0To360Range(Lambda + 30.0 - GetPositionOfPlanetIntoZodiacalSign(
                CoordinateTransformation.MapTo0To360Range(Lambda + Ayanamsa.CalculateAyanamsa(jdTT, ayanamsaType))));

            // get JD by sun longitude using inverse interpolation

            List<BoundaryOfZodiacSign> datesOfZodiacEntryList = new List<BoundaryOfZodiacSign>();
            // Lambda now holds the tropical solar longitude where the offset longitude next
            // reaches a multiple of 30. For example, tropical 100 with offset 24 gives 124, which
            // is 4 degrees into its sign, so Lambda = 100 + 30 - 4 = 126. The loop runs once more
            // than the count of ZodiacSignFlag names, and each search starts from the same jdTT.
            for (int i = 0; i <= GetNames(typeof(ZodiacSignFlag)).Length; ++i)
            {
                double JD1 = DynamicalTime.TT2UTC(AASun.SolarLongitudeAfter(Lambda, jdTT));

                // get planet sign on the date of entry
                ZodiacSignFlag zodiacSignOnTheDate = GetPlanetZodiacSignOnTheDate(JD1, ayanamsaType, planet).ZodiacalSign;

                // Each entry pairs the Sun's arrival time in UTC with the sign of planet at that
                // moment; when planet is the Moon, that need not be the sign the Sun just entered.
                datesOfZodiacEntryList.Add(new BoundaryOfZodiacSign(zodiacSignOnTheDate, JD1));

                Lambda = CoordinateTransformation.MapTo0To360Range(Lambda + 30.0);
            }

            return datesOfZodiacEntryList;
        }

        /// <summary>
        /// Removes whole 30-degree steps: 75.5 gives 60 and returns 15.5. Floor keeps the result
        /// non-negative for negative input, so -10 gives 20.
        /// </summary>
        public static double GetPositionOfPlanetIntoZodiacalSign(double lambda)
        {
            double l1 = Floor(lambda / 30.0) * 30.0;

            return lambda - l1;
        }
    }
}
