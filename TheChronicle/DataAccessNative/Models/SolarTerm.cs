/*
 * Holds one solar term record as read-only values. It combines the term's names and meaning with
 * an astrological sign and a direction, and the constructor sets all of them once.
 */
namespace TheChronicle.DataAccessNative.Models
{
    public class SolarTerm
    {
        public int Id { get; private set; }

        public int Longitude { get; private set; }

        public string Term { get; private set; }

        public string ChineseName { get; private set; }

        public string ChineseMarker { get; private set; }

        public string Meaning { get; private set; }

        public string Interpretation { get; private set; }

        /// <summary>
        /// A byte, so the sign id is limited to 0 through 255.
        /// </summary>
        public byte AstrologicalSignId { get; private set; }

        public string AstrologicalSign { get; private set; }

        /// <summary>
        /// Both colour properties keep the text they were given, with no parsing or checks.
        /// </summary>
        public string AstrologicalSignHEXColor { get; private set; }

        public string EightDirections { get; private set; }

        public float Azimuth { get; private set; }

        public bool IsCardinalDirection { get; private set; }

        public string MountainHEXColor { get; private set; }

        /// <summary>
        /// Several parameter names differ from their properties: sTerm fills Term, aSignId fills
        /// AstrologicalSignId, aSign fills AstrologicalSign and aSignHEXColor fills
        /// AstrologicalSignHEXColor.
        /// </summary>
        public SolarTerm(
            int id,
            int longitude,
            string sTerm,
            string chineseName,
            string chineseMarker,
            string meaning,
            string interpretation,
            byte aSignId,
            string aSign,
            string aSignHEXColor,
            string eightDirections,
            float azimuth,
            bool isCardinalDirection,
            string mountainHEXColor
        )
        {
            Id = id;
            Longitude = longitude;
            Term = sTerm;
            ChineseName = chineseName;
            ChineseMarker = chineseMarker;
            Meaning = meaning;
            Interpretation = interpretation;
            AstrologicalSignId = aSignId;
            AstrologicalSign = aSign;
            AstrologicalSignHEXColor = aSignHEXColor;
            EightDirections = eightDirections;
            Azimuth = azimuth;
            IsCardinalDirection = isCardinalDirection;
            MountainHEXColor = mountainHEXColor;
        }
    }
}
