using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The illuminated fraction of the Moon's disk and the quantities behind it (Meeus, ch. 48).
	/// </summary>
	public static class MoonIlluminatedFraction
	{
		internal static IlluminatedFractionOfTheMoonDetails IlluminatedFractionOfTheMoon(double JDE)
		{
			throw new NotImplementedException();
		}
	}
}
