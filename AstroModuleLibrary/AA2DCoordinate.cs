namespace AstroModuleLibrary
{
    /// <summary>
    /// A pair of coordinates, e.g. longitude and latitude or right ascension and declination.
    /// </summary>
    public class AA2DCoordinate
    {
        public double X;
        public double Y;
    }
}
