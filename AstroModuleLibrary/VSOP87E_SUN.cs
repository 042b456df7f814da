/*
 * Declares part of a partial class with an empty public parameterless constructor.
 */
namespace AstroModuleLibrary
{
    partial class VSOP87E_SUN
    {
        public VSOP87E_SUN()
        {

        }
    }
}
