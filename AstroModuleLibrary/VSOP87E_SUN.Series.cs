namespace AstroModuleLibrary
{
    partial class VSOP87E_SUN
    {
        // The VSOP87E series of the Sun are not shipped: nothing calls CAAVSOP87E_Sun, so the tables are empty (sums are 0).
        internal static readonly VSOP87Coefficient[][] g_VSOP87E_X_SUN = { }, g_VSOP87E_Y_SUN = { }, g_VSOP87E_Z_SUN = { };
    }
}
