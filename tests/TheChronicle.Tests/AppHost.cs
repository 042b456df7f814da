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
    /// thread) with its settings cleared; Run does device commands (the README's command list). One data folder serves the
    /// test run, as one phone: the app's statics outlive a launch and keep its databases open there (so rows the app
    /// saved stay). Dispose leaves the app, as does the next start: its activities finish, so their timers stop.
    /// </summary>
    public sealed class AppHost : IDisposable
    {
        private static readonly string DataDir = Path.Combine(Path.GetTempPath(), "thechronicle-test-" + Guid.NewGuid().ToString("N"));

        public AppHost()
        {
            Leave();
            Device.DataDir = DataDir;
            string settings = Path.Combine(DataDir, "shared_prefs");
            if (Directory.Exists(settings)) Directory.Delete(settings, true);
            Device.Launch(typeof(MainApplication).Assembly);
        }

        /// <summary>Each line a command; what they showed, joined.</summary>
        public string Run(string commands) =>
            string.Concat(commands.Split('\n').Where(l => l.Trim().Length > 0).Select(Commands.Run));

        public void Dispose() => Leave();

        private static void Leave()
        {
            foreach (var activity in Device.Activities.Reverse().ToArray()) activity.Finish();
            Device.Settle();
        }
    }
}
