/*
 * Builds the service-side modifier for a big-list subset. The storage chooser decides between
 * local subset storage and an Active Directory container. Each factory method captures this
 * instance's dependencies. Whichever modifier is chosen, it is wrapped in a change notifier that
 * uses the shared event raiser. Local storage uses the simple storage factory, the default subsets
 * provider and audit data. Active Directory storage uses the directory entry factory, the subset
 * serializer provider, the access rights setter and audit data, plus a container obtained for the
 * chosen path.
 */
using Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Configuration.SecurityForExchange;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration.BigListStorage
{
	public sealed class ServiceSideBigListSubsetModifierFactory : IServiceSideBigListSubsetModifierFactory
	{
		public ServiceSideBigListSubsetModifierFactory(
			IDirectoryEntryFactory directoryEntryFactory,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
			ISubsetStorageFactory simpleSubsetStorageFactory,
			ISubsetActiveDirectoryAccessRightsSetter subsetActiveDirectoryAccessRightsSetter,
			IBigListStorageChooser bigListStorageChooser,
			IActiveDirectorySubsetContainersManager activeDirectorySubsetContainersManager,
			ISubsetsProvider defaultSubsetsProvider,
			ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser,
			IAuditDataProvider auditDataProvider)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
			_simpleSubsetStorageFactory = simpleSubsetStorageFactory;
			_subsetActiveDirectoryAccessRightsSetter = subsetActiveDirectoryAccessRightsSetter;
			_bigListStorageChooser = bigListStorageChooser;
			_activeDirectorySubsetContainersManager = activeDirectorySubsetContainersManager;
			_defaultSubsetsProvider = defaultSubsetsProvider;
			_subsetUpdatedEventRaiser = subsetUpdatedEventRaiser;
			_auditDataProvider = auditDataProvider;
		}

		public IServiceSideBigListSubsetModifier<TBigListItem> Create<TBigListSubset, TBigListItem>()
			where TBigListSubset : class, IBigListSubset<TBigListItem>
			where TBigListItem : class, IIdentifiable
		{
			// The subset type is passed so the chooser can put its name into the container path.
			// The lambdas defer construction, so only the storage the chooser selects is ever
			// created. For an Active Directory choice, that is also when its container is fetched
			// or created.
			IServiceSideBigListSubsetModifier<TBigListItem> subsetModifier = _bigListStorageChooser.ChooseStorageForBigListSubset(
				typeof(TBigListSubset),
				() => CreateSimpleBigListSubsetStorageModifier<TBigListSubset, TBigListItem>(), 
				activeDirectorySubsetContainerAdPath => CreateActiveDirectoryBigListSubsetStorageModifier<TBigListSubset, TBigListItem>(activeDirectorySubsetContainerAdPath));
			// Every modifier returned is wrapped, so callers always get change notification on top
			// of the chosen storage. They never receive the raw storage modifier.
			return new BigListSubsetChangeNotifier<TBigListSubset, TBigListItem>(subsetModifier, _subsetUpdatedEventRaiser);
		}

		private IServiceSideBigListSubsetModifier<TBigListItem> CreateSimpleBigListSubsetStorageModifier<TBigListSubset, TBigListItem>()
			where TBigListSubset : class, IBigListSubset<TBigListItem>
			where TBigListItem : class, IIdentifiable
		{
			return new SimpleBigListSubsetStorageModifier<TBigListSubset, TBigListItem>(_simpleSubsetStorageFactory, _defaultSubsetsProvider, _auditDataProvider);
		}

		private IServiceSideBigListSubsetModifier<TBigListItem> CreateActiveDirectoryBigListSubsetStorageModifier<TBigListSubset, TBigListItem>(ProductAdPath subsetContainerPath)
			where TBigListSubset : class, IBigListSubset<TBigListItem>
			where TBigListItem : class, IIdentifiable
		{
			// The container is fetched or created when the modifier is built, not when it is first
			// used. Building an Active Directory modifier can therefore create a directory
			// container as a side effect.
			return new ActiveDirectoryBigListSubsetStorageModifier<TBigListSubset, TBigListItem>(
				_directoryEntryFactory, 
				_activeDirectorySubsetContainersManager.GetOrCreateSubsetContainer(subsetContainerPath), 
				_xmlSubsetSerializerProvider, 
				_subsetActiveDirectoryAccessRightsSetter,
				_auditDataProvider);
		}

		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
		private readonly ISubsetStorageFactory _simpleSubsetStorageFactory;
		private readonly ISubsetActiveDirectoryAccessRightsSetter _subsetActiveDirectoryAccessRightsSetter;
		private readonly IBigListStorageChooser _bigListStorageChooser;
		private readonly IActiveDirectorySubsetContainersManager _activeDirectorySubsetContainersManager;
		private readonly ISubsetsProvider _defaultSubsetsProvider;
		private readonly ISubsetUpdatedEventRaiser _subsetUpdatedEventRaiser;
		private readonly IAuditDataProvider _auditDataProvider;
	}
}
