using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// A storage of a subset that is not stored: each load builds it anew, and it cannot be saved.
	/// </summary>
	/// <typeparam name="TSubset">The subset interface.</typeparam>
	public abstract class ReadonlyOnTheFlyConstructingSubsetStorage<TSubset> : ISubsetStorage
	{
		protected ReadonlyOnTheFlyConstructingSubsetStorage(IObjectCreator objectCreator)
		{
			ObjectCreator = objectCreator;
		}

		public Type SettingsType
		{
			get { return typeof(TSubset); }
		}

		protected IObjectCreator ObjectCreator { get; }

		public SubsetLoadingResult Load()
		{
			var subset = ObjectCreator.CreateObject<TSubset>();
			ConstructSubset(subset);
			return new SubsetLoadingResult(subset);
		}

		/// <summary>
		/// The subset is built on each load, so saving is never supported.
		/// </summary>
		public void Save(object settings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Fills a new subset.
		/// </summary>
		protected abstract void ConstructSubset(TSubset subset);
	}
}
