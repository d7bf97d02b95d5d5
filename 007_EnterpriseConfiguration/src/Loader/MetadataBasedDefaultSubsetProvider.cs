/*
 * Provider that accepts every type: it asks the subset type manager for a new instance of the
 * requested type, applies SetDefaultValues to it and returns it.
 */
using System;
using Enterprise.Common.Patterns;
using Enterprise.Configuration.Persistence;

namespace Enterprise.Configuration.Loader
{
	public sealed class MetadataBasedDefaultSubsetProvider : HandlerBase<Type, object>, ISubsetsProvider
	{
		public MetadataBasedDefaultSubsetProvider(ISubsetTypeManager subsetTypeManager)
		{
			_typeManager = subsetTypeManager;
		}


		public override Boolean CanHandle(Type subsetType)
		{
			return true;
		}

		protected override Object GuardedHandle(Type subsetType)
		{
			var subset = _typeManager.CreateObject(subsetType);
			SubsetTypeManager.SetDefaultValues(subset, subsetType);

			return subset;
		}


		private readonly ISubsetTypeManager _typeManager;
	}
}
