/*
 * Decorates a subset storage so that each save is followed by a permission update. The subclass
 * computes that update from the new settings and the previously stored ones. Loads pass straight
 * through to the wrapped storage.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public abstract class ProfileListSubsetStorageBase : ISubsetStorage
	{
		private readonly ISubsetStorage _wrappedSubsetStorage;
		protected readonly IComponentLogger Logger;

		public abstract Type SettingsType { get; }

		protected ProfileListSubsetStorageBase(
			ISubsetStorage wrappedSubsetStorage,
			IComponentLogger logger)
		{
			_wrappedSubsetStorage = wrappedSubsetStorage;
			Logger = logger;
		}

		public SubsetLoadingResult Load()
		{
			Logger.WriteVerbose("Loaded in " + GetType().Name);
			return _wrappedSubsetStorage.Load();
		}

		public void Save(object settings)
		{
			// The old settings must be read before the save overwrites them, or subclasses could
			// not tell what changed.
			SubsetLoadingResult oldSettings = _wrappedSubsetStorage.Load();

			_wrappedSubsetStorage.Save(settings);

			try
			{
				ModifyPermissions(settings, oldSettings);
			}
			catch (Exception exception)
			{
				// A permission failure is logged and swallowed, so the new settings stay saved
				// even when their permissions were not applied.
				Logger.WriteException(exception);
			}

			Logger.WriteVerbose("Saved in " + GetType().Name);
		}

		protected abstract void ModifyPermissions(object settings, SubsetLoadingResult oldSettings);
	}
}
