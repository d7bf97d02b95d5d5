/*
 * Checks ResetterSubsetToDefaultValues against a Defaults and a Manager built on one
 * SubsetTypeManager. The Manager records every subset it is asked to save in Saved. A test stores
 * a subset with its protection turned on, clears that record so the reset's own save is the only
 * one left, and then reads the protection flag back from that save by reflection.
 */
using System;
using Common.Configuration.DefaultValues;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antivirus;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Xunit;
using static Security.Tests.UpgradeTestSubsets;

namespace Security.Tests
{
    /// <summary>
    /// Resetting a subset to its defaults: nothing is saved when the stored subset is the defaults; a reset that keeps
    /// protection enabled leaves a protection on that was on (transport and mailbox anti-virus, antispam).
    /// </summary>
    public sealed class ResetterSubsetToDefaultValuesTests
    {
        /// <summary>
        /// Shared by the defaults and the serializer provider, so both work with the same subset
        /// types.
        /// </summary>
        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly Defaults _defaults;
        private readonly Manager _manager;
        private readonly ResetterSubsetToDefaultValues _resetter;

        public ResetterSubsetToDefaultValuesTests()
        {
            _defaults = new Defaults(_typeManager);
            _manager = new Manager(_defaults);
            // Serializers come from the StoredSerializers provider, and the wrappers around it add
            // nullable-type support and caching.
            var xmlSerializers = new XmlSerializersCache(new NullableTypesSupportingXmlSerializersProvider(new StoredXmlSerializersProvider("StoredSerializers")));
            _resetter = new ResetterSubsetToDefaultValues(_defaults, _manager, new XmlSubsetSerializerProvider(_typeManager, xmlSerializers));
        }

        [Theory]
        [InlineData(typeof(ITransportAntivirusGeneralSettings), "ProtectionEnabled", true, true)]
        [InlineData(typeof(ITransportAntivirusGeneralSettings), "ProtectionEnabled", false, false)]
        [InlineData(typeof(IVsapiScanningSettings2), "Enabled", true, true)]
        [InlineData(typeof(IAntispamGeneralSettings), "ProtectionEnabled", true, true)]
        public void AResetSavesTheDefaultsKeepingAProtectionOnWhenAsked(Type subsetType, string protection, bool keepProtectionEnabled, bool expected)
        {
            var stored = _defaults.CreateDefaultSubset(subsetType);
            // The protection property is named in the test data, so reflection switches it on
            // whatever the subset type.
            subsetType.GetProperty(protection).SetValue(stored, true);
            _manager.Save(stored);
            // Saved is cleared so that the stored setup is not counted as the reset's save.
            _manager.Saved.Clear();

            // With keepProtectionEnabled false, the saved flag in the second case comes back
            // false.
            _resetter.ResetSubsetToDefaultValues(subsetType, keepProtectionEnabled);

            // Exactly one save: the reset writes the whole subset once.
            var saved = Assert.Single(_manager.Saved);
            Assert.Equal(expected, subsetType.GetProperty(protection).GetValue(saved));
        }

        [Fact]
        public void AStoredSubsetEqualToTheDefaultsIsNotSavedAgain()
        {
            // Nothing was stored beforehand, and this reset must leave Saved empty.
            _resetter.ResetSubsetToDefaultValues<ITransportAntivirusGeneralSettings>();

            Assert.Empty(_manager.Saved);
        }
    }
}
