/*
 * Reloader event set with the single member FlagSet.
 */
namespace Common.Registry.Logging
{
    public enum VsapiReloaderEvents
    {
        FlagSet,
    }
}
