using System;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Loads and saves subsets in the storages that the resolver chooses for their types; a subset that its storage
	/// does not hold loads with its default values.
	/// </summary>
	public sealed class StorageConfigurationManager : IConfigurationManager
	{
		public StorageConfigurationManager(ISubsetStorageFactoryResolver storageFactoryResolver, ISubsetTypeManager subsetTypeManager, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser)
		{
			_storageFactoryResolver = storageFactoryResolver;
			_subsetTypeManager = subsetTypeManager;
			_subsetUpdatedEventRaiser = subsetUpdatedEventRaiser;
		}

		public Object Load(Type subsetInterface)
		{
			return new SubsetInstantiator(_storageFactoryResolver.Resolve(subsetInterface), _subsetTypeManager).LoadSubset(subsetInterface);
		}

		/// <summary>
		/// The subset goes by the interface it implements; the updated event follows a completed save.
		/// </summary>
		public void Save(Object subset)
		{
			var subsetInterface = _subsetTypeManager.GetImplementedInterface(subset.GetType());

			_storageFactoryResolver.Resolve(subsetInterface).CreateSubsetStorage(subsetInterface).Save(subset);

			_subsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(subsetInterface);
		}

		private readonly ISubsetStorageFactoryResolver _storageFactoryResolver;
		private readonly ISubsetTypeManager _subsetTypeManager;
		private readonly ISubsetUpdatedEventRaiser _subsetUpdatedEventRaiser;
	}
}
