using System;

namespace Enterprise.Ui.Mmc.Common.Bootstrapping.Logging
{
    /// <summary>
    /// Writes the entry to and the exit from the member it marks into the console's event log. Nothing weaves
    /// it here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public sealed class EventLogAspectAttribute : Attribute
    {
        /// <summary>
        /// Which of the entry and the exit are written; both by default.
        /// </summary>
        public EntryWriteMode EntryWriteMode { get; set; }
    }
}
