using Common.Configuration.BigListStorage;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Persistence;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Parameters used by big list active directory storage
	/// </summary>
	public sealed class ActiveDirectoryBigListSubsetStorageParameters
	{
		/// <summary>
		/// Reaches the storage through its DirectoryEntryFactory property, which it uses to check
		/// that the container exists and to open it.
		/// </summary>
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		/// <summary>
		/// The storage casts this to IObjectCreator to create empty list subsets, so the instance
		/// must implement that interface as well.
		/// </summary>
		private readonly ISubsetTypeManager _subsetTypeManager;
		/// <summary>
		/// Read lazily by the storage on its first save instead of at construction.
		/// </summary>
		private readonly IServiceSideBigListSubsetModifierFactory _bigListSubsetModifierFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryBigListSubsetStorageParameters"/> class.
		/// </summary>
		/// <param name="directoryEntryFactory">directory entry factory</param>
		/// <param name="subsetTypeManager">subset type manager</param>
		/// <param name="bigListSubsetModifierFactory">big list modifier</param>
		public ActiveDirectoryBigListSubsetStorageParameters(
			IDirectoryEntryFactory directoryEntryFactory,
			ISubsetTypeManager subsetTypeManager,
			IServiceSideBigListSubsetModifierFactory bigListSubsetModifierFactory)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_subsetTypeManager = subsetTypeManager;
			_bigListSubsetModifierFactory = bigListSubsetModifierFactory;
		}

		/// <summary>
		/// directory entry factory
		/// </summary>
		public IDirectoryEntryFactory DirectoryEntryFactory
		{
			get { return _directoryEntryFactory; }
		}

		/// <summary>
		/// subset type manager
		/// </summary>
		public ISubsetTypeManager SubsetTypeManager
		{
			get { return _subsetTypeManager; }
		}

		/// <summary>
		/// big list modifier
		/// </summary>
		public IServiceSideBigListSubsetModifierFactory BigListSubsetModifierFactory
		{
			get { return _bigListSubsetModifierFactory; }
		}
	}
}
