using System;
using System.IO;
using System.Linq;
using AndroidHost;
using Xunit;

namespace TheChronicle.Tests
{
    /// <summary>The app's statics are its own, so the tests that start it run one at a time, in this collection.</summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection { }

    /// <summary>
    /// The app started afresh from the launcher on the stand-in device (on the test's thread, which becomes the main
    /// thread), with a new data folder; Run does device commands (DESIGN.md, "The device").
    /// </summary>
    public sealed class AppHost : IDisposable
    {
        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "thechronicle-test-" + Guid.NewGuid().ToString("N"));

        public AppHost()
        {
            Device.DataDir = dataDir;
            Device.Launch(typeof(MainApplication).Assembly);
        }

        /// <summary>Each line a command; what they showed, joined.</summary>
        public string Run(string commands) =>
            string.Concat(commands.Split('\n').Where(l => l.Trim().Length > 0).Select(Commands.Run));

        public void Dispose()
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
