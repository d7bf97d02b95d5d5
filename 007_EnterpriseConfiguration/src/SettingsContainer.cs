using System;

namespace Enterprise.Configuration
{
    /// <summary>
    ///   A set of subsets that are used together, held in the properties of a derived class. Its host tells through
    ///   <see cref="SettingsUpdated"/> when it has put newly loaded subsets in.
    /// </summary>
    public abstract class SettingsContainer
    {
        public event Action SettingsUpdated = delegate { };

        /// <summary>
        ///   Tells the container's users that its host has put newly loaded subsets in.
        /// </summary>
        public void NotifySettingsUpdated()
        {
            SettingsUpdated();
        }
    }
}
