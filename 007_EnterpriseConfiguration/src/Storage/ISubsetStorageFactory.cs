using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Creates the storages of the subset types that it handles.
	/// </summary>
	public interface ISubsetStorageFactory : ISubsetTypeUnawareStorageFactory
	{
		bool CanHandleSubsetType(Type settingsType);
	}
}
