using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Implements big list subset change notifier.
    /// </summary>
    /// <typeparam name="TBigListSubset">The type of the big list subset.</typeparam>
    /// <typeparam name="TBigListItem">The type of the big list item.</typeparam>
    public sealed class BigListSubsetChangeNotifier<TBigListSubset, TBigListItem> : IServiceSideBigListSubsetModifier<TBigListItem>
        where TBigListItem : class, Enterprise.Configuration.IIdentifiable
    {
        /// <summary>
        /// Every mutation is forwarded to this modifier first; the event is raised only after the
        /// call returns, so an exception from the wrapped modifier suppresses the notification.
        /// </summary>
        private readonly IServiceSideBigListSubsetModifier<TBigListItem> _wrapped;
        private readonly ISubsetUpdatedEventRaiser _eventRaiser;

        /// <summary>
        /// Initializes a new instance of the <see cref="BigListSubsetChangeNotifier{TBigListSubset, TBigListItem}"/> class.
        /// </summary>
        /// <param name="wrapped">The wrapped.</param>
        /// <param name="eventRaiser">The event raiser.</param>
        public BigListSubsetChangeNotifier(IServiceSideBigListSubsetModifier<TBigListItem> wrapped, ISubsetUpdatedEventRaiser eventRaiser)
        {
            _wrapped = wrapped;
            _eventRaiser = eventRaiser;
        }

        /// <summary>
        /// Updates the specified settings.
        /// </summary>
        /// <param name="item">The settings.</param>
        public void Update(TBigListItem item)
        {
            // The subset type, not the item type, identifies what changed, so listeners for
            // TBigListSubset are told even when a single item is touched.
            _wrapped.Update(item);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof (TBigListSubset));
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(TBigListItem item)
        {
            _wrapped.Add(item);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof(TBigListSubset));
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(TBigListItem[] items)
        {
            // One event is raised for the whole range rather than one per item, so listeners see a
            // single change for a bulk add.
            _wrapped.AddRange(items);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof (TBigListSubset));
        }

        /// <summary>
        /// Deletes the specified item id.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        public void Delete(string itemId)
        {
            _wrapped.Delete(itemId);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof(TBigListSubset));
        }

        /// <summary>
        /// Deletes the range.
        /// </summary>
        /// <param name="idsToDelete">The ids to delete.</param>
        public void DeleteRange(string[] idsToDelete)
        {
            _wrapped.DeleteRange(idsToDelete);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof (TBigListSubset));
        }

        /// <summary>
        /// Replaces the content.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="actingUserLogin">The acting user login.</param>
        public void ReplaceContent(TBigListItem[] items, string actingUserLogin)
        {
            // A replace is reported as a single subset update, the same as any other change;
            // listeners cannot tell it apart from an add or delete.
            _wrapped.ReplaceContent(items, actingUserLogin);
            _eventRaiser.RaiseSubsetUpdatedEvent(typeof (TBigListSubset));
        }
    }
}
