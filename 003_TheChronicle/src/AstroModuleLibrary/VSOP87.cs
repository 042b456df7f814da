using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Evaluates a VSOP87 series: table[i] holds the terms multiplied by t^i.
    /// </summary>
    public static class VSOP87
    {
        public static double Calculate(double JD, VSOP87Coefficient[][] table, int tableSize, bool bAngle)
        {
            throw new NotImplementedException();
        }

        public static double Calculate_Dash(double JD, VSOP87Coefficient[][] table, int tableSize)
        {
            throw new NotImplementedException();
        }
    }
}
