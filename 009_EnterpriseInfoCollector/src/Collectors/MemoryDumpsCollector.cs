/*
 * Gathers memory dump files with the .dmp extension that also pass a caller-supplied time-based
 * filter from the product's log folders into an archive. A lazily built sequence of folder
 * collectors, one per distinct log folder, runs in order against the same archive. Every collector
 * uses one combined filter.
 */
using System.Collections.Generic;
using System.IO;

using Enterprise.Common.Archiving;
using Enterprise.Common.Collections;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public sealed class MemoryDumpsCollector : InfoCollectorBase<IArchive>
	{
		private readonly RuntimeEnvironmentBase _runtimeEnvironment;		
		private readonly IFilesFilter _filesFilter;

		public MemoryDumpsCollector(RuntimeEnvironmentBase runtimeEnvironment, IFilesFilter timeBasedFilter, InfoCollectorLogger logger)
			: base(logger)
		{
			_runtimeEnvironment = runtimeEnvironment;

			// Built once in the constructor and shared by each folder collector, so both the time
			// filter and the extension filter apply to every file considered.
			_filesFilter = new FilesFilterAggregator(
				timeBasedFilter, 
				FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".dmp"));
		}

		public override string Description
		{
			get { return "Memory dumps"; }
		}

		protected override void InternalCollectInto(IArchive archive)
		{
			CreateCollectors().ForEach<FolderFilesCollector>(
				collector => collector.CollectInto(archive));
		}
				
		private IEnumerable<FolderFilesCollector> CreateCollectors()
		{
			yield return CreateFolderFilesCollector(_runtimeEnvironment.DefaultLogPath);
			
			// Process additional collector only if logPath does not equal default path.
			if (_runtimeEnvironment.IsConfigurableLogPathSameAsDefault() == false)
			{
				yield return CreateFolderFilesCollector(_runtimeEnvironment.ConfigurableLogPath);
			}            
		}

		private FolderFilesCollector CreateFolderFilesCollector(string logPathFolder)
		{
			// The folder name inside the archive is empty, and TopDirectoryOnly means subfolders
			// of the log path are not searched.
			string folderInArchive = string.Empty;

			return new FolderFilesCollector(logPathFolder, SearchOption.TopDirectoryOnly, folderInArchive, _filesFilter, Logger);
		}
	}
}
