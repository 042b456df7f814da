/*
 * Pairs a ZodiacSignFlag with a double position of a planet within that sign. Both are set once in
 * the constructor and are read-only outside the class.
 */
using AstroModuleLibrary.Astrology.Enums;
namespace TheChronicle.Models
{
    public class PersonZodiacSign
    {
        public ZodiacSignFlag ZodiacalSign { get; private set; }
        public double PlanetPositionIntoZodiacalSign { get; private set; }
        public PersonZodiacSign(ZodiacSignFlag zodiacalSign, double planetPositionIntoZodiacalSign)
        {
            ZodiacalSign = zodiacalSign;
            PlanetPositionIntoZodiacalSign = planetPositionIntoZodiacalSign;
        }
    }
}
