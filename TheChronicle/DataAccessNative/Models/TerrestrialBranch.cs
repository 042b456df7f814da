/*
 * Holds one terrestrial branch record whose values are set once by the constructor and are
 * read-only outside the class.
 */
namespace TheChronicle.DataAccessNative.Models
{
    public class TerrestrialBranch
    {
        public int Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The property is spelled ChiniseMarker, unlike ChineseMarker on the stem and solar term
        /// records, so code reading it must use this name.
        /// </summary>
        public string ChiniseMarker { get; private set; }

        public string Animal { get; private set; }

        public string Polarity { get; private set; }

        public string Element { get; private set; }

        public TerrestrialBranch
        (
            int id,
            string name,
            string chiniseMarker,
            string animal,
            string polarity,
            string element
        )
        {
            Id = id;
            Name = name;
            ChiniseMarker = chiniseMarker;
            Animal = animal;
            Polarity = polarity;
            Element = element;
        }
    }
}
