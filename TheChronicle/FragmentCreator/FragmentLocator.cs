/*
 * Maps each FragmentEnumType value to a fragment class and a tag, and hands out one shared
 * instance per value. A single FragmentLocator is created on the first GetInstance call, and its
 * constructor fills the registry of types and tags. GetFragment creates a fragment by reflection
 * on the first request for a value and returns that same cached object on every later request.
 * TagOfFragment reads only the registry. Both methods cover the same twelve registered values.
 */
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using TheChronicle.Fragments;
using TheChronicle.Fragments.Birthdays;

namespace TheChronicle.FragmentCreator
{
    /// <summary>
    /// Pairs a fragment class with the tag it is registered under.
    /// </summary>
    public class FragmentLocatorData
    {
        public Type Type { get; set; }
        public string Tag { get; set; }
        public FragmentLocatorData(Type type, string tag)
        {
            Type = type;
            Tag = tag;
        }
    }

    public class FragmentLocator : IFragmentLocator
    {
        /// <summary>
        /// Cache of created fragments keyed by enum value. It holds object because the instances
        /// come from Activator.CreateInstance.
        /// </summary>
        IDictionary<FragmentEnumType, object> fragments;
        /// <summary>
        /// Registry filled once in the constructor; GetFragment only creates fragments for keys
        /// found here.
        /// </summary>
        IDictionary<FragmentEnumType, FragmentLocatorData> fragmentsKeys;
        private static FragmentLocator instance;

        private FragmentLocator()
        {
            fragments = new Dictionary<FragmentEnumType, object>();
            fragmentsKeys = new Dictionary<FragmentEnumType, FragmentLocatorData>();
            // Each tag equals its class name, e.g. MainFragment is registered under
            // "MainFragment".
            fragmentsKeys.Add(FragmentEnumType.Main, new FragmentLocatorData(typeof(MainFragment), "MainFragment"));
            fragmentsKeys.Add(FragmentEnumType.About, new FragmentLocatorData(typeof(AboutFragment), "AboutFragment"));
            fragmentsKeys.Add(FragmentEnumType.Twilight, new FragmentLocatorData(typeof(TwilightFragment), "TwilightFragment"));
            fragmentsKeys.Add(FragmentEnumType.EquinoxesAndSolstices, new FragmentLocatorData(typeof(EquinoxesAndSolsticesFragment), "EquinoxesAndSolsticesFragment"));
            fragmentsKeys.Add(FragmentEnumType.Eclipses, new FragmentLocatorData(typeof(EclipsesFragment), "EclipsesFragment"));
            fragmentsKeys.Add(FragmentEnumType.PerigeeApogee, new FragmentLocatorData(typeof(PerigeeApogeeFragment), "PerigeeApogeeFragment"));
            fragmentsKeys.Add(FragmentEnumType.PerigeeSyzygy, new FragmentLocatorData(typeof(PerigeeSyzygyFragment), "PerigeeSyzygyFragment"));
            fragmentsKeys.Add(FragmentEnumType.ApogeeSyzygy, new FragmentLocatorData(typeof(ApogeeSyzygyFragment), "ApogeeSyzygyFragment"));
            fragmentsKeys.Add(FragmentEnumType.Easter, new FragmentLocatorData(typeof(EasterFragment), "EasterFragment"));
            fragmentsKeys.Add(FragmentEnumType.ChineseCalendar, new FragmentLocatorData(typeof(ChineseCalendarFragment), "ChineseCalendarFragment"));
            fragmentsKeys.Add(FragmentEnumType.AppSettings, new FragmentLocatorData(typeof(AppSettingsFragment), "AppSettingsFragment"));
            fragmentsKeys.Add(FragmentEnumType.BirthdaysList, new FragmentLocatorData(typeof(BirthdaysListFragment), "BirthdaysListFragment"));
        }

        public static FragmentLocator GetInstance()
        {
            // Double-checked: the outer test skips the lock once the instance exists. The inner
            // test stops two threads that both passed the outer test from each creating one.
            if (instance == null)
            {
                lock (typeof(FragmentLocator))
                {
                    if (instance == null)
                        instance = new FragmentLocator();
                }
            }
            return instance;
        }

        public Fragment GetFragment(FragmentEnumType fragmentType)
        {
            try
            {
                if (!fragments.ContainsKey(fragmentType) && fragmentsKeys.ContainsKey(fragmentType))
                {
                    // The registered type needs a public parameterless constructor. The created
                    // object is kept for the lifetime of the locator, so callers get the same
                    // fragment object each time.
                    fragments.Add(fragmentType, Activator.CreateInstance(fragmentsKeys[fragmentType].Type));
                }
                // Every case casts to the class registered for that value, so a registered value
                // always yields a non-null fragment.
                switch(fragmentType)
                {
                    case FragmentEnumType.Main:
                        return fragments[fragmentType] as MainFragment;
                    case FragmentEnumType.About:
                        return fragments[fragmentType] as AboutFragment;
                    case FragmentEnumType.Twilight:
                        return fragments[fragmentType] as TwilightFragment;
                    case FragmentEnumType.EquinoxesAndSolstices:
                        return fragments[fragmentType] as EquinoxesAndSolsticesFragment;
                    case FragmentEnumType.Eclipses:
                        return fragments[fragmentType] as EclipsesFragment;
                    case FragmentEnumType.PerigeeApogee:
                        return fragments[fragmentType] as PerigeeApogeeFragment;
                    case FragmentEnumType.PerigeeSyzygy:
                        return fragments[fragmentType] as PerigeeSyzygyFragment;
                    case FragmentEnumType.ApogeeSyzygy:
                        return fragments[fragmentType] as ApogeeSyzygyFragment;
                    case FragmentEnumType.Easter:
                        return fragments[fragmentType] as EasterFragment;
                    case FragmentEnumType.ChineseCalendar:
                        return fragments[fragmentType] as ChineseCalendarFragment;
                    case FragmentEnumType.AppSettings:
                        return fragments[fragmentType] as AppSettingsFragment;
                    case FragmentEnumType.BirthdaysList:
                        return fragments[fragmentType] as BirthdaysListFragment;
                }
            }
            catch (KeyNotFoundException) { };
            // Also reached by any enum value the switch does not handle.
            return null;
        }

        public string TagOfFragment(FragmentEnumType fragmentType)
        {
            switch(fragmentType)
            {
                // Each case returns the registered tag; e.g. Eclipses gives "EclipsesFragment".
                case FragmentEnumType.Main: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.About: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.Twilight: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.EquinoxesAndSolstices: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.Eclipses: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.PerigeeApogee: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.PerigeeSyzygy: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.ApogeeSyzygy: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.Easter: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.ChineseCalendar: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.AppSettings: return fragmentsKeys[fragmentType].Tag;
                case FragmentEnumType.BirthdaysList: return fragmentsKeys[fragmentType].Tag;
                default:
                    // Unlike GetFragment, an unhandled value throws here instead of returning
                    // null.
                    throw new ApplicationException ("Запрашиваемый фрагмент не зарегистрирован!");
            }
        }
    }
}
