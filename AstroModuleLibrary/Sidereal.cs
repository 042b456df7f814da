/*
 * Converts among universal time, Greenwich sidereal time and local sidereal time, and each result
 * is in hours reduced by MapTo0To24Range. A cubic in time since J2000, evaluated at the date's
 * midnight, gives the base angle. The mean method adds the scaled time of day to it, the apparent
 * method adds a nutation term, and GSTUT subtracts the angle instead.
 */
using System;

namespace AstroModuleLibrary
{
    class Sidereal
    {
        /// <summary>
        /// Sets the date from JD, reads back its parts and rebuilds the same date at 0h, so the
        /// polynomial is evaluated at midnight. The time of day is then added back in degrees,
        /// multiplied by 1.00273790935.
        /// </summary>
        internal static double MeanGreenwichSiderealTime(double JD)
        {
            long Year = 0;
            long Month = 0;
            long Day = 0;
            long Hours = 0;
            long Minutes = 0;
            double Seconds = 0;
            AADate Date = new AADate();
            Date.Set(JD, AADate.AfterPapalReform(JD));
            Date.Get(ref Year, ref Month, ref Day, ref Hours, ref Minutes, ref Seconds);
            Date.Set(Year, Month, Day, 0, 0, 0, Date.InGregorianCalendar());
            double jd = (Date.Julian() - Constants.J2000) / Constants.JCEphemerisDays;
            return CoordinateTransformation.MapTo0To24Range(CoordinateTransformation.DDDH(100.46061837 + 36000.770053608 * jd + 0.000387933 * Math.Pow(jd, 2.0) - Math.Pow(jd, 3.0) / 38710000.0 + CoordinateTransformation.DHDD(DateTransformation.HMSDH(Hours, Minutes, Seconds)) * 1.00273790935));
        }

        internal static double ApparentGreenwichSiderealTime(double JD)
        {
            // Nutation in obliquity is divided by 3600 before it joins the mean obliquity, so
            // these nutation terms are in arcseconds. Dividing dPsi·cos ε by 54000 = 3600 × 15
            // turns that into hours.
            double EpsilonApp = Nutation.MeanObliquityOfEcliptic(JD) + Nutation.NutationInObliquity(JD) / 3600.0;
            double dPsi = Nutation.NutationInLongitude(JD);
            return CoordinateTransformation.MapTo0To24Range(MeanGreenwichSiderealTime(JD) + (dPsi *
                Math.Cos(CoordinateTransformation.DegreesToRadians(EpsilonApp)))/54000.0);
        }

        //UT -> GST
        internal static double UTGST(double uh, double um, double us, double gd, double gm, double gy)
        {
            // Zero zone and daylight offsets make the given clock time be read as UT.
            return ApparentGreenwichSiderealTime(DateTransformation.LctJDE(uh, um, us, 0.0, 0.0, gd, gm, gy));
        }

        //GST -> UT
        internal static double GSTUT(double gsh, double gsm, double gss, double gd, double gm, double gy)
        {
            long Year = 0;
            long Month = 0;
            long Day = 0;
            long Hours = 0;
            long Minutes = 0;
            double Seconds = 0;
            AADate Date = new AADate();
            Date.Set((long)gy, (long)gm, gd, gsh, gsm, gss, AADate.AfterPapalReform((long)gy, (long)gm, gd));
            Date.Get(ref Year, ref Month, ref Day, ref Hours, ref Minutes, ref Seconds);
            Date.Set(Year, Month, Day, 0, 0, 0, Date.InGregorianCalendar());
            // JD is midnight of the given date, while Hours, Minutes and Seconds keep the GST
            // clock time that was read back above.
            double JD = Date.Julian();
            double refJD = DateTransformation.LctJDE(gsh, gsm, gss, 0.0, 0.0, gd, gm, gy);
            double jd = (JD - Constants.J2000) / Constants.JCEphemerisDays;
            double Theta0 = 100.46061837 + 36000.770053608 * jd + 0.000387933 * Math.Pow(jd, 2.0) - Math.Pow(jd, 3.0) / 38710000.0;
            // GST minus the midnight angle, reduced to 0–24 h, is scaled by 0.9972695663 into UT.
            // For example, 2 h past the angle gives about 1.99454 h UT.
            double answ = CoordinateTransformation.MapTo0To24Range(CoordinateTransformation.DDDH(CoordinateTransformation.DHDD(DateTransformation.HMSDH(Hours, Minutes, Seconds)) - Theta0)) * 0.9972695663;
            if (answ < 0.0) { throw new ArgumentException("Неоднозначность в преобразовании времени!/nВ период с 0ч 0мин 0сек до 0ч 3мин 56сек 21 сентября, диапозон времени UT и GST пересекатся!", "Измените диапозон времени!"); }
            return answ;
        }

        //GST->LST L-долгота (Восход, закат и меридиан)
        internal static double GSTLST(double gsh, double gsm, double gss, double L) 
        {
            // L in degrees adds L/15 hours. For example, GST 23h with L = 30 gives 25h, which maps
            // to 1h.
            return CoordinateTransformation.MapTo0To24Range(DateTransformation.HMSDH(gsh, gsm, gss) + CoordinateTransformation.DDDH(L));
        }

        //LST->GST L-долгота
        internal static double LSTGST(double lsh, double lsm, double lss, double L)
        {
            return CoordinateTransformation.MapTo0To24Range(DateTransformation.HMSDH(lsh, lsm, lss) - CoordinateTransformation.DDDH(L));
        }
    }
}
