using System.Runtime.CompilerServices;

namespace AstroModule
{
    /// <summary>
    /// Catalog of reference stars as static fields, each holding J2000.0 position, proper motion,
    /// distance and radial velocity, filled once by the static constructor before first use.
    /// </summary>
    public struct StarsCatalog
    {
        /// <summary>
        /// Immutable once built: every property has a private setter and is assigned only in the
        /// constructor.
        /// </summary>
        public struct StarInformation
        {
            /// <summary>
            /// The right ascension at epoch J2000.0 in degrees.
            /// </summary>
            public double Alpha0 { get; private set; }

            /// <summary>
            /// The declination at epoch J2000.0 in degrees.
            /// </summary>
            public double Delta0 { get; private set; }

            /// <summary>
            /// Proper motion in right ascension, in milliarcseconds per year.
            /// </summary>
            public double ProperMotionAlpha { get; private set; }

            /// <summary>
            /// Proper motion in declination, in milliarcseconds per year.
            /// North direction is positive.
            /// </summary>
            public double ProperMotionDelta { get; private set; }

            /// <summary>
            /// Distance in parsecs.
            /// </summary>
            public double Distance { get; private set; }

            /// <summary>
            /// Radial velocity in km/s.
            /// Away from the observer is positive.
            /// </summary>
            public double RadialVelocity { get; private set; }

            /// <summary>
            /// Chaining to this() clears all auto-property backing fields first, which a struct
            /// constructor must do before it can set properties.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StarInformation(double Alpha0, double Delta0, double ProperMotionAlpha, double ProperMotionDelta, double Distance, double RadialVelocity) : this()
            {
                this.Alpha0              = Alpha0;
                this.Delta0              = Delta0;
                this.ProperMotionAlpha   = ProperMotionAlpha;
                this.ProperMotionDelta   = ProperMotionDelta;
                this.Distance            = Distance;
                this.RadialVelocity      = RadialVelocity;
            }
        }

        /// <summary>
        /// Right ascension is given as hours, minutes, seconds and declination as degrees,
        /// arcminutes, arcseconds; both are turned into degrees so every entry shares the units of
        /// Alpha0 and Delta0.
        /// </summary>
        static StarsCatalog()
        {
            Aldebaran = new StarInformation(HMS.ToDegrees(4, 35, 55.23907), DMS.ToDegrees(16, 30, 33.4885),  63.45, -189.94, 20.4332, 54.26);
            DeltaCancri = new StarInformation(HMS.ToDegrees(8, 44, 41.09921), DMS.ToDegrees(18, 9, 15.5034), -17.67, -229.26, 40.0000, 17.14);
            // A negative degree part marks a southern declination; the same applies to Sirius
            // below.
            Spica = new StarInformation(HMS.ToDegrees(13, 25, 11.57937), DMS.ToDegrees(-11, 9, 40.7501), -42.35, -30.67, 76.5697, 1.0000);
            ThetaPersei = new StarInformation(HMS.ToDegrees(2, 44, 11.986), DMS.ToDegrees(49, 13, 42.48), 513.75, -89.5, 11.13, 24.32);
            Sirius = new StarInformation(HMS.ToDegrees(6, 45, 8.871), DMS.ToDegrees(-16, 42, 57.99), -577.05, -1205.3, 2.64, -7.6);
            ZetaPiscium = new StarInformation(HMS.ToDegrees(1, 13, 43.88735), DMS.ToDegrees(7, 34, 31.2745), 145.00, -55.69, 53.3049, 15.0000);
        }

        public static StarInformation Spica;
        public static StarInformation Aldebaran;
        public static StarInformation ZetaPiscium;
        public static StarInformation DeltaCancri;
        public static StarInformation Sirius;
        public static StarInformation ThetaPersei;
    }
}
