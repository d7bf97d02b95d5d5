using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// The synchronization context of the calling thread.
    /// </summary>
    public static class CurrentSynchronizationContext
    {
        /// <summary>
        /// True on a thread that runs inside a synchronization context, such as a UI thread.
        /// </summary>
        public static bool InsideSynchronizationContext
        {
            get { return SynchronizationContext.Current != null; }
        }
    }
}
