/*
 * Holds one lunar month record whose properties are set once by the constructor and are read-only
 * outside the class.
 */
namespace TheChronicle.DataAccessNative.Models
{
    public class LunarMonth
    {
        public int Id { get; private set; }

        public string Name { get; private set; }

        public string LeapMonthName { get; private set; }

        public string EarlyBranchName { get; private set; }

        public string PhenologicalName { get; private set; }

        /// <summary>
        /// Values are stored exactly as passed, with no checks on the names.
        /// </summary>
        public LunarMonth(int id, string name, string leapMonthName, string earlyBranchName, string phenologicalName)
        {
            Id = id;
            Name = name;
            LeapMonthName = leapMonthName;
            EarlyBranchName = earlyBranchName;
            PhenologicalName = phenologicalName;
        }
    }
}
