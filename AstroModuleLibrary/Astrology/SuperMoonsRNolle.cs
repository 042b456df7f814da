using AstroModuleLibrary.Astrology.Enums;
using System;
using System.Collections.Generic;
using static AstroModuleLibrary.MoonPhases;
using static AstroModuleLibrary.MoonPerigeeSyzygy;
using static AstroModuleLibrary.MoonPerigeeApogee;
using static AstroModuleLibrary.Diameters;
using static AstroModuleLibrary.CoordinateTransformation;
using static AstroModuleLibrary.MoonIlluminatedFraction;

namespace AstroModuleLibrary.Astrology
{

    /* Super moons
     * 
     * A moon phase is reported as a super moon when its relative distance ratio,
     * measured against the minimum perigee and maximum apogee of its year,
     * is not less than .91. It is an extreme super moon when the ratio exceeds .999.
     * 
     * Parameters:
     * dateJD_From - starting julian ephemeris day for the estimation of super moons
     * dateJD_To - ending julian ephemeris day for the estimation of super moons
     * superMoonType - flag for super moon types : ALL_SUPERMOONS or EXTREME_SUPERMOONS
     * lunation - flag for estimation of super moon via new or perigee lunation method
     */
    internal class SuperMoonsRNolle
    {
        /*  The minimum perigee and maximum apogee are only calculated each time a new year begins,
            not at every step of the loop.
         */
        public struct SuperMoonDetails
        {
            internal bool IsPerigeeInNewMoon { get; private set; }
            internal double TruePhaseJDE { get; private set; }
            internal double PerigeeJDE { get; private set; }
            internal double DistanceEarthMoon { get; private set; }
            internal double DistanceEarthMoonAtPerigee { get; private set; }
            internal double GeocentricMoonSemidiameter { get; private set; }
            internal double RelativeDistance { get; private set; }
            internal bool IsExtremeSuperMoon { get; private set; }

            public SuperMoonDetails(bool IsPerigeeInNewMoon, double TruePhaseJDE, double PerigeeJDE,
                double DistanceEarthMoon, double DistanceEarthMoonAtPerigee,
                double GeocentricMoonSemidiameter, double RelativeDistance, bool IsExtremeSuperMoon)
            {
                this.IsPerigeeInNewMoon = IsPerigeeInNewMoon;
                this.TruePhaseJDE = TruePhaseJDE;
                this.PerigeeJDE = PerigeeJDE;
                this.DistanceEarthMoon = DistanceEarthMoon;
                this.DistanceEarthMoonAtPerigee = DistanceEarthMoonAtPerigee;
                this.GeocentricMoonSemidiameter = GeocentricMoonSemidiameter;
                this.RelativeDistance = RelativeDistance;
                this.IsExtremeSuperMoon = IsExtremeSuperMoon;
            }
        }

        [Flags]
        public enum SuperMoonsFlags : int
        {
            None = 0x0,
            ALL_SUPERMOONS = 0x1,
            EXTREME_SUPERMOONS = 0x2
        }

        // super moons method
        public static List<SuperMoonDetails> GetAllSuperMoonsInTheRangeOfDates(double dateJD_From, double dateJD_To, SuperMoonsFlags superMoonType, LuntionFlags lunation)
        {
            List<SuperMoonDetails> superMoonDetailsList = new List<SuperMoonDetails>();
            IlluminatedFractionOfTheMoonDetails struct_moonPhase;

            // perigee and apogee of the current year
            int? yearOfPerigeeApogee = null;
            double trueTimeOfMinPerigeeJDE = 0, trueTimeOfMaxApogeeJDE = 0;
            double MinPerigeeOfTheYear = 0, MaxApogeeOfTheYear = 0;

            // moon phase dynamic variables
            int yearOfMoonPhase;

            bool isExtremeSuperMoon;

            /* Index for the moon phases:
            k is integer(1, 2, ...) for New Moon
            k is half-integer(0.5, 1.5, ...) for Full Moon */
            double start_k_syzygy_perigee = 0, end_k_syzygy_perigee = 0, increment_k_syzygy_perigee = 1;
            // Fills the start, end and step of the lunation index k for the chosen lunation
            // method; the loop below depends on all three.
            GetIncrementAndLunationNumberForMoonPhases(dateJD_From, dateJD_To, lunation, ref start_k_syzygy_perigee, ref end_k_syzygy_perigee, ref increment_k_syzygy_perigee);
            for (double k = start_k_syzygy_perigee; k <= end_k_syzygy_perigee; k += increment_k_syzygy_perigee)
            {
                /* Boolean flag:
                true for integer lunation numbers (New Moons),
                false otherwise */
                bool isNewMoon = ((k % 1.0) == 0.0);

                double nextPhaseJDE = TruePhase(k);
                AADate date = new AADate(nextPhaseJDE, AADate.AfterPapalReform(nextPhaseJDE));
                double nextPhaseApparentTime = date.Julian();

                // The k bounds are wider than the range, so phases before the start are skipped.
                // Phases rise with k, so the first one past the end stops the loop.
                if (nextPhaseApparentTime < dateJD_From) continue;
                if (nextPhaseApparentTime > dateJD_To) break;
                /*****************************************************************/

                // update next year if new moon is occurred in the next year
                yearOfMoonPhase = (int)date.Year();
                // The year extremes are recomputed only when a phase falls in a new calendar year,
                // so a range crossing New Year compares each phase with its own year. The null
                // start forces a computation on the first phase.
                if (yearOfPerigeeApogee != yearOfMoonPhase)
                {
                    GetMinPerigeeAndMaxApogeeInYear(yearOfMoonPhase, ref MinPerigeeOfTheYear, ref MaxApogeeOfTheYear,
                        ref trueTimeOfMinPerigeeJDE, ref trueTimeOfMaxApogeeJDE);
                    yearOfPerigeeApogee = yearOfMoonPhase;
                }

                struct_moonPhase = IlluminatedFractionOfTheMoon(nextPhaseJDE);

                double geocentricMoonSemiDiameter = GeocentricMoonSemidiameter(struct_moonPhase.DistanceEarthMoonDelta);
                // The ratio is measured against this year's minimum perigee and maximum apogee and
                // is compared with 0.91 and 0.999 below.
                double relativeDistanceRatio = GetRelativeDistance(struct_moonPhase.DistanceEarthMoonDelta, MinPerigeeOfTheYear, MaxApogeeOfTheYear);

                // Any ratio above 0.999 is extreme, so an extreme super moon always also passes
                // the 0.91 test.
                isExtremeSuperMoon = 
                    (relativeDistanceRatio > 0.999) ? true : false;

                switch (superMoonType)
                {
                    // The default case falls through to ALL_SUPERMOONS, so None or combined flag
                    // values act as ALL_SUPERMOONS.
                    default:
                    case SuperMoonsFlags.ALL_SUPERMOONS:
                        if (relativeDistanceRatio >= 0.91)
                            // struct {isPerigee, truePhaseJDE, perigeeJDE, distEarthMoon, distEarthMoonAtPerigee}
                            superMoonDetailsList.Add(new SuperMoonDetails(isNewMoon, nextPhaseJDE, trueTimeOfMinPerigeeJDE,
                                struct_moonPhase.DistanceEarthMoonDelta,
                                MinPerigeeOfTheYear, geocentricMoonSemiDiameter,
                                relativeDistanceRatio, isExtremeSuperMoon));
                        break;
                    case SuperMoonsFlags.EXTREME_SUPERMOONS:
                        if (isExtremeSuperMoon)
                        {
                            // struct {isPerigee, truePhaseJDE, PerigeeJDE, distEarthMoon, distEarthMoonAtPerigee}
                            superMoonDetailsList.Add(new SuperMoonDetails(isNewMoon, nextPhaseJDE, trueTimeOfMinPerigeeJDE,
                                struct_moonPhase.DistanceEarthMoonDelta,
                                MinPerigeeOfTheYear,
                                geocentricMoonSemiDiameter, relativeDistanceRatio, isExtremeSuperMoon));
                        }
                        break;
                }
            }
            return superMoonDetailsList;
        }

        /*******************************************super moons************************************************/
        /*
         *  Compute the minimum perigee and maximum apogee of the given year
         yearOfPerigeeApogee - year from which the perigee and apogee points are to be estimated
         minDistanceAtPerigeeOfTheYear - minimum perigee in a year
         maxDistanceAtApogeeOfTheYear - maximum apogee in a year
         trueTimeOfMinPerigeeJDE - true julian ephemeris time of minimum perigee
         trueTimeOfMaxApogeeJDE - true julian ephemeris time of maximum apogee
         */
        static void GetMinPerigeeAndMaxApogeeInYear(int yearOfPerigeeApogee, ref double minDistanceAtPerigeeOfTheYear, ref double maxDistanceAtApogeeOfTheYear,
            ref double trueTimeOfMinPerigeeJDE, ref double trueTimeOfMaxApogeeJDE)
        {
            /* Index for Perigee and Apogee:
             * k is integer(1, 2, ...) for Perigee
             * k is half-integer(0.5, 1.5, ...) for Apogee */
            double k_start = 0, k_end = 0;
            // A step of 0.5 takes perigees and apogees in turn.
            double increment_perigee_apogee = 0.5; // as incremental value of lunation number for perigee or apogee

            /* Get the start and end lunation numbers of Perigee-Apogee events
             * for the Requested year. */

            GetIncrementAndLunationNumberForPerigeeApogee(yearOfPerigeeApogee, ref k_start, ref k_end);

            /* Intialise local mimimum perigee of the year to 0.0 and estimate new Perigee 
             * for every step of lunation number till it find the correct Perigee 
             * for the asked year*/
            minDistanceAtPerigeeOfTheYear = 0.0;
            maxDistanceAtApogeeOfTheYear = 0.0;
            trueTimeOfMinPerigeeJDE = 0.0;
            trueTimeOfMaxApogeeJDE = 0.0;

            bool isPerigee = false;
            double truePhaseJDE;
            double correctionForParallax;
            // The k range runs past the year on both sides, so events in the prior year are
            // skipped and the first event in the next year ends the loop.
            for (double k = k_start; k <= k_end; k += increment_perigee_apogee)
            {
                /* Boolean flag:
                true for Perigee,
                false for Apogee */
                isPerigee = ((k % 1.0) == 0.0);

                /* Check if it's at perigee time or apogeee time*/
                if (isPerigee)
                {
                    truePhaseJDE = TruePerigee(k);
                    correctionForParallax = PerigeeParallax(k);
                }
                else
                {
                    truePhaseJDE = TrueApogee(k);
                    correctionForParallax = ApogeeParallax(k);
                }

                AADate date = new AADate(truePhaseJDE, AADate.AfterPapalReform(truePhaseJDE));
                double eventYear = date.Year();
                if (eventYear < yearOfPerigeeApogee) continue;
                else if (eventYear > yearOfPerigeeApogee) break;

                // The event distance comes from the horizontal parallax, not from the time of the
                // event.
                double distanceFromParallax = AAMoon.HorizontalParallaxToRadiusVector(correctionForParallax);
                // The "== 0.0" terms take the year's first perigee and first apogee.
                if (isPerigee && (distanceFromParallax <= minDistanceAtPerigeeOfTheYear || minDistanceAtPerigeeOfTheYear == 0.0))
                {
                    minDistanceAtPerigeeOfTheYear = distanceFromParallax;
                    trueTimeOfMinPerigeeJDE = truePhaseJDE;
                }
                else if (!isPerigee && (distanceFromParallax >= maxDistanceAtApogeeOfTheYear || maxDistanceAtApogeeOfTheYear == 0.0))
                {
                    maxDistanceAtApogeeOfTheYear = distanceFromParallax;
                    trueTimeOfMaxApogeeJDE = truePhaseJDE;
                }
            }
        }

        /* For the given year get the Lunation numbers
         * i.e K for Perigee and Apogee */
        static void GetIncrementAndLunationNumberForPerigeeApogee(int yearOfPerigeeApogee, ref double k_start, ref double k_end)
        {
            double k_start_perigee = MoonPerigeeApogee.LunationNumber(yearOfPerigeeApogee, true);
            double k_end_perigee = MoonPerigeeApogee.LunationNumber(yearOfPerigeeApogee + 1, true);

            double k_start_apogee = MoonPerigeeApogee.LunationNumber(yearOfPerigeeApogee, false);
            double k_end_apogee = MoonPerigeeApogee.LunationNumber(yearOfPerigeeApogee + 1, false);

            k_start = (k_start_perigee < k_start_apogee) ? k_start_perigee : k_start_apogee;
            k_end = (k_end_perigee > k_end_apogee) ? k_end_perigee : k_end_apogee;
        }
    }
}
