using Enterprise.Common;
using Enterprise.Notifications;

#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Common.Notifications
{
    /// <summary>
    /// <see cref="INotifier"/> that aggregates several <see cref="INotifier"/>'s.
    /// </summary>
    public sealed class NotifierAggregator : INotifier
    {
        /// <summary>
        /// Notifiers to aggregate.
        /// </summary>
        private readonly INotifier[] _notifiers;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifierAggregator"/> class.
        /// </summary>
        /// <param name="notifiers">The notifiers to aggregate.</param>
        public NotifierAggregator(params INotifier[] notifiers)
        {
            // A null array fails here; each element is then checked so Notify never meets a null
            // notifier.
            _notifiers = Guard.GetNotNull(notifiers, "notifiers");
            Array.ForEach(notifiers, notifier => Guard.CheckNotNull(notifier, "notifier"));
        }

        /// <summary>
        /// Notifies using the specified value provider.
        /// </summary>
        /// <param name="valueProvider">The value provider.</param>
        public void Notify(IEntityValueProvider valueProvider)
        {
            // Checked once here so each wrapped notifier receives the same non-null provider.
            Guard.CheckNotNull(valueProvider, "valueProvider");
            // Notifiers run in array order; an exception from one stops the rest, so later ones
            // are skipped for that event.
            Array.ForEach(_notifiers, notifier => notifier.Notify(valueProvider));
        }
    }
}
