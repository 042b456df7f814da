/*
 * Holds one zodiac sign with its id and colour text, set once by the constructor and read-only
 * afterwards.
 */
namespace TheChronicle.DataAccessNative.Models
{
    public class ZodiacSign
    {
        public int Id { get; private set; }

        public string Sign { get; private set; }

        public string SignHEXColor { get; private set; }

        public ZodiacSign(int id, string sign, string signHEXColor)
        {
            Id = id;
            Sign = sign;
            SignHEXColor = signHEXColor;
        }
    }
}
