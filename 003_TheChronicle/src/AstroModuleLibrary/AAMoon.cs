using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// The Moon's position (Meeus, ch. 47), the search for a given lunar longitude and the
	/// Moon's rise, transit and set.
	/// </summary>
	public static class AAMoon
	{
		public static double EclipticLongitude(double JD)
		{
			throw new NotImplementedException();
		}

		public static double MoonLongitudeAfter(double Lambda, double JD)
		{
			throw new NotImplementedException();
		}

		public static double HorizontalParallaxToRadiusVector(double Parallax)
		{
			throw new NotImplementedException();
		}

		public static RiseTransitSetDetails GetMoonRiseTransitSet(double JD, double Longitude, double Latitude)
		{
			throw new NotImplementedException();
		}
	}
}
