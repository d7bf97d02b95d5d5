using System;
using Enterprise.Common;
using Enterprise.Common.Threading;

namespace Enterprise.Logging.Aggregation
{
	// trivial aggregator: there's no actual aggregation occuring, but the entry will be processed only once
	internal sealed class TrivialAggregator<T> : IAggregator<T>
	{
		public TrivialAggregator(Action<T> processEntry)
		{
			_processEntry = processEntry;
		}

		public void TryAdd(T item, Action<T> addAttemptFailedAction)
		{
			// The first item is processed; any later item goes to the failure action, so this
			// aggregator handles exactly one entry.
			_processOnce.DoOnce(()=>_processEntry(item), () => addAttemptFailedAction(item));
		}

		public void Dispose()
		{
		}

		readonly Action<T> _processEntry;
		readonly OnceDoer _processOnce = new OnceDoer();
	}
}
