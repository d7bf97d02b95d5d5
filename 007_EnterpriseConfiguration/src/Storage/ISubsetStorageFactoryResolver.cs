using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Chooses the storage factory of a subset type.
	/// </summary>
	public interface ISubsetStorageFactoryResolver
	{
		ISubsetTypeUnawareStorageFactory Resolve(Type settingsType);
	}
}
