/*
 * Loads a subset through storage created for its interface type, handing the storage a callback
 * that builds a default when needed. Defaults come from an aggregating handler that consults the
 * settable DefaultSubsetsProvider before a metadata-based provider, which accepts any type.
 */
using System;
using Enterprise.Common.Patterns;
using Enterprise.Configuration.ClientHolder.Interfaces;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;

namespace Enterprise.Configuration.Loader
{
	public sealed class SubsetInstantiator : ISubsetLoader, IDefaultSubsetProvider
	{
		public SubsetInstantiator(ISubsetTypeUnawareStorageFactory storageFactory, ISubsetTypeManager typeManager)
		{
			_storageFactory = storageFactory;
			_subsetTypeManager = typeManager;

			// Until a provider is assigned, the first handler in the chain declines everything.
			DefaultSubsetsProvider = new NoSubsetProvider();
		}


		public ISubsetsProvider DefaultSubsetsProvider { private get; set; }

		public Object LoadSubset(Type subsetInterfaceType)
		{
			var storage = _storageFactory.CreateSubsetStorage(subsetInterfaceType);

			return storage.Load(() => CreateDefaultSubset(subsetInterfaceType));
		}

		public Object CreateDefaultSubset(Type type)
		{
			// The handler chain is rebuilt on each call, so a provider assigned later is picked
			// up.
			return new FirstHandlingAggregatingHandler<Type, object>(
				                    DefaultSubsetsProvider,
				                    new MetadataBasedDefaultSubsetProvider(_subsetTypeManager)
				).Handle(type);
		}


		private readonly ISubsetTypeUnawareStorageFactory _storageFactory;
		private readonly ISubsetTypeManager _subsetTypeManager;
	}
}
