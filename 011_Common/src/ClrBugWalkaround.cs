/*
 * Builds a ComponentLogger for the given struct type T from a console logger, a fake event
 * registry and the name "Kernel", then discards it.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Logging;
using Enterprise.Logging.ComponentLogging;
using Enterprise.Logging.ComponentLogging.Fakes;

namespace Common
{
#pragma warning disable 1591
    public static class ClrBugWalkaround
    {
        public static void DoWalkaround<T>() where T : struct
        {
            // The instance stays in an unused local.
            var dummy = new ComponentLogger<T>(new ConsoleLogger(), new FakeEventRegistry(), "Kernel");
        }
    }
#pragma warning restore 1591    
}
