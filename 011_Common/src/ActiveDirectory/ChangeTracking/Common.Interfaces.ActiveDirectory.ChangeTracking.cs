namespace Common.ActiveDirectory.ChangeTracking
{
    using System;

    /// <summary>
    /// Enumeration that specifies all the events in the Active Directory Change Tracker.
    /// </summary>
    public enum ActiveDirectoryChangeTrackerEvents
    {
        /// <summary>
        /// The Active Directory modification date was updated.
        /// </summary>
        ActiveDirectoryModificationDateUpdated
    }

    /// <summary>
    /// Defines an interface for Active Directory change tracking services.
    /// </summary>
    public interface IActiveDirectoryChangeTracker
    {
        /// <summary>
        /// Get the latest modified Active Directory object date time
        /// </summary>
        DateTime GetActiveDirectoryModificationDate();
    }
}
