using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
	/// <summary>
	/// Represents antispam statistics.
	/// </summary>
	[Log(AttributeExclude = true)]
	public sealed class ContentReputationStatistics
	{
		/// <summary>
		/// Gets or sets the total deferred messages count.
		/// </summary>
		/// <value>
		/// The total deferred messages count.
		/// </value>
		public long TotalDeferredMessagesCount { get; set; }
		
		/// <summary>
		/// Gets or sets the length of the deferred messages queue.
		/// </summary>
		/// <value>
		/// The length of the deferred messages queue.
		/// </value>
		public long DeferredMessagesQueueLengt { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentReputationStatistics"/> class.
        /// </summary>
        public ContentReputationStatistics()
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentReputationStatistics"/> class.
        /// </summary>
        /// <param name="totalDeferredMessagesCount">The total deferred messages count.</param>
        /// <param name="deferredMessagesQueueLengt">The deferred messages queue length.</param>
        public ContentReputationStatistics(long totalDeferredMessagesCount, long deferredMessagesQueueLengt)
        {
            // Values are stored as given with no range check, so negative counts are accepted.
            this.TotalDeferredMessagesCount = totalDeferredMessagesCount;
            this.DeferredMessagesQueueLengt = deferredMessagesQueueLengt;
        }
	}
}
