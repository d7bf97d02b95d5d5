/*
 * Gathers the .config files that sit directly in the installation's Configuration folder into an
 * archive. The constructor fixes the source folder and the archive folder name once, and
 * InternalCollectInto passes both to a FolderFilesCollector that does the work with the shared
 * logger.
 */
using System.IO;

using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;
using Enterprise.Configuration;

namespace Renvilia.InfoCollector.Collectors
{

	/// <summary>
	/// Collects the .config files from the Configuration folder of the installation.
	/// </summary>
	public sealed class FileSubsetsCollector : InfoCollectorBase<IArchive>
	{
		#region Fields

		private readonly string _configFolder;
		private readonly string _subsetsFolderNameInArchive;
        #endregion

		#region Constructor

		public FileSubsetsCollector(RuntimeEnvironmentBase renviliaRuntimeEnvironment, InfoCollectorLogger logger, string subsetsFolderNameInArchive)
            : base(logger)
		{
			_subsetsFolderNameInArchive = subsetsFolderNameInArchive;
            // The path is built from InstallationPath at construction time, so the runtime
            // environment must already hold its installation folder when this collector is
            // created.
            _configFolder = Path.Combine(renviliaRuntimeEnvironment.InstallationPath, "Configuration");
		}

		#endregion

		#region Overrides

		public override string Description
		{
			get { return "Collector for subsets stored in local files"; } 
		}

		#endregion

		#region Overrides of InfoCollectorBase<IArchive>

		protected override void InternalCollectInto(IArchive archive)
		{
			// TopDirectoryOnly plus the .config extension filter means files in subfolders of
			// Configuration, or with other extensions, are left out.
			var collector = new FolderFilesCollector(
                _configFolder,
				SearchOption.TopDirectoryOnly,
                _subsetsFolderNameInArchive,
				FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(
                    ".config"),
				Logger);

			collector.CollectInto(archive);
			
		}
		
		#endregion
	}
}
