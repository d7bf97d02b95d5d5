/*
 * Holds a named string constant for tests that names the watchdog container.
 */
namespace Common
{
    public class TestInjectionNames
    {
        public static readonly string WatchdogContainer = "WatchdogContainer";
    }
}
