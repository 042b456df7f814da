/*
 * Holds an ecliptic longitude, a position within a zodiac sign, and that sign, all read-only
 * outside.
 */
using System.Runtime.CompilerServices;

namespace AstroModule.Astrology
{
    public class ZodiacalSignInfo
    {
        public double Lambda { get; private set; }

        public double PositionOfSunOrMoonIntoZodiacalSign { get; private set; }

        public ZodiacSignFlag ZodiacalSign { get; private set; }
    }
}
