/*
 * Geodetic helpers for an ellipsoidal Earth that take angles in degrees and convert them to
 * radians before any trigonometry. The methods are independent static functions with no shared
 * state; results built on Constants.EarthEquatorialRadius come out in that constant's length unit.
 */
using System;
namespace AstroModuleLibrary
{
  internal class EGlobe
  {
    /// <summary>
    /// Phi is a latitude angle whose tangent is scaled by 0.99664719; Height is divided by
    /// 6378140.0, so it must be in that divisor's unit. At latitude 0 the result is 0.
    /// </summary>
    internal static double RhoSinPhiPrime(double GeographicalLatitude, double Height)
    {
      GeographicalLatitude = CoordinateTransformation.DegreesToRadians(GeographicalLatitude);
      double Phi = Math.Atan(0.99664719 * Math.Tan(GeographicalLatitude));
      return 0.99664719 * Math.Sin(Phi) + Height / 6378140.0 * Math.Sin(GeographicalLatitude);
    }
    /// <summary>
    /// Uses the same scaled-tangent angle as RhoSinPhiPrime; at latitude 0 it returns 1 + Height /
    /// 6378140.0.
    /// </summary>
    internal static double RhoCosPhiPrime(double GeographicalLatitude, double Height)
    {
      GeographicalLatitude = CoordinateTransformation.DegreesToRadians(GeographicalLatitude);
      double Phi = Math.Atan(0.99664719 * Math.Tan(GeographicalLatitude));

      return Math.Cos(Phi) + Height / 6378140.0 * Math.Cos(GeographicalLatitude);
    }
    /// <summary>
    /// At latitude 0 the denominator is 1 and the result equals Constants.EarthEquatorialRadius; at
    /// 90 degrees the cosine makes it 0.
    /// </summary>
    internal static double RadiusOfParallelOfLatitude(double GeographicalLatitude)
    {
      GeographicalLatitude = CoordinateTransformation.DegreesToRadians(GeographicalLatitude);
      return Constants.EarthEquatorialRadius * Math.Cos(GeographicalLatitude) / Math.Sqrt(1.0 - Math.Pow(0.08181922, 2.0) * Math.Pow(Math.Sin(GeographicalLatitude), 2.0));
    }
    /// <summary>
    /// Rp is used as given, with no conversion, and is scaled by a fixed rate, so the result keeps
    /// Rp's length unit.
    /// </summary>
    internal static double LinearVelocityOfLatitude(double Rp)
    {
      return 7.292114992 * Math.Pow(10.0, -5.0) * Rp;
    }
    /// <summary>
    /// At latitude 0 this is the equatorial radius times (1 - 0.08181922 squared); the denominator
    /// shrinks toward the poles, so the value grows.
    /// </summary>
    internal static double RadiusOfCurvature(double GeographicalLatitude)
    {
      GeographicalLatitude = CoordinateTransformation.DegreesToRadians(GeographicalLatitude);
      return Constants.EarthEquatorialRadius * (1.0 - Math.Pow(0.08181922, 2.0)) / Math.Pow(1.0 - Math.Pow(0.08181922, 2.0) * Math.Pow(Math.Sin(GeographicalLatitude), 2.0), 1.5);
    }
    internal static double DistanceBetweenPoints(double GeographicalLongitudeL1, double GeographicalLatitudePhi1, double GeographicalLongitudeL2, double GeographicalLatitudePhi2)
    {
      GeographicalLatitudePhi1 = CoordinateTransformation.DegreesToRadians(GeographicalLatitudePhi1);
      GeographicalLatitudePhi2 = CoordinateTransformation.DegreesToRadians(GeographicalLatitudePhi2);
      GeographicalLongitudeL1 = CoordinateTransformation.DegreesToRadians(GeographicalLongitudeL1);
      GeographicalLongitudeL2 = CoordinateTransformation.DegreesToRadians(GeographicalLongitudeL2);
      double PhiBar = (GeographicalLatitudePhi1 + GeographicalLatitudePhi2) / 2.0;
      double PhiDelta = (GeographicalLatitudePhi1 - GeographicalLatitudePhi2) / 2.0;
      double LDelta = (GeographicalLongitudeL1 - GeographicalLongitudeL2) / 2.0;
      // Mv + Lv always equals 1, and Atan keeps Alpha within 0 to pi/2. Example: two equator
      // points 90 degrees apart give Mv = Lv = 0.5, Alpha = pi/4, D = pi/2 times the radius.
      double Mv = Math.Pow(Math.Sin(PhiDelta), 2.0) * Math.Pow(Math.Cos(LDelta), 2.0) + Math.Pow(Math.Cos(PhiBar), 2.0) * Math.Pow(Math.Sin(LDelta), 2.0);
      double Lv = Math.Pow(Math.Cos(PhiDelta), 2.0) * Math.Pow(Math.Cos(LDelta), 2.0) + Math.Pow(Math.Sin(PhiBar), 2.0) * Math.Pow(Math.Sin(LDelta), 2.0);
      double Alpha = Math.Atan(Math.Sqrt(Mv / Lv));
      double CRS = Math.Sqrt(Mv * Lv) / Alpha;
      double D = 2.0 * Alpha * Constants.EarthEquatorialRadius;
      double H1 = (3.0 * CRS - 1.0) / (2.0 * Lv);
      double H2 = (3.0 * CRS + 1.0) / (2.0 * Mv);
      double AS;
      // In that equator example both corrections are multiplied by zero sines, so Result equals D.
      AS = 0.0033528131778969143;
      double Result = D * (1.0 + AS * H1 * Math.Pow(Math.Sin(PhiBar), 2.0) * Math.Pow(Math.Cos(PhiDelta), 2.0) - AS * H2 * Math.Pow(Math.Cos(PhiBar), 2.0) * Math.Pow(Math.Sin(PhiDelta), 2.0));
      return Result;
    }

  }
}
