using System.IO;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using Enterprise.Common.Text;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;
using ADC = Renvilia.InfoCollector.ADConfig;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Collects information about RENVILIA general configuration.
	/// </summary>
	internal sealed class ActiveDirectorySubsetsCollector : InfoCollectorBase<IArchive>
	{
		private readonly string _subsetsFolderNameInArchive;

		/// <summary>
		/// Creates a new instance of the <see cref="ActiveDirectorySubsetsCollector"/> class.
		/// </summary>
		/// <param name="logger">Logger.</param>
		/// <param name="subsetsFolderNameInArchive">The name of the folder to keep subsets dumps in archive.</param>
		public ActiveDirectorySubsetsCollector(InfoCollectorLogger logger, string subsetsFolderNameInArchive) : base(logger)
		{
			_subsetsFolderNameInArchive = subsetsFolderNameInArchive;
		}

		/// <summary>
		/// Gets the description of this log collector for debug purpose.
		/// </summary>
		public override string Description
		{
			get
			{
				return "Collector for subsets in Active Directory";
			}
		}

		/// <summary>
		/// Collects the information into the given archive.
		/// </summary>
		protected override void InternalCollectInto(IArchive archive)
		{
			// The two boolean flags are passed as given; their meaning is defined by
			// DirectoryEntryFactory.
			var entryFactory = new DirectoryEntryFactory(Logger, false, true);
			var directoryPathResolver = new ActiveDirectoryPartitionResolver(entryFactory, Logger);
			// With no directory available, the collector writes nothing and raises no error.
			if (!directoryPathResolver.IsActiveDirectoryAvailable)
			{
				return;
			}
			var activeDirectoryConfiguration = new ADC.ActiveDirectoryProductConfiguration(directoryPathResolver, entryFactory);
			foreach (ADC.SubsetInActiveDirectoryData subsetInActiveDirectoryData in activeDirectoryConfiguration.GetAllStoredData())
			{
				// Subset names may hold path separators, which become nested folders under the
				// archive folder.
				archive.AddFile(Path.Combine(_subsetsFolderNameInArchive, subsetInActiveDirectoryData.Name + ".config"),
					XmlHelper.ConvertToFormattedXml(subsetInActiveDirectoryData.UnicodeData).ConvertToStream(null));
				Logger.WriteInformation($"Added subset {subsetInActiveDirectoryData}");
			}
		}
	}
}
