using System;

namespace AstroModuleLibrary
{
    /// <summary>
    /// Precession (Meeus, ch. 21) and the ecliptic position of date of a catalogue star.
    /// </summary>
    public static class Precession
    {
        public enum PrecessMethod { FK4, FK5 }

        public static AA2DCoordinate PrecessEcliptic(double Lambda0, double Beta0, double JD0, double JD)
        {
            throw new NotImplementedException();
        }

        public static AA2DCoordinate PrecessEquatorialFK4(double Alpha0, double Delta0, double JD0, double JD)
        {
            throw new NotImplementedException();
        }

        public static AA2DCoordinate CalculateEllipticalPositionOfAStar(double JD, StarsCatalog.StarInformation star, PrecessMethod method, bool bMotionInSpace, bool bNutation)
        {
            throw new NotImplementedException();
        }
    }
}
