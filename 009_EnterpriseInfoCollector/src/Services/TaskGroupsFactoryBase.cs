/*
 * Builds the three collector groups a run performs, in this order: general information, product
 * logs and memory dumps, each written to its own archive path taken from the settings. The base
 * fixes the shared collectors and asks subclasses for product-specific additions. Both date
 * cutoffs are computed once from the current UTC time when the factory is constructed, so a
 * factory reused later keeps its original cutoffs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector.Collectors;

namespace Enterprise.InfoCollector.Services
{
  public abstract class TaskGroupsFactoryBase:ITaskGroupsFactory
  {
    /// <summary>
    /// The groups receive the logger passed here, while the collectors inside them use the logger
    /// given to the constructor.
    /// </summary>
    public CollectorTaskGroup[] CreateTaskGroups(InfoCollectorLogger logger)
    {
      return new[] { CreateGeneralTaskGroup(logger), CreateProductLogTaskGroup(logger), CreateMemoryDumpsTaskGroup(logger) };
    }

    protected InfoCollectorLogger Logger { get; private set; }

    protected RuntimeEnvironmentBase RuntimeEnvironment { get; private set; }

    protected abstract IEnumerable<FilteringEventLogCollector> CreateProductSpecificEventLogCollectors(DateTime filteringDate);

    protected abstract IEnumerable<InfoCollectorBase<IArchive>> GetProductSpecificGeneralTaskCollectors();

    protected TaskGroupsFactoryBase(IArchiveFactory archiveFactory, InfoCollectorSettings settings, InfoCollectorLogger logger, RuntimeEnvironmentBase runtimeEnvironment)
    {
      _archiveFactory = archiveFactory;
      _settings = settings;
      Logger = logger;
      RuntimeEnvironment = runtimeEnvironment;
      // Event log cutoff: the current UTC time minus DefaultLogsDaysLimit days. With a limit of
      // 28, only records from the last 28 days are kept.
      _fourWeeksAgoDate = DateTime.UtcNow.Add(-TimeSpan.FromDays(settings.DefaultLogsDaysLimit));
      // The file age cutoff uses ProductLogsMaxDaysLimit instead. The single filter built from it
      // is shared by the product log and memory dump collectors.
      var collectingFilesAge = DateTime.UtcNow.Add(-TimeSpan.FromDays(settings.ProductLogsMaxDaysLimit));
      _collectingFilesAgeFilter = new ModificationTimeBasedFilesFilter(collectingFilesAge);
    }

    private CollectorTaskGroup CreateGeneralTaskGroup(InfoCollectorLogger logger)
    {
      var collectors = GetGeneralTaskCollectors();
      return new CollectorTaskGroup(_archiveFactory, _settings.GeneralInfoArchivePath, collectors, "General information", logger);
    }

    private IEnumerable<InfoCollectorBase<IArchive>> GetProductTaskCollectors()
    {
      return new InfoCollectorBase<IArchive>[] { new ProductLogsCollector(RuntimeEnvironment, _collectingFilesAgeFilter, Logger), };
    }

    private IEnumerable<InfoCollectorBase<IArchive>> GetMemoryTaskCollectors()
    {
      return new InfoCollectorBase<IArchive>[] { new MemoryDumpsCollector(RuntimeEnvironment, _collectingFilesAgeFilter, Logger), new FrameworkLibrariesCollector(Logger), };
    }

    private EventLogCollector CreateEventLogCollector()
    {
      // Three named logs are always exported with the same cutoff. The product's own event log
      // collectors follow them inside one EventLogCollector.
      var baseCollectors = new[]
                           {
                             FilteringEventLogCollector.CreateTimeBasedFilteringEventLogCollectorForSource("Application", _fourWeeksAgoDate, Logger),
                             FilteringEventLogCollector.CreateTimeBasedFilteringEventLogCollectorForSource("System", _fourWeeksAgoDate, Logger),
                             FilteringEventLogCollector.CreateTimeBasedFilteringEventLogCollectorForSource("Daldario Event Log", _fourWeeksAgoDate, Logger),
                           };

      // CreateProductSpecificEventLogCollectors is called here with the same cutoff. Because of
      // Concat, its sequence is enumerated only when the collector runs.
      var collectors = baseCollectors.Concat(CreateProductSpecificEventLogCollectors(_fourWeeksAgoDate));
      return new EventLogCollector(collectors, Logger);
    }

    private IEnumerable<InfoCollectorBase<IArchive>> GetGeneralTaskCollectors()
    {
      var baseCollectors = new InfoCollectorBase<IArchive>[]
                           {
                             new NetworkInfoCollector(Logger),
                             new InstallationLogCollector(RuntimeEnvironment, Logger),
                             new SystemInformationCollector(Logger),
                             CreateEventLogCollector(),
                           };

      // The event log collector is the last of the base entries in the general group, and product
      // additions come after it.
      return baseCollectors.Concat(GetProductSpecificGeneralTaskCollectors());
    }

    private CollectorTaskGroup CreateProductLogTaskGroup(InfoCollectorLogger logger)
    {
      var collectors = GetProductTaskCollectors();
      return new CollectorTaskGroup(_archiveFactory, _settings.ProductLogsArchivePath, collectors, "Product logs", logger);
    }

    private CollectorTaskGroup CreateMemoryDumpsTaskGroup(InfoCollectorLogger logger)
    {
      var collectors = GetMemoryTaskCollectors();
      return new CollectorTaskGroup(_archiveFactory, _settings.DumpsArchivePath, collectors, "Memory dumps", logger);
    }

    private readonly ModificationTimeBasedFilesFilter _collectingFilesAgeFilter;
    private readonly DateTime _fourWeeksAgoDate;
    private readonly IArchiveFactory _archiveFactory;
    private readonly InfoCollectorSettings _settings;
  }
}
