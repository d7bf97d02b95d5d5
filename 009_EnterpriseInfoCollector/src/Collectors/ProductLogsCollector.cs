/*
 * Collects product log files into an archive. It takes .log, .zip and .csv files that also pass
 * the caller's filter, from the top level of each log folder. Each extension has its own combined
 * filter. The lazily built sequence yields one folder collector per folder and extension, and all
 * of them write to the same archive.
 */
using System.Collections.Generic;
using System.IO;

using Enterprise.Common.Archiving;
using Enterprise.Common.Collections;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public sealed class ProductLogsCollector : InfoCollectorBase<IArchive>
	{
		private readonly IFilesFilter _logFilesFilter;
		private readonly IFilesFilter _zipFilesFilter;
		private readonly IFilesFilter _csvFilesFilter;
		private readonly RuntimeEnvironmentBase _runtimeEnvironment;
				
		public ProductLogsCollector(RuntimeEnvironmentBase runtimeEnvironment, IFilesFilter filesFilter, InfoCollectorLogger logger)
			: base(logger)
		{
			_runtimeEnvironment = runtimeEnvironment;
			
			// The caller's filter is shared by all three combinations, so its rules apply equally
			// to every extension.
			_logFilesFilter = new FilesFilterAggregator(filesFilter, FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".log"));
			_zipFilesFilter = new FilesFilterAggregator(filesFilter, FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".zip"));
			_csvFilesFilter = new FilesFilterAggregator(filesFilter, FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".csv"));
		}

		public override string Description
		{
			get { return "Product logs"; }
		}

		protected override void InternalCollectInto(IArchive archive)
		{
			CreateCollectors().ForEach<FolderFilesCollector>(
				collector => collector.CollectInto(archive));
		}
				
		/// <summary>
		/// Example: when the configurable log path matches the default, three collectors run (log,
		/// zip and csv on the default path); otherwise six run, with the default path's three
		/// first.
		/// </summary>
		private IEnumerable<FolderFilesCollector> CreateCollectors()
		{
			yield return CreateFolderFilesCollector(_runtimeEnvironment.DefaultLogPath, _logFilesFilter);
			yield return CreateFolderFilesCollector(_runtimeEnvironment.DefaultLogPath, _zipFilesFilter);
			yield return CreateFolderFilesCollector(_runtimeEnvironment.DefaultLogPath, _csvFilesFilter);

			// Process additional collector only if logPath does not equal default path.
			if (_runtimeEnvironment.IsConfigurableLogPathSameAsDefault() == false)
			{
				yield return CreateFolderFilesCollector(_runtimeEnvironment.ConfigurableLogPath, _logFilesFilter);
				yield return CreateFolderFilesCollector(_runtimeEnvironment.ConfigurableLogPath, _zipFilesFilter);
				yield return CreateFolderFilesCollector(_runtimeEnvironment.ConfigurableLogPath, _csvFilesFilter);
			}
		}

		private FolderFilesCollector CreateFolderFilesCollector(string logPathFolder, IFilesFilter filesFilter)
		{
			// Empty, as in MemoryDumpsCollector, and TopDirectoryOnly leaves subfolders
			// unsearched.
			string folderInArchive = string.Empty;

			return new FolderFilesCollector(logPathFolder, SearchOption.TopDirectoryOnly, folderInArchive, filesFilter, Logger);
		}
	}
}
