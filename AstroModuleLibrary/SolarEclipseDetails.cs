namespace AstroModuleLibrary
{
	/// <summary>
	/// A solar eclipse: its kind (no flag: no eclipse at this new moon) and the JDE of its maximum.
	/// </summary>
	public class SolarEclipseDetails
	{
		[System.Flags]
		public enum Flags
		{
			TOTAL_ECLIPSE = 1,
			ANNULAR_ECLIPSE = 2,
			ANNULAR_TOTAL_ECLIPSE = 4,
			CENTRAL_ECLIPSE = 8,
			PARTIAL_ECLIPSE = 16,
			NON_CENTRAL_ECLIPSE = 32
		}

		public Flags type;
		public double TimeOfMaximumEclipse;
	}
}
