
/*
 * Declares a partial class whose parameterless constructor performs no work.
 */
namespace AstroModuleLibrary
{
    internal partial class VSOP87E_EAR
    {
        /// <summary>
        /// Its empty body sets no state.
        /// </summary>
        public VSOP87E_EAR()
        {

        }
    }
}
