/*
 * Lists the app's screens; IFragmentLocator takes these values to produce a fragment or its tag.
 */
namespace TheChronicle.FragmentCreator
{
    public enum FragmentEnumType
    {
        Main,
        About,
        Twilight,
        EquinoxesAndSolstices,
        Eclipses,
        PerigeeApogee,
        PerigeeSyzygy,
        ApogeeSyzygy,
        Easter,
        ChineseCalendar,
        AppSettings,
        BirthdaysList,
    }
}
