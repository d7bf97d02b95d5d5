/*
 * Logger event set with a single member, for a backup refresh.
 */
namespace Common.Logging
{
    public enum BackupNodeEvent
    {
        BackupRefreshed,
    }
}
