/*
 * Holds one celestial stem record as read-only values: the constructor sets every property, and
 * the private setters keep them from changing afterwards.
 */
namespace TheChronicle.DataAccessNative.Models
{
    public class CelestialStem
    {
        public int Id { get; private set; }

        public string Stem { get; private set; }

        public string ChineseMarker { get; private set; }

        public string Polarity { get; private set; }

        public string Element { get; private set; }

        public string ElementName { get; private set; }

        /// <summary>
        /// The colour is kept as the text it was given; nothing here parses or checks it.
        /// </summary>
        public string CelestialStemHEXColor { get; private set; }

        public CelestialStem(
            int id,
            string stem,
            string chineseMarker,
            string polarity,
            string element,
            string elementName,
            string celestialStemHEXColor
        )
        {
            Id = id;
            Stem = stem;
            ChineseMarker = chineseMarker;
            Polarity = polarity;
            Element = element;
            ElementName = elementName;
            CelestialStemHEXColor = celestialStemHEXColor;
        }

    }
}
