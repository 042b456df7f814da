/*
 * Holds a place's country, locality and address as three settable strings.
 */
namespace TheChronicle.Models
{
    public class GeoPointInfo
    {
        public string Country { get; set; }
        public string Locality { get; set; }
        public string Address { get; set; }
    }
}
