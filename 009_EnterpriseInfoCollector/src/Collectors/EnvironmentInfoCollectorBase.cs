/*
 * Base for collectors that write a single EnvironmentInfo.txt into the archive. The shared machine
 * block is always written first. Then each product-specific collector returned by the subclass
 * appends to the same text builder, in the order returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Enterprise.Common.Collections;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public abstract class EnvironmentInfoCollectorBase : FileWithContentCollectorBase
  {
    protected EnvironmentInfoCollectorBase(InfoCollectorLogger logger)
      : base(logger)
    {
      _commonEnvironmentInfoCollector = new CommonEnvironmentInfoCollector(Logger);
    }

    public override string Description
    {
      get { return "Environment info"; }
    }

    protected override string NameInArchive
    {
      get { return "EnvironmentInfo.txt"; }
    }

    protected override void CollectContent(StringBuilder contentBuilder)
    {
      _commonEnvironmentInfoCollector.CollectInto(contentBuilder);
      GetProductSpecificCollectors().ForEach(collector => collector.CollectInto(contentBuilder));
    }

    /// <summary>
    /// Called on every collection run, so a subclass may return newly built collectors each time.
    /// </summary>
    protected abstract IEnumerable<InfoCollectorBase<StringBuilder>> GetProductSpecificCollectors();
    
    private readonly InfoCollectorBase<StringBuilder> _commonEnvironmentInfoCollector;
  }
}
