/*
 * Checks how licensing status is read, refreshed, localized and shown. The wrappers under test are
 * fed in-memory implementations of the provider and refresher interfaces, so only the wrapper's
 * own logic decides each result. The private helpers build status objects with absent or
 * commercial keys, so each test changes only the fields it asserts on. The localized texts
 * asserted here expect TestStrings to answer each resource id with "text of " followed by that id.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel;
using Xunit;
using PelnelixLicenseKeyInfo = Enterprise.Pelnelix.Interfaces.Licensing.LicenseKeyInfo;
using PelnelixLicensingStatusInfo = Enterprise.Pelnelix.Interfaces.Licensing.LicensingStatusInfo;
using LicenseKeyInfo = Enterprise.Common.Licensing.LicenseKeyInfo;
using LicenseKeyType = Enterprise.Common.Licensing.LicenseKeyType;
using LicenseOperationStatusCode = Enterprise.Common.Licensing.LicenseOperationStatusCode;
using LicensingStatusInfo = Enterprise.Common.Licensing.LicensingStatusInfo;

namespace Security.Tests
{
    /// <summary>
    /// The licensing status as the product's modules read it: functional or not, why, and at what level.
    /// </summary>
    public sealed class LicensingTests
    {
        /// <summary>
        /// Rows: IsValid is true only when the status is functional and the reason is Valid, so
        /// functional but Expired gives false. The provider returns both flags unchanged.
        /// </summary>
        [Theory]
        [InlineData(true, InvalidityReason.Valid, true)]
        [InlineData(true, InvalidityReason.Expired, false)]
        [InlineData(false, InvalidityReason.Valid, false)]
        [InlineData(false, InvalidityReason.NoLicenseKey, false)]
        public void FunctionalStatusComesFromTheCurrentStatusAndValidityNeedsBothFunctionAndValidReason(bool isFunctional, InvalidityReason reason, bool isValid)
        {
            var status = Status(isFunctional, reason);
            // The provider gets no status of its own; everything it reports comes from the
            // StatusProvider it wraps.
            var provider = new LicensingFunctionalStatusProvider(new StatusProvider(status));

            Assert.Equal(isFunctional, provider.IsLicenseFunctional);
            Assert.Equal(reason, provider.InvalidityReason);
            // IsValid is read from the status object itself, not from the provider.
            Assert.Equal(isValid, status.IsValid);
        }

        [Fact]
        public void FunctionalStatusFollowsARefreshOfTheStatus()
        {
            var statusProvider = new StatusProvider(Status(true, InvalidityReason.Valid));
            var provider = new LicensingFunctionalStatusProvider(statusProvider);
            Assert.True(provider.IsLicenseFunctional);

            // The status is swapped after the provider was built, so the provider must read its
            // source on each access rather than keep what it saw at construction.
            statusProvider.Status = Status(false, InvalidityReason.BlackListed);

            Assert.False(provider.IsLicenseFunctional);
            Assert.Equal(InvalidityReason.BlackListed, provider.InvalidityReason);
        }

        [Fact]
        public void AggregatedRefreshRefreshesBaseThenDlpAndStopsWhenBaseFails()
        {
            var calls = new List<string>();
            // Each Refresher records its name when called, so the list shows the order in which
            // the aggregate calls them.
            new AggregatedLicensingStatusRefresher(new Refresher("base", calls), new Refresher("dlp", calls)).RefreshLicensingStatus();
            Assert.Equal(new[] { "base", "dlp" }, calls);

            calls.Clear();
            // When base throws, the exception reaches the caller and dlp is never called, so the
            // list holds only "base".
            var failing = new AggregatedLicensingStatusRefresher(new Refresher("base", calls, fail: true), new Refresher("dlp", calls));
            Assert.Throws<InvalidOperationException>(() => failing.RefreshLicensingStatus());
            Assert.Equal(new[] { "base" }, calls);
        }

        [Fact]
        public void KeyInfoRejectsANegativeCountAndTheDefaultIsAnAbsentKeyWithResourceTexts()
        {
            // A count of -1 is refused. Count 0 passes, as the Key helper below relies on.
            Assert.Throws<InvalidOperationException>(() => new LicenseKeyInfo(LicenseKeyType.Commercial, DateTime.Today, "owner", -1, "1", true));

            // The default key is built from resources: type Absent, date MinValue, count 0, not
            // existing, with owner and number taken from resource texts.
            var absent = LicenseKeyInfo.CreateDefaultValue(new TestStrings());

            Assert.Equal(LicenseKeyType.Absent, absent.Type);
            Assert.Equal(DateTime.MinValue, absent.LicenseExpirationDate);
            Assert.Equal(0, absent.LicensesCount);
            Assert.False(absent.IsExists);
            Assert.Equal("text of Licensing_EmptyLicenseOwner", absent.Owner);
            Assert.Equal("text of Licensing_EmptyLicenseNumber", absent.Number);
        }

        [Fact]
        public void KeyTypesAndOperationCodesShowTheTextsOfTheirLocalizationIdsAndAreFoundBackFromThem()
        {
            var resources = new TestStrings();

            // Each enum value is shown as the resource text of the localization id tied to it.
            Assert.Equal("text of Licensing_KeyTypeTrial", EnumValueLocalizer.GetLocalizedValue(LicenseKeyType.Trial, resources));
            Assert.Equal("text of Licensing_KeyIsForDlpSubsystemNotBase",
                EnumValueLocalizer.GetLocalizedValue(LicenseOperationStatusCode.KeyIsForDlpSubsystemNotBase, resources));
            // A null value gives the caller's fallback text instead of a lookup.
            Assert.Equal("none", EnumValueLocalizer.GetLocalizedValue<LicenseKeyType>(null, resources, "none"));
            // The reverse lookup turns a localized text back into its enum value.
            Assert.Equal(LicenseKeyType.Absent,
                new EnumValueAttributeBasedValueLocalizer<LicenseKeyType>(resources).GetEnumValueFromLocalizedString("text of Licensing_KeyTypeAbsent"));
        }

        /// <summary>
        /// Truth table: functional with updates gives Full, functional alone gives
        /// FunctionWithoutUpdates, updates alone gives OnlyUpdates, neither gives NoFeatures.
        /// </summary>
        [Theory]
        [InlineData(true, true, FunctionalityLevel.FullFunctionality)]
        [InlineData(true, false, FunctionalityLevel.FunctionWithoutUpdates)]
        [InlineData(false, true, FunctionalityLevel.OnlyUpdates)]
        [InlineData(false, false, FunctionalityLevel.NoFeatures)]
        public void PelnelixStatusDerivesItsLevelFromFunctionAndUpdates(bool isFunctional, bool isUpdateAllowed, FunctionalityLevel level)
        {
            // No level is passed in; the constructor must derive it from the last two flags.
            var status = new PelnelixLicensingStatusInfo(PelnelixLicenseKeyInfo.Absent, PelnelixLicenseKeyInfo.Absent,
                DateTime.MinValue, DateTime.MinValue, 0, 0, InvalidityReason.Valid, isFunctional, isUpdateAllowed);

            Assert.Equal(level, status.FunctionalityLevel);
            // The shared NoLicense status sits at the lowest level.
            Assert.Equal(FunctionalityLevel.NoFeatures, PelnelixLicensingStatusInfo.NoLicense.FunctionalityLevel);
        }

        /// <summary>
        /// The third row shows the base additional key alone is not enough: without the DLP first
        /// key nothing is offered.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void TheDlpAdditionalKeyIsOfferedOnlyWithTheDlpFirstKeyAndTheBaseAdditionalKey(bool dlpFirstKey, bool baseAdditionalKey, bool offered)
        {
            var updates = new List<string>();
            // The base model has no parent, while the DLP model gets the base model as its last
            // argument. Each callback records which model ran its update.
            var baseLicensing = new DlpLicensingViewModel(new TestStrings(), () => updates.Add("base"), null, null);
            var dlpLicensing = new DlpLicensingViewModel(new TestStrings(), () => updates.Add("dlp"), null, baseLicensing);
            // Before any update, the DLP model shows an absent key and offers nothing.
            Assert.False(dlpLicensing.ActiveLicense.IsExists);
            Assert.False(dlpLicensing.IsAdditionalKeyChangeable);

            // Base is updated first, so the DLP model can see the base additional key when its own
            // update runs. Each update calls its own callback once, which gives the order base
            // then dlp.
            baseLicensing.UpdateLicensingStatus(KeysStatus(true, baseAdditionalKey));
            dlpLicensing.UpdateLicensingStatus(KeysStatus(dlpFirstKey, false));

            Assert.Equal(offered, dlpLicensing.IsAdditionalKeyChangeable);
            Assert.Equal(dlpFirstKey, dlpLicensing.ActiveLicense.IsExists);
            Assert.Equal(new[] { "base", "dlp" }, updates);
        }

        /// <summary>
        /// activeKeyExists also sets the functional flag (third argument). The level stays at
        /// NoFeatures, because these tests look only at keys.
        /// </summary>
        private static LicensingStatusInfo KeysStatus(bool activeKeyExists, bool additionalKeyExists)
        {
            return new LicensingStatusInfo(Key(activeKeyExists), Key(additionalKeyExists), activeKeyExists, false, DateTime.MinValue, 0,
                InvalidityReason.Valid, FunctionalityLevel.NoFeatures);
        }

        private static LicenseKeyInfo Key(bool exists)
        {
            // exists picks Commercial or Absent, and count 0 passes the key's non-negative check.
            return new LicenseKeyInfo(exists ? LicenseKeyType.Commercial : LicenseKeyType.Absent, DateTime.MinValue, "", 0, "", exists);
        }

        private static LicensingStatusInfo Status(bool isFunctional, InvalidityReason reason)
        {
            // The same default absent key fills both the active and the additional slot.
            var key = LicenseKeyInfo.CreateDefaultValue(new TestStrings());
            return new LicensingStatusInfo(key, key, isFunctional, false, DateTime.MinValue, 0, reason, FunctionalityLevel.NoFeatures);
        }

        /// <summary>
        /// Status is settable so a test can change what the provider returns. Only
        /// GetLicensingStatusInfo answers; a call to the second getter fails the test with
        /// NotSupportedException.
        /// </summary>
        private sealed class StatusProvider : ILicensingStatusProvider
        {
            public StatusProvider(LicensingStatusInfo status)
            {
                Status = status;
            }

            public LicensingStatusInfo Status { get; set; }

            public LicensingStatusInfo GetLicensingStatusInfo() => Status;

            public LicensingStatusInfo2 GetLicensingStatusInfo2() => throw new NotSupportedException();
        }

        private sealed class Refresher : ILicensingStatusRefresher
        {
            private readonly string _name;
            private readonly List<string> _calls;
            private readonly bool _fail;

            public Refresher(string name, List<string> calls, bool fail = false)
            {
                _name = name;
                _calls = calls;
                _fail = fail;
            }

            public void RefreshLicensingStatus()
            {
                // The name is recorded before throwing, so a failing refresher still shows up in
                // the call list.
                _calls.Add(_name);
                if (_fail)
                {
                    throw new InvalidOperationException(_name);
                }
            }
        }
    }
}
