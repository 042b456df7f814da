namespace AstroModuleLibrary
{
    /// <summary>
    /// Month and day of Easter Sunday in the calendar it was computed for.
    /// </summary>
    public class EasterDetails
    {
        public long Month;
        public long Day;
    }
}
