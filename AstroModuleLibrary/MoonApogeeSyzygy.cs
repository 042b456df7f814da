using System.Collections.Generic;
using System.Linq;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Keeps only the Moon phases inside the date range whose Earth–Moon distance lies in the
    /// farthest 10% of that date's span between closest perigee and furthest apogee.
    /// </summary>
    internal class MoonApogeeSyzygy
    {
        /// <summary>
        /// Its values are set only through the constructor, so a stored result cannot change
        /// afterwards.
        /// </summary>
        public struct MoonApogeeSyzygyDetails
        {
            internal bool IsApogeeInNewMoon { get; private set; }
            internal double TruePhaseJDE { get; private set; }
            internal double ApogeeJDE { get; private set; }
            internal double DistanceEarthMoon { get; private set; }
            internal double DistanceEarthMoonAtApogee { get; private set; }
            internal double GeocentricMoonSemidiameter { get; private set; }
            internal double RelativeDistance { get; private set; }
            internal bool IsExtremeApogeeSyzygy { get; private set; }

            public MoonApogeeSyzygyDetails(bool IsApogeeInNewMoon, double TruePhaseJDE, double ApogeeJDE, double DistanceEarthMoon, double DistanceEarthMoonAtApogee, double GeocentricMoonSemidiameter, double RelativeDistance, bool IsExtremeApogeeSyzygy)
            {
                this.IsApogeeInNewMoon = IsApogeeInNewMoon;
                this.TruePhaseJDE = TruePhaseJDE;
                this.ApogeeJDE = ApogeeJDE;
                this.DistanceEarthMoon = DistanceEarthMoon;
                this.DistanceEarthMoonAtApogee = DistanceEarthMoonAtApogee;
                this.GeocentricMoonSemidiameter = GeocentricMoonSemidiameter;
                this.RelativeDistance = RelativeDistance;
                this.IsExtremeApogeeSyzygy = IsExtremeApogeeSyzygy;
            }
        }

        #region Public & Internal Methods

        /// <summary>
        /// Returns matches in increasing phase-number order, and an empty list when no phase
        /// qualifies. The increment set by the helper must be positive, or k never passes the end
        /// and the loop never stops.
        /// </summary>
        public static List<MoonApogeeSyzygyDetails> GetAllApogeeSyzygysInTheRangeOfDates(double dateJD_From, double dateJD_To, MoonPerigeeSyzygy.LuntionFlags lunation)
        {
            List<MoonApogeeSyzygyDetails> listMAPS = new List<MoonApogeeSyzygyDetails>();
            // Placeholder only; it is overwritten before any field is read.
            IlluminatedFractionOfTheMoonDetails iFOTM_Details = new IlluminatedFractionOfTheMoonDetails();
            bool isNewMoon;

            double phaseNumberForStartJD = 0;
            double phaseNumberForEndJD = 0;
            double phaseNumberForIncrement = 1;
            MoonPerigeeSyzygy.GetIncrementAndLunationNumberForMoonPhases(dateJD_From, dateJD_To, lunation, ref phaseNumberForStartJD, ref phaseNumberForEndJD, ref phaseNumberForIncrement);


            // The early break below assumes that phase times grow as k grows, so a later k can
            // never fall back inside the range.
            double k = phaseNumberForStartJD;
            while (k <= phaseNumberForEndJD)
            {
                // if k is integer, then it is for new Moons
                isNewMoon = (((k % 1) == 0) ? true : false);


                // true phase of the Moon
                double truePhase = MoonPhases.TruePhase(k);


                // date and time of one of the Moon phases
                AADate dateTP = new AADate(truePhase, AADate.AfterPapalReform(truePhase));


                // date and time of one of the Moon phases in Julian format
                double jdTP = dateTP.Julian();


                // if the Moon phase date (in JD) is less than dateJD_From,
                // neglect it since thats not the time range expected, go to the next cycle
                if (!(jdTP < dateJD_From))
                {
                    // if the Moon phase date (in JD) is greater than dateJD_To, break
                    // since there is no need calculating other Moon phases
                    if (jdTP > dateJD_To) break;


                    // illuminated fraction details
                    iFOTM_Details = MoonIlluminatedFraction.IlluminatedFractionOfTheMoon(truePhase);


                    // get values of distances for closest perigee
                    // and furthest apogee on a date
                    double perigeeJDE, apogeeJDE, perigeeDistance, apogeeDistance;
                    MoonPerigeeSyzygy.GetDistancesPerigeeApogeeOnADate(truePhase,
                                                                       out perigeeJDE,
                                                                       out apogeeJDE,
                                                                       out perigeeDistance,
                                                                       out apogeeDistance);


                    // geocentric semidiameter of the Moon
                    double geocentricSemidiameter = Diameters.GeocentricMoonSemidiameter(iFOTM_Details.DistanceEarthMoonDelta);


                    // only distances beyond 90% of the range between the closest perigee
                    // and the furthest apogee are taken into account
                    double xModifier = (0.9 / 1);
                    // Example: with a perigee of 356000 and an apogee of 407000, the span is 51000
                    // and 90% of it is 45900.
                    double xValue = (apogeeDistance - perigeeDistance) * xModifier;
                    // That gives a threshold of 401900. Because the test below uses ">", a
                    // distance exactly at the threshold is left out.
                    double xDistance = perigeeDistance + xValue;


                    // if the Moon is not close enough to apogee,
                    // skip the cycle and continue with the next one
                    if (iFOTM_Details.DistanceEarthMoonDelta > xDistance)
                    {
                        // relative distance of the Moon from the Earth
                        // 1 is max. distance, lower values are closer to perigee
                        double relativeDistance = iFOTM_Details.DistanceEarthMoonDelta / apogeeDistance;


                        // true if the current Moon phase already happens on the apogee
                        bool isExtremeApogeeSyzygy = (relativeDistance >= 1.0) ? true : false;


                        // add data in the list
                        listMAPS.Add(new MoonApogeeSyzygyDetails(isNewMoon,
                                                            truePhase,
                                                            apogeeJDE,
                                                            iFOTM_Details.DistanceEarthMoonDelta,
                                                            apogeeDistance,
                                                            geocentricSemidiameter,
                                                            relativeDistance,
                                                            isExtremeApogeeSyzygy));
                    }
                }

                // The new-Moon test relies on k landing exactly on whole numbers. Repeated
                // addition keeps this only when the start and the increment are exact binary
                // fractions such as 0.25, 0.5 or 1.
                k += phaseNumberForIncrement;
            }

            return listMAPS;
        }
        #endregion
    }
}
