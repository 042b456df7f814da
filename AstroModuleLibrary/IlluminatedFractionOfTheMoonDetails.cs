namespace AstroModuleLibrary
{
    #region IlluminatedFractionOfTheMoonDetails Structure
    /// <summary>
    /// Plain result holder with public setters; the default value has every field at zero.
    /// </summary>
    internal struct IlluminatedFractionOfTheMoonDetails
    {
        // distance between Earth and Sun (in AU - astronomical units)
        internal double DistanceEarthSunR { get; set; }


        // distance Earth Moon (in km)
        internal double DistanceEarthMoonDelta { get; set; }


        // geocentric elongation
        internal double GeocentricElongationPsi { get; set; }


        // phase angle of the Moon
        internal double PhaseAngleI { get; set; }


        // illuminated fraction of the Moon
        internal double IlluminatedFractionK { get; set; }


        // position angle
        internal double PositionAngleChi { get; set; }


        /// <summary>
        /// The arguments map in order to R, Delta, Psi, I, K and Chi.
        /// </summary>
        public IlluminatedFractionOfTheMoonDetails(double RSun, double DeltaMoon, double Psi, double I,
                                                   double K, double Chi)
        {
            DistanceEarthSunR = RSun;
            DistanceEarthMoonDelta = DeltaMoon;
            GeocentricElongationPsi = Psi;
            PhaseAngleI = I;
            IlluminatedFractionK = K;
            PositionAngleChi = Chi;
        }

    }
    #endregion
}
