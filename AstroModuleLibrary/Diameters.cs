namespace AstroModuleLibrary
{
	/// <summary>
	/// Semidiameters (Meeus, ch. 55).
	/// </summary>
	public static class Diameters
	{
		/// <summary>
		/// The Moon's geocentric semidiameter in arcseconds for its distance Delta in km.
		/// </summary>
		public static double GeocentricMoonSemidiameter(double Delta)
		{
			return 358473400 / Delta;
		}
	}
}
