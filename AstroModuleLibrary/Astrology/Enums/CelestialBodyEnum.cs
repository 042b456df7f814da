/*
 * Flags enum with Sun and Moon on separate bits, so Sun|Moon is 3.
 */
using System;

namespace AstroModuleLibrary.Astrology.Enums
{
    [Flags]
    public enum CelestialBodyEnum
    {
        Sun = 1,
        Moon = 2,
    }
}
