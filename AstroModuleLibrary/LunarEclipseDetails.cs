namespace AstroModuleLibrary
{
	/// <summary>
	/// A lunar eclipse: its kind (no flag: no eclipse at this full moon) and the JDE of its maximum.
	/// </summary>
	public class LunarEclipseDetails
	{
		[System.Flags]
		public enum Flags
		{
			TOTAL_ECLIPSE = 1,
			PARTIAL_ECLIPSE = 2,
			PENUMBRAL_ECLIPSE = 4
		}

		public Flags type;
		public double TimeOfMaximumEclipse;
	}
}
