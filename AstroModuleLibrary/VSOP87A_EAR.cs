namespace AstroModuleLibrary
{
    internal partial class VSOP87A_EAR
    {
    }
}
