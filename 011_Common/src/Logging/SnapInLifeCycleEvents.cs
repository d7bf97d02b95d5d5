/*
 * Snap-in lifecycle event set with a single member, for initialization.
 */
namespace Common.Logging
{
    public enum SnapInLifeCycleEvents
    {
        SnapinInitialized,
    }
}
