using System;
using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Gives the storage factory of the subset types that it is set up for.
	/// </summary>
	public interface ISpecifiedSubsetHandler
	{
		bool CanHandle(Type settingsType);

		ISubsetTypeUnawareStorageFactory Handle(Type settingsType);
	}
}
