/*
 * Groups several event log collectors under one progress entry. Collecting into an archive hands
 * that same archive to each child collector in the given sequence, so each exported log is added
 * as its own file.
 */
using System.Collections.Generic;
using Enterprise.Common.Archiving;
using Enterprise.Common.Collections;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  internal sealed class EventLogCollector : InfoCollectorBase<IArchive>
  {
    public EventLogCollector(IEnumerable<FilteringEventLogCollector> collectors, InfoCollectorLogger logger) : base(logger)
    {
      _collectors = collectors;
    }

    public override string Description
    {
      get { return "EventLog"; }
    }

    protected override void InternalCollectInto(IArchive archive)
    {
      _collectors.ForEach(collector => collector.CollectInto(archive));
    }

    private readonly IEnumerable<FilteringEventLogCollector> _collectors;
  }
}
