using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// The place where the subsets of one type are kept.
	/// </summary>
	public interface ISubsetStorage
	{
		SubsetLoadingResult Load();

		void Save(object settings);

		Type SettingsType { get; }
	}
}
