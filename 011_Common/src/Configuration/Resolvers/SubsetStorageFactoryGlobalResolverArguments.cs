using System;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;

namespace Common.Configuration.Resolvers
{
	/// <summary> Typed map of <see cref="SubsetStorageFactoryGlobalResolver"/> constructor parameters. </summary>
public sealed class SubsetStorageFactoryGlobalResolverArguments
{
	/// <param name="profileStatusProvider">Provider to get information about is settings in overridden profile.</param>
	/// <param name="overriddenProfileStorageFactory">Factory of storage for settings profile.</param>
	/// <param name="isOverridden">Routine that checks if subset is overridden in current profile.</param>
	/// <param name="fileStorageFactory">Factory of storage for global subsets.</param>
	/// <param name="isStubInstallation">True, if server is in stab installation mode, false if in regular mode.</param>
	/// <param name="activeDirectoryPathResolver">Resolver to conf path in AD.</param>
	/// <param name="explicitStorageFactory">Factory of explicit storage.</param>
	/// <param name="globalListFileStorageFactory">Factory of storage for global lists.</param>
	/// <param name="globalSubsetsActiveDirectoryStorageFactory">Factory for global subsets storages stored in AD.</param>
	/// <param name="profileConfigurationStorageFactory">Factory for configuration storage with profile settings.</param>
	/// <param name="activeDirectoryGlobalListConfigurationStorageFactory">Factory for global lists storages stored in AD.</param>
	/// <param name="overriddenFileStorageFactory">Factory for storages with overridden file global subsets.</param>
	/// <param name="activeDirectoryIdentifiableConfigurationStorageFactory">Factory for identifiable global subsets storages stored in AD.</param>
	/// <param name="securityOfficersStorageFactory">Storage factory for security officers certificates.</param>
	/// <param name="bigListSubsetStorageFactory">Storage factory for big lists.</param>
	public SubsetStorageFactoryGlobalResolverArguments(IServerProfileStatusProvider profileStatusProvider,
		bool isStubInstallation,
		IActiveDirectoryPartitionResolver activeDirectoryPathResolver,
		Func<Type, bool> isOverridden,
		IFileStorageFactory fileStorageFactory,
		IOverriddenProfileStorageFactory overriddenProfileStorageFactory,
		IExplicitStorageFactoryProvider explicitStorageFactory,
		IGlobalListFileStorageFactory globalListFileStorageFactory,
		ActiveDirectoryConfigurationStorage.IGlobalSubsetsActiveDirectoryStorageFactory globalSubsetsActiveDirectoryStorageFactory,
		ActiveDirectoryConfigurationStorage.IProfileStorageFactory profileConfigurationStorageFactory,
		ActiveDirectoryConfigurationStorage.IGlobalListStorageFactory activeDirectoryGlobalListConfigurationStorageFactory,
		IOverriddenFileStorageFactory overriddenFileStorageFactory,
		ActiveDirectoryConfigurationStorage.IActiveDirectoryIdentifiableConfigurationStorageFactory activeDirectoryIdentifiableConfigurationStorageFactory,
		ActiveDirectoryConfigurationStorage.ISecurityOfficersStorageFactory securityOfficersStorageFactory,
		BigListStorage.IBigListSubsetStorageFactory bigListSubsetStorageFactory)
	{
		// Every dependency is stored exactly as received, with no null checks or copying, so a
		// null argument only surfaces when the resolver that reads it reaches that branch.
		ProfileStatusProvider = profileStatusProvider;
		// Fixed for the lifetime of this object; a change of installation mode needs a new
		// arguments instance.
		IsStubInstallation = isStubInstallation;
		ActiveDirectoryPathResolver = activeDirectoryPathResolver;
		// Kept as a delegate rather than a result, so each call evaluates overrides against the
		// profile state at that moment.
		IsOverridden = isOverridden;
		// The same file factory is also used by the AD resolver for clustered subsets on
		// non-clustered servers and for file-stored subsets, so swapping it changes both paths.
		FileStorageFactory = fileStorageFactory;
		OverriddenProfileStorageFactory = overriddenProfileStorageFactory;
		ExplicitStorageFactory = explicitStorageFactory;
		GlobalListFileStorageFactory = globalListFileStorageFactory;
		GlobalSubsetsActiveDirectoryStorageFactory = globalSubsetsActiveDirectoryStorageFactory;
		ProfileConfigurationStorageFactory = profileConfigurationStorageFactory;
		ActiveDirectoryGlobalListConfigurationStorageFactory = activeDirectoryGlobalListConfigurationStorageFactory;
		OverriddenFileStorageFactory = overriddenFileStorageFactory;
		ActiveDirectoryIdentifiableConfigurationStorageFactory = activeDirectoryIdentifiableConfigurationStorageFactory;
		SecurityOfficersStorageFactory = securityOfficersStorageFactory;
		// The only dependency kept in an explicit readonly field rather than an auto-property with
		// a private setter; outside code sees the same read-only access either way.
		_bigListSubsetStorageFactory = bigListSubsetStorageFactory;
	}

	/// <summary> Provider to get information about is settings in overridden profile. </summary>
	public IServerProfileStatusProvider ProfileStatusProvider { get; private set; }
	
	/// <summary> True, if server is in stab installation mode, false if in regular mode. </summary>
	public bool IsStubInstallation { get; private set; }

	/// <summary> Resolver to conf path in AD. </summary>
	public IActiveDirectoryPartitionResolver ActiveDirectoryPathResolver { get; private set; }

	/// <summary> Routine that checks if subset is overridden in current profile. </summary>
	public Func<Type, bool> IsOverridden { get; private set; }

	/// <summary> Factory of storage for global subsets. </summary>
	public IFileStorageFactory FileStorageFactory { get; private set; }

	/// <summary> Factory of storage for settings profile. </summary>
	public IOverriddenProfileStorageFactory OverriddenProfileStorageFactory { get; private set; }

	/// <summary> Factory of explicit storage. </summary>
	public IExplicitStorageFactoryProvider ExplicitStorageFactory { get; private set; }

	/// <summary> Factory of storage for global lists. </summary>
	public IGlobalListFileStorageFactory GlobalListFileStorageFactory { get; private set; }

	/// <summary> Factory for global subsets storages stored in AD. </summary>
	public ActiveDirectoryConfigurationStorage.IGlobalSubsetsActiveDirectoryStorageFactory GlobalSubsetsActiveDirectoryStorageFactory { get; private set; }

	/// <summary> Factory for configuration storage with profile settings. </summary>
	public ActiveDirectoryConfigurationStorage.IProfileStorageFactory ProfileConfigurationStorageFactory { get; private set; }

	/// <summary> Factory for global lists storages stored in AD. </summary>
	public ActiveDirectoryConfigurationStorage.IGlobalListStorageFactory ActiveDirectoryGlobalListConfigurationStorageFactory { get; private set; }

	/// <summary> Factory for storages with overridden file global subsets. </summary>
	public IOverriddenFileStorageFactory OverriddenFileStorageFactory { get; private set; }

	/// <summary> Factory for identifiable global subsets storages stored in AD. </summary>
	public ActiveDirectoryConfigurationStorage.IActiveDirectoryIdentifiableConfigurationStorageFactory ActiveDirectoryIdentifiableConfigurationStorageFactory { get; private set; }

	/// <summary> Storage factory for security officers certificates. </summary>
	public ActiveDirectoryConfigurationStorage.ISecurityOfficersStorageFactory SecurityOfficersStorageFactory { get; private set; }

	/// <summary> Storage factory for big lists. </summary>
	public BigListStorage.IBigListSubsetStorageFactory BigListSubsetStorageFactory { get { return _bigListSubsetStorageFactory; } }

	/// <summary>
	/// Assigned only in the constructor, so the big-list factory cannot be replaced after
	/// construction.
	/// </summary>
	private readonly BigListStorage.IBigListSubsetStorageFactory _bigListSubsetStorageFactory;
}
}
