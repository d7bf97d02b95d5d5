using System;
using Enterprise.Common.LiteContainer;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Persistence
{
	/// <summary>
	/// Registrations of objects whose subset properties follow the stored settings.
	/// </summary>
	public static class ContainerUtilities
	{
		/// <summary>
		/// Registers the object made by <paramref name="createObject"/> with a <see cref="PersistenceManager{T}"/>
		/// that <paramref name="configurePersistenceManager"/> gives its persisted properties. Both are made on the
		/// first request and disposed with the container.
		/// </summary>
		public static Func<TInterface> RegisterSingletonWithPersistenceManager<TInterface, TClass>(
			ILiteContainerContentManager container,
			Func<ISubsetTypeManager> subsetTypeManager,
			Func<IObjectCreator> objectCreator,
			Func<IConfigurationLoader> configurationLoader,
			Func<IAfterSubsetUpdatedEventSource> subsetUpdatedEventSource,
			Func<TClass> createObject,
			Action<IInitializedPersistenceManagerConfigurator, TClass> configurePersistenceManager)
			where TClass : TInterface
		{
			Func<PersistenceManager<TClass>> persistenceManager = container.RegisterSingleton(() =>
			{
				var manager = new PersistenceManager<TClass>(createObject(), subsetTypeManager(), objectCreator(), configurationLoader(), subsetUpdatedEventSource());
				configurePersistenceManager(manager, manager.PersistedObject);
				return manager;
			});
			return container.RegisterSingleton<TInterface>(() => persistenceManager().PersistedObject);
		}
	}
}
