using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Creates the storage of a subset type that is known only at run time.
	/// </summary>
	public interface ISubsetTypeUnawareStorageFactory
	{
		ISubsetStorage CreateSubsetStorage(Type settingsType);
	}
}
