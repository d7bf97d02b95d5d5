/*
 * Builds the name for a settings type's subset. It uses the type's simple name, and adds a
 * major.minor version suffix only when the subset has the product-version-specific trait.
 */
using System;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.SubsetsInformation
{
    public sealed class SubsetNameGetter : ISubsetNameGetter
    {
        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
        private readonly string _subsetNameVersionSuffix;

        public SubsetNameGetter(ISubsetDescriptionProvider subsetDescriptionProvider, Version version)
        {
            _subsetNameVersionSuffix = string.Format("_{0}.{1}", version.Major, version.Minor);
            _subsetDescriptionProvider = subsetDescriptionProvider;
        }

        public string GetSubsetName(Type settingsType)
        {
            if (TraitsHelper.SubsetHasTrait<Traits.ProductVersionSpecificSubsetTrait>(_subsetDescriptionProvider, settingsType) == false)
            {
                return settingsType.Name;
            }

            return settingsType.Name + _subsetNameVersionSuffix;
        }
    }
}
