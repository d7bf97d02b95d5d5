using System;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.Resolvers
{
	/// <summary>This is Watchdog Subset Storage Factory Resolver implementation for edge</summary>
	public sealed class WatchdogOnEdgeSubsetStorageFactoryResolver : SubsetStorageFactoryResolverBase
	{
		private readonly IRegistryStorageFactory _registryStorageFactory;
		private readonly IEdgeSubsetStorageFactory _edgeFileStorageFactory;
		private readonly IGlobalListFileStorageFactory _globalListFileStorageFactory;
		private readonly ISpecifiedSubsetHandler _specifiedSubsetHandler;
		private readonly IExplicitStorageFactoryProvider _explicitStorageFactory;

		/// <summary>Initializes the Subset Storage Factory Resolver for Watchdog On Edge</summary>
		/// <param name="subsetDescriptionProvider">Provider of subset description that is used to determine type of storage</param>
		/// <param name="logger">Logger</param>
		/// <param name="registryStorageFactory">Registry Storage Factory</param>
		/// <param name="edgeFileStorageFactory">File Storage Factory</param>
		/// <param name="globalListFileStorageFactory">Global list file storage factory</param>
		/// <param name="specifiedSubsetHandler">Specified subset handler</param>
		/// <param name="explicitStorageFactory">Explicit storage factory</param>
		public WatchdogOnEdgeSubsetStorageFactoryResolver(
			ISubsetDescriptionProvider subsetDescriptionProvider,
			IComponentLogger logger,
			IRegistryStorageFactory registryStorageFactory,
			IEdgeSubsetStorageFactory edgeFileStorageFactory,
			IGlobalListFileStorageFactory globalListFileStorageFactory,
			ISpecifiedSubsetHandler specifiedSubsetHandler,
			IExplicitStorageFactoryProvider explicitStorageFactory)
			: base(subsetDescriptionProvider, logger)
		{
			_registryStorageFactory = registryStorageFactory;
			_edgeFileStorageFactory = edgeFileStorageFactory;
			_globalListFileStorageFactory = globalListFileStorageFactory;
			_specifiedSubsetHandler = specifiedSubsetHandler;
			_explicitStorageFactory = explicitStorageFactory;
		}

		///<inheritdoc cref="SubsetStorageFactoryResolverBase.TryInternalResolve"/>
		protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
		{
			// Handled types take precedence over every trait, so a type this handler accepts never
			// reaches explicit, registry or file storage even if it carries those traits.
			if (_specifiedSubsetHandler.CanHandle(subsetDescription.Type))
			{
				factory = _specifiedSubsetHandler.Handle(subsetDescription.Type);
				return true;
			}

			// Explicit storage wins over the registry trait, so a subset marked with both is
			// stored explicitly on edge.
			if (subsetDescription.HasTrait<ExplicitlyStoredSubsetTrait>())
			{
				factory = _explicitStorageFactory;
				return true;
			}

			if (subsetDescription.HasTrait<RegistryStoredSubsetTrait>())
			{
				factory = _registryStorageFactory;
				return true;
			}

			// Only global lists get their own file storage; every other subset falls through to
			// the edge file factory below.
			if (subsetDescription.HasTrait<SubsetsInformation.Traits.GlobalListSubsetTrait>())
			{
				factory = _globalListFileStorageFactory;
				return true;
			}

			// Catch-all: this resolver always returns true, so on edge nothing is left for the
			// base class to resolve further.
			factory = _edgeFileStorageFactory;
			return true;
		}
	}
}
