/*
 * Picks which earlier-version storage factory should serve a settings type, then has that factory
 * create the storage. Subsets without ProductVersionSpecificSubsetTrait go straight to the last
 * factory. Version-specific ones are probed from the last factory back to the first, loading each
 * until one reports the subset available, with the last factory as the fallback. The array must be
 * non-empty, because Last() throws InvalidOperationException on an empty sequence.
 */
using System;
using System.Linq;

using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;

namespace Common.Configuration.ConfigurationVersioning
{
	public class PreviousVersionSubsetStotageFactory : ISubsetStorageFactory, ISubsetTypeUnawareStorageFactory
	{
        readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
        readonly ISubsetStorageFactory[] _previousFactories;

        public PreviousVersionSubsetStotageFactory(ISubsetDescriptionProvider subsetDescriptionProvider, ISubsetStorageFactory[] previousFactories)
        {
            _subsetDescriptionProvider = subsetDescriptionProvider;
            _previousFactories = previousFactories;
        }

        public ISubsetStorage CreateSubsetStorage(Type settingsType)
		{
            var factory = SelectFactory(settingsType);
			// The chosen factory builds a fresh storage here; the storage loaded while probing is
			// not reused.
			return ((ISubsetTypeUnawareStorageFactory)factory).CreateSubsetStorage(settingsType);
		}

	    public bool CanHandleSubsetType(Type settingsType)
	    {
	        return true;
	    }

        private ISubsetStorageFactory SelectFactory(Type settingsType)
        {
            if (!TraitsHelper.SubsetHasTrait<ProductVersionSpecificSubsetTrait>(_subsetDescriptionProvider, settingsType))
            {
                return _previousFactories.Last();
            }

            // Reverse and Select are lazy, so FirstOrDefault stops loading at the first hit. With
            // factories [A, B, C] and the subset available only in B, C and B are loaded and A
            // never is.
            return _previousFactories
                       .Reverse()
                       .Select(factory => new { factory, result = ((ISubsetTypeUnawareStorageFactory)factory).CreateSubsetStorage(settingsType).Load() })
                       .FirstOrDefault(item => item.result.IsSubsetAvailable)
                       ?.factory ?? _previousFactories.Last();

        }
    }
}
