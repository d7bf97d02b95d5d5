using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Persistence
{
	/// <summary>
	/// Keeps the subset properties of one object in step with the stored subsets: each property gets a copy of its
	/// subset when it is added and a fresh copy after every update of that subset, until the manager is disposed.
	/// </summary>
	public sealed class PersistenceManager<T> : IInitializedPersistenceManagerConfigurator, IDisposable
	{
		private readonly ISubsetTypeManager _subsetTypeManager;
		private readonly IObjectCreator _objectCreator;
		private readonly IConfigurationLoader _configurationLoader;
		private readonly IAfterSubsetUpdatedEventSource _subsetUpdatedEventSource;
		private readonly List<ISubsetUpdatingSubscription> _subscriptions = new List<ISubsetUpdatingSubscription>();

		public PersistenceManager(T persistedObject, ISubsetTypeManager subsetTypeManager, IObjectCreator objectCreator, IConfigurationLoader configurationLoader, IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)
		{
			PersistedObject = persistedObject;
			_subsetTypeManager = subsetTypeManager;
			_objectCreator = objectCreator;
			_configurationLoader = configurationLoader;
			_subsetUpdatedEventSource = subsetUpdatedEventSource;
		}

		public T PersistedObject { get; private set; }

		public IInitializedPersistenceManagerConfigurator AddPersistedProperty<TSubset>(Expression<Func<TSubset>> property, bool isOptional)
		{
			var propertyExpression = (MemberExpression)property.Body;
			var propertyInfo = (PropertyInfo)propertyExpression.Member;
			object owner = Expression.Lambda<Func<object>>(Expression.Convert(propertyExpression.Expression, typeof(object))).Compile()();
			Type subsetInterface = _subsetTypeManager.GetImplementedInterface(typeof(TSubset));

			Action assignSubset = () => AssignSubset<TSubset>(owner, propertyInfo, subsetInterface, isOptional);
			assignSubset();
			lock (_subscriptions)
			{
				_subscriptions.Add(_subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(subsetInterface, assignSubset));
			}
			return this;
		}

		public void Dispose()
		{
			lock (_subscriptions)
			{
				_subscriptions.ForEach(subscription => subscription.Dispose());
				_subscriptions.Clear();
			}
		}

		private void AssignSubset<TSubset>(object owner, PropertyInfo propertyInfo, Type subsetInterface, bool isOptional)
		{
			object subset;
			try
			{
				subset = _configurationLoader.Load(subsetInterface);
			}
			catch (Exception) when (isOptional)
			{
				return;
			}

			// A copy, so the object never shares a subset with the loader's cache.
			propertyInfo.SetValue(owner, _objectCreator.CloneObject((TSubset)subset));
		}
	}
}
