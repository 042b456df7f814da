/*
 * Holds a few fixed stars as StarInformation values built from catalogue positions. Right
 * ascension is converted to decimal hours and declination to decimal degrees when each value is
 * built.
 */
namespace AstroModuleLibrary
{
    public struct StarsCatalog
    {
        public struct StarInformation
        {
            /// <summary>
            /// Chaining to this() zero-fills the struct, so the auto-properties may be assigned in
            /// the constructor body.
            /// </summary>
            public StarInformation(double Alpha0, double Delta0, double ProperMotionAlpha, double ProperMotionDelta, double Distance, double RadialVelocity) : this()
            {
                this.Alpha0 = Alpha0;
                this.Delta0 = Delta0;
                this.ProperMotionAlpha = ProperMotionAlpha;
                this.ProperMotionDelta = ProperMotionDelta;
                this.Distance = Distance;
                this.RadialVelocity = RadialVelocity;
            }

            /// <summary>
            /// Alpha0 is in decimal hours from HMSDH and Delta0 is in decimal degrees from DMSDD,
            /// as the entries below pass them.
            /// </summary>
            public double Alpha0 { get; private set; }
            public double Delta0 { get; private set; }
            public double ProperMotionAlpha { get; private set; }
            public double ProperMotionDelta { get; private set; }
            //у парсеках
            public double Distance { get; private set; }
            //у км/с
            public double RadialVelocity { get; private set; }
        }

        /// <summary>
        /// For example, Spica's 13h 25m 11.57937s becomes 13 + 25/60 + 11.57937/3600 ≈ 13.41988 h.
        /// All entries are public static fields, set when the type is first used.
        /// </summary>
        public static StarInformation Spica = new StarInformation(DateTransformation.HMSDH(13, 25, 11.57937), CoordinateTransformation.DMSDD(-11, 9, 40.7501), -42.35, -30.67, 76.5697, 1.0);
        public static StarInformation Aldebaran = new StarInformation(DateTransformation.HMSDH(04, 35, 55.23907), CoordinateTransformation.DMSDD(16, 30, 33.4885), 63.45, -189.94, 20.43320, 54.26);
        public static StarInformation ZetaPiscium = new StarInformation(DateTransformation.HMSDH(01, 13, 43.88735), CoordinateTransformation.DMSDD(7, 34, 31.2745), 145, -55.69, 53.30490, 15.0);
        public static StarInformation DeltaCancri = new StarInformation(DateTransformation.HMSDH(08, 44, 41.09921), CoordinateTransformation.DMSDD(18, 09, 15.5034), -17.67, -229.26, 40.0, 17.14);
        public static StarInformation Sirius = new StarInformation(DateTransformation.HMSDH(06, 45, 08.871), CoordinateTransformation.DMSDD(-16, 42, 57.99), -577.05, -1205.30, 2.64, -7.6);
        public static StarInformation ThetaPersei = new StarInformation(DateTransformation.HMSDH(02, 44, 11.986), CoordinateTransformation.DMSDD(49, 13, 42.48), 513.75, -89.5, 11.13, 24.32);
    }
}
