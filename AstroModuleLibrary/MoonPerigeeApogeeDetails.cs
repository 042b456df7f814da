namespace AstroModuleLibrary
{
	/// <summary>
	/// One perigee or apogee: its time (JDE), distance (km), parallax (degrees) and semidiameter
	/// (arcseconds).
	/// </summary>
	public class MoonPerigeeApogeeDetails
	{
		public bool IsPerigee;
		public double TimeOfTruePerigeeApogeeJDE;
		public double GeocentricDistanceEarthMoon;
		public double EquatorialHorizontalParallax;
		public double GeocentricMoonSemidiameter;
		public bool IsExtremePerigeeApogee;
	}
}
