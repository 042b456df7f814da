/*
 * Picks one of three word forms for a count from its last digits: 21 gives nominativ, 3 gives
 * genetiv, and 12 or 0 gives plural.
 */
namespace TheChronicle.Helpers
{
    public class DeclensionGenerator
    {
        public static string Generate(int number, string nominativ, string genetiv, string plural)
        {
            string[] arrNCP = new string[] { nominativ, genetiv, plural };
            int[] arrTCD = new int[] { 2, 0, 1, 1, 1, 2 };
            int caseIndex = (number % 100 > 4 && number % 100 < 20) ? 2 : arrTCD[(number % 10 < 5) ? number % 10 : 5];
            return arrNCP[caseIndex];
        }
    }
}
