/*
 * Resets one configuration subset, named by its type name, to the defaults built by a
 * default-subset provider. The name is resolved to a type, a default instance is built and the
 * stored instance is loaded. That type's serializer compares the two, and the default is saved
 * only when they differ, so an unchanged subset is not rewritten. When protection is to be kept,
 * both instances first go through an ad hoc adjustment step.
 */
using Configuration.SecurityForExchange.DefaultValues;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.ClientHolder.Interfaces;
using Enterprise.Configuration.Storage;
using Enterprise.Common.XmlSerialization;
using System;

namespace Common.Configuration.DefaultValues
{
    public sealed class ResetterSubsetToDefaultValues : IResetterSubsetToDefaultValues
    {
        readonly IDefaultSubsetProvider _defaultSubsetProvider;
        readonly IConfigurationManager _configurationManager;
        readonly IXmlSubsetSerializerProvider _subsetSerializerProvider;

        public ResetterSubsetToDefaultValues(
            IDefaultSubsetProvider defaultSubsetProvider,
            IConfigurationManager configurationManager,
            IXmlSubsetSerializerProvider subsetSerializerProvider)
        {
            _configurationManager = configurationManager;
            _subsetSerializerProvider = subsetSerializerProvider;
            _defaultSubsetProvider = defaultSubsetProvider;
        }

        public void ResetSubsetToDefaultValues(string subsetInterfaceTypeName, bool keepProtectionEnabled)
        {
            // Because throwOnError is true, a name that cannot be resolved throws here instead of
            // yielding null, so nothing is loaded or saved for it.
            var subsetInterfaceType = Type.GetType(subsetInterfaceTypeName, throwOnError: true);
            // A null default counts as a broken contract and throws, so a null is never compared
            // or saved.
            var defaultSubset = Guard.GetNotNull(
                _defaultSubsetProvider.CreateDefaultSubset(subsetInterfaceType),
                () => new ContractViolationException("_defaultSubsetProvider.CreateDefaultSubset should always return a non-null reference."));

            var loadedSubset = _configurationManager.Load(subsetInterfaceType);

            // Equality is judged by the type's serializer, not by reference or Equals, so two
            // separately built instances can still compare equal.
            if (!_subsetSerializerProvider.CreateSubsetSerializer(subsetInterfaceType).AreEqual(defaultSubset, loadedSubset))
            {
                if (keepProtectionEnabled)
                {
                    // Reached only when the instances differ and the caller asked to keep
                    // protection; the default instance passed here is the one saved next.
                    ResettingSubsetsAdhocDefaultValuesWorkaround.AdjustSubsetIfNeeded(loadedSubset, defaultSubset);
                }

                _configurationManager.Save(defaultSubset);
            }
        }
    }
}
