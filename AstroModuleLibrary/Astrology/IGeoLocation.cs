/*
 * Read-only observer position: latitude, longitude, elevation and time-zone offset.
 */
namespace AstroModuleLibrary.Astrology
{
    public interface IGeoLocation
    {
        double Latitude { get; }
        double Longitude { get; }
        double Elevation { get; }
        double TimeZoneOffset { get; }
    }
}
