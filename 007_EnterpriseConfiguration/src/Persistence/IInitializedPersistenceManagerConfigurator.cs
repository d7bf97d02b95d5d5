using System;
using System.Linq.Expressions;

namespace Enterprise.Configuration.Persistence
{
	/// <summary>
	/// Names the properties of an object that hold subsets: each is given the stored subset and given it again
	/// whenever that subset is updated.
	/// </summary>
	public interface IInitializedPersistenceManagerConfigurator
	{
		/// <summary>
		/// <paramref name="property"/> reads the property, for example () => listener.LoggerFolderSettingsSubset.
		/// An optional property whose subset cannot be loaded keeps its value; for a required one the loading
		/// error goes on to the caller.
		/// </summary>
		IInitializedPersistenceManagerConfigurator AddPersistedProperty<TSubset>(Expression<Func<TSubset>> property, bool isOptional);
	}
}
