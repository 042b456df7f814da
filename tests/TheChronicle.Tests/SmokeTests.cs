using Xunit;

namespace TheChronicle.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void LibraryLoads() => Assert.NotNull(typeof(AstroModuleLibrary.Astrology.LunarDays).Assembly);
    }
}
