/*
 * Carries one year of equinox and solstice results for display. It holds the year and, for each of
 * the four events, the date, universal time and standard time as text, plus the lengths of the
 * four seasons and a hemisphere flag. The constructor sets every value once and nothing is
 * computed here.
 */
namespace TheChronicle.Models
{
    public class EquinoxesAndSolsticesInfoView
    {
        /// <summary>
        /// Nothing in this class uses this flag. The season durations keep the same property names
        /// whichever value it has.
        /// </summary>
        public bool IsNorthernHemisphere { get; private set; }

        /// <summary>
        /// The year is kept as text like every other value, so it must be parsed before it can be
        /// compared numerically.
        /// </summary>
        public string YearOfEquinoxesAndSolstices { get; private set; }

        /// <summary>
        /// Dates, universal times and standard times come in parallel groups of four, in March,
        /// June, September, December order.
        /// </summary>
        public string DateOfMarchEquinox { get; private set; }

        public string DateOfJuneSolstice { get; private set; }

        public string DateOfSeptemberEquinox { get; private set; }

        public string DateOfDecemberSolstice { get; private set; }

        public string UniversalTimeOfOfMarchEquinox { get; private set; }

        public string UniversalTimeOfOfJuneSolstice { get; private set; }

        public string UniversalTimeOfOfSeptemberEquinox { get; private set; }

        public string UniversalTimeOfOfDecemberSolstice { get; private set; }

        public string StandardTimeOfOfMarchEquinox { get; private set; }

        public string StandardTimeOfOfJuneSolstice { get; private set; }

        public string StandardTimeOfOfSeptemberEquinox { get; private set; }

        public string StandardTimeOfOfDecemberSolstice { get; private set; }

        /// <summary>
        /// The four durations are stored exactly as passed in; none is derived here from the event
        /// dates.
        /// </summary>
        public string DurationOfSpring { get; private set; }

        public string DurationOfSummer { get; private set; }

        public string DurationOfAutumn_Fall { get; private set; }

        public string DurationOfWinter { get; private set; }


        /// <summary>
        /// The seventeen parameters after the bool are all strings passed by position. Swapping two
        /// of them, such as a date and a time, compiles without error and only shows on screen.
        /// </summary>
        public EquinoxesAndSolsticesInfoView(bool IsNorthernHemisphere, string YearOfEquinoxesAndSolstices,
                                             string DateOfMarchEquinox, string DateOfJuneSolstice, string DateOfSeptemberEquinox, string DateOfDecemberSolstice,
                                             string UniversalTimeOfOfMarchEquinox, string UniversalTimeOfOfJuneSolstice,
                                             string UniversalTimeOfOfSeptemberEquinox, string UniversalTimeOfOfDecemberSolstice,
                                             string StandardTimeOfOfMarchEquinox, string StandardTimeOfOfJuneSolstice,
                                             string StandardTimeOfOfSeptemberEquinox, string StandardTimeOfOfDecemberSolstice,
                                             string DurationOfSpring, string DurationOfSummer, string DurationOfAutumn_Fall,
                                             string DurationOfWinter)
        {
            this.IsNorthernHemisphere = IsNorthernHemisphere;
            this.YearOfEquinoxesAndSolstices = YearOfEquinoxesAndSolstices;
            this.DateOfMarchEquinox = DateOfMarchEquinox;
            this.DateOfJuneSolstice = DateOfJuneSolstice;
            this.DateOfSeptemberEquinox = DateOfSeptemberEquinox;
            this.DateOfDecemberSolstice = DateOfDecemberSolstice;
            this.UniversalTimeOfOfMarchEquinox = UniversalTimeOfOfMarchEquinox;
            this.UniversalTimeOfOfJuneSolstice = UniversalTimeOfOfJuneSolstice;
            this.UniversalTimeOfOfSeptemberEquinox = UniversalTimeOfOfSeptemberEquinox;
            this.UniversalTimeOfOfDecemberSolstice = UniversalTimeOfOfDecemberSolstice;
            this.StandardTimeOfOfMarchEquinox = StandardTimeOfOfMarchEquinox;
            this.StandardTimeOfOfJuneSolstice = StandardTimeOfOfJuneSolstice;
            this.StandardTimeOfOfSeptemberEquinox = StandardTimeOfOfSeptemberEquinox;
            this.StandardTimeOfOfDecemberSolstice = StandardTimeOfOfDecemberSolstice;
            this.DurationOfSpring = DurationOfSpring;
            this.DurationOfSummer = DurationOfSummer;
            this.DurationOfAutumn_Fall = DurationOfAutumn_Fall;
            this.DurationOfWinter = DurationOfWinter;
        }
    }
}
