/*
 * Holds a year, month and day as three unvalidated public long fields.
 */
namespace AstroModuleLibrary
{
    public class CalendarDate
    {
        public long Year;
        public long Month;
        public long Day;
    }
}
