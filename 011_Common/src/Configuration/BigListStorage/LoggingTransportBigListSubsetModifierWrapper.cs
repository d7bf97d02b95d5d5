/*
 * Decorates a transport big-list modifier so that each successful operation is also written to the
 * component log as an information message. Every method forwards its arguments unchanged to the
 * wrapped modifier first and logs afterwards.
 */
using System;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;

namespace Common.Configuration.BigListStorage
{
	public class LoggingTransportBigListSubsetModifierWrapper : ITransportBigListSubsetModifier
	{
		public LoggingTransportBigListSubsetModifierWrapper(ITransportBigListSubsetModifier wrapped, IComponentLogger logger)
		{
			_logger = logger;
			_wrapped = wrapped;
		}

		public void Update(string bigListType, string serializedItem)
		{
			// Logging follows the wrapped call, so an operation that throws leaves no log entry.
			// The full serialized item is written after a line break.
			_wrapped.Update(bigListType, serializedItem);
			_logger.WriteInformation(string.Format("Item of {0} type updated:{1}{2}", bigListType, Environment.NewLine, serializedItem));
		}

		public void Add(string bigListType, string serializedItem)
		{
			_wrapped.Add(bigListType, serializedItem);
			_logger.WriteInformation(string.Format("Item of {0} type added:{1}{2}", bigListType, Environment.NewLine, serializedItem));
		}

		public void AddRange(string bigListType, string[] serializedItems)
		{
			_wrapped.AddRange(bigListType, serializedItems);
			// Batch items are logged one per line beneath the header.
			_logger.WriteInformation(string.Format("Items of {0} type added:{1}{2}", bigListType, Environment.NewLine, serializedItems.JoinToString(Environment.NewLine)));
		}

		public void Delete(string bigListType, string itemId)
		{
			_wrapped.Delete(bigListType, itemId);
			_logger.WriteInformation(string.Format("Item of {0} type deleted. ItemId :{1}", bigListType, itemId));
		}

		public void DeleteRange(string bigListType, string[] idsToDelete)
		{
			_wrapped.DeleteRange(bigListType, idsToDelete);
			// Identifiers are joined with the literal separator " ,", space before the comma.
			_logger.WriteInformation(string.Format("Items of {0} type deleted. Identifiers of deleted items: {1}", bigListType, idsToDelete.JoinToString(" ,")));
		}

		private readonly IComponentLogger _logger;
		private readonly ITransportBigListSubsetModifier _wrapped;
	}
}
