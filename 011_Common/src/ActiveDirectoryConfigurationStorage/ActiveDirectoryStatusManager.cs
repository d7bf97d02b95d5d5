/*
 * Relays directory availability: calling OnActiveDirectoryBecameAvailable raises
 * ActiveDirectoryBecameAvailable for every subscriber, with one object serving both interfaces.
 */
using System;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public class ActiveDirectoryStatusManager : IActiveDirectoryStatusManager, IActiveDirectoryStatusWatcher
    {
        public void OnActiveDirectoryBecameAvailable()
        {
            ActiveDirectoryBecameAvailable();
        }

        /// <summary>
        /// The empty initial handler lets the raise above succeed with no subscribers.
        /// </summary>
        public event Action ActiveDirectoryBecameAvailable = delegate
                                                                 {
                                                                 };
    }
}
