namespace AstroModuleLibrary
{
    /// <summary>
    /// One term A·cos(B + C·t) of a VSOP87 series (t in Julian millennia from J2000).
    /// </summary>
    public struct VSOP87Coefficient
    {
        public double A;
        public double B;
        public double C;
    }
}
