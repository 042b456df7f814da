using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Evaluates a VSOP87 series: table[i] holds the terms multiplied by t^i, t in Julian millennia
    /// from J2000 (JD in TT).
    /// </summary>
    public static class VSOP87
    {
        /// <summary>Σ t^i Σ A·cos(B + C·t); an angle is brought into 0..2π.</summary>
        public static double Calculate(double JD, VSOP87Coefficient[][] table, int tableSize, bool bAngle)
        {
            double t = (JD - Constants.J2000) / 365250.0;
            double result = 0, tPower = 1;
            for (int i = 0; i < tableSize; i++)
            {
                double sum = 0;
                foreach (VSOP87Coefficient c in table[i])
                    sum += c.A * Math.Cos(c.B + c.C * t);
                result += sum * tPower;
                tPower *= t;
            }
            if (bAngle)
            {
                result %= 2 * Math.PI;
                if (result < 0)
                    result += 2 * Math.PI;
            }
            return result;
        }

        /// <summary>The rate of the same sum, per day.</summary>
        public static double Calculate_Dash(double JD, VSOP87Coefficient[][] table, int tableSize)
        {
            double t = (JD - Constants.J2000) / 365250.0;
            double result = 0;
            for (int i = 0; i < tableSize; i++)
            {
                double sum = 0, sumDash = 0;
                foreach (VSOP87Coefficient c in table[i])
                {
                    sum += c.A * Math.Cos(c.B + c.C * t);
                    sumDash -= c.A * c.C * Math.Sin(c.B + c.C * t);
                }
                result += (i > 0 ? i * Math.Pow(t, i - 1) * sum : 0) + Math.Pow(t, i) * sumDash;
            }
            return result / 365250.0;
        }
    }
}
