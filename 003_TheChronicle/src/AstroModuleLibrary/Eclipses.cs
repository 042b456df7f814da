using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// Solar and lunar eclipses (Meeus, ch. 54). k is the lunation number: an integer for a new
	/// moon, an integer + 0.5 for a full moon.
	/// </summary>
	public static class Eclipses
	{
		public static SolarEclipseDetails CalculateSolar(double k)
		{
			throw new NotImplementedException();
		}

		public static LunarEclipseDetails CalculateLunar(double k)
		{
			throw new NotImplementedException();
		}
	}
}
