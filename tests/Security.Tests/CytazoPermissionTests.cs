/*
 * Checks when the cloud may be used. Three statistics permission checkers each take a factory for
 * an enabled-checker stub and answer per statistic id. The main agreement gates every group, each
 * checker allows at most the main group and its own, and answers stay fixed until
 * RefreshPermissions. Two static helpers decide UDS and antispam cloud detection from one Subsets
 * stub passed as every interface. A switcher re-evaluates on subset update events and pushes the
 * resulting state to the antispam engine.
 */
using System;
using System.Collections.Generic;
using Common.Cytazo;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.Cytazo;
using Configuration.SecurityForExchange.Licensing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Scanning.Antivirus;
using Enterprise.Scanning.Common.Cytazo;
using Exchange.Scanning.Antispam.Interop;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The cloud permission checks: statistics allowed by the agreement of their group, the cloud gates needing
    /// the agreement or cloud mode, the component's cloud option and a licence of full functionality, and the
    /// switchers turning the cloud off when the licence or the agreement no longer allows it.
    /// </summary>
    public sealed class CytazoPermissionTests
    {
        /// <summary>
        /// Statistic ids passed to IsStatisticAllowed. The tests treat the first three as the main,
        /// antivirus and antispam groups, and the last as belonging to no group.
        /// </summary>
        private const uint MainStatistic = 0x03FA577A;
        private const uint AntivirusStatistic = 0x15E6F227;
        private const uint AntispamStatistic = 0x0E2987B3;
        private const uint UnlistedStatistic = 0x12345678;

        [Fact]
        public void WithoutTheMainAgreementNoStatisticPasses()
        {
            // UDS is on, yet with the main statistics agreement off even the antivirus group is
            // refused.
            var checker = new AntivirusCytazoStatisticsPermissionChecker(() => new AntivirusEnabledChecker(false, true), new NullLogger());

            Assert.False(checker.IsStatisticAllowed(MainStatistic));
            Assert.False(checker.IsStatisticAllowed(AntivirusStatistic));
        }

        [Fact]
        public void TheMainAgreementAllowsOnlyTheMainGroup()
        {
            // This checker allows the main group alone. Other groups are refused even though UDS
            // is on.
            var checker = new RenviliaCytazoStatisticsPermissionChecker(() => new AntivirusEnabledChecker(true, true), new NullLogger());

            Assert.True(checker.IsStatisticAllowed(MainStatistic));
            Assert.False(checker.IsStatisticAllowed(AntivirusStatistic));
            Assert.False(checker.IsStatisticAllowed(AntispamStatistic));
            Assert.False(checker.IsStatisticAllowed(UnlistedStatistic));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AntivirusStatisticsFollowTheUdsSetting(bool isUdsEnabled)
        {
            // The antispam group is refused whatever the UDS flag, since it is not this checker's
            // group.
            var checker = new AntivirusCytazoStatisticsPermissionChecker(() => new AntivirusEnabledChecker(true, isUdsEnabled), new NullLogger());

            Assert.Equal(isUdsEnabled, checker.IsStatisticAllowed(AntivirusStatistic));
            Assert.False(checker.IsStatisticAllowed(AntispamStatistic));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AntispamStatisticsFollowDetectionByTheCloud(bool isDetectByCytazoEnabled)
        {
            // The stub always reports the main agreement on, so only the detection flag varies.
            var checker = new AntiphishingCytazoStatisticsPermissionChecker(() => new AntiphishingEnabledChecker(isDetectByCytazoEnabled), new NullLogger());

            Assert.Equal(isDetectByCytazoEnabled, checker.IsStatisticAllowed(AntispamStatistic));
            Assert.False(checker.IsStatisticAllowed(AntivirusStatistic));
        }

        [Fact]
        public void PermissionsChangeOnlyWhenRefreshed()
        {
            var enabledChecker = new AntivirusEnabledChecker(true, false);
            // The factory returns the same stub each time, so a refresh sees the changed flag.
            var checker = new RenviliaCytazoStatisticsPermissionChecker(() => enabledChecker, new NullLogger());

            // The first check after this still answers true. That shows the answers were read when
            // the checker was built, not on each check.
            enabledChecker.IsStatisticsEnabled = false;
            Assert.True(checker.IsStatisticAllowed(MainStatistic));

            checker.RefreshPermissions();
            Assert.False(checker.IsStatisticAllowed(MainStatistic));
        }

        [Theory]
        [InlineData(true, true, FunctionalityLevel.FullFunctionality, true)]
        [InlineData(false, true, FunctionalityLevel.FullFunctionality, false)]
        [InlineData(true, false, FunctionalityLevel.FullFunctionality, false)]
        [InlineData(true, true, FunctionalityLevel.FunctionWithoutUpdates, false)]
        [InlineData(true, true, FunctionalityLevel.OnlyUpdates, false)]
        [InlineData(true, true, FunctionalityLevel.NoFeatures, false)]
        public void UdsNeedsTheAgreementTheCloudOptionAndAFullLicence(bool agreementAccepted, bool useCloud, FunctionalityLevel level, bool expected)
        {
            var subsets = new Subsets { AgreementAccepted = agreementAccepted, UseCloud = useCloud, Level = level };

            // The same stub is passed for all three parameters. Each failing row turns off exactly
            // one of agreement, cloud option or full licence, and every level short of full
            // functionality refuses.
            Assert.Equal(expected, UdsEnabledChecker.UseUds(subsets, subsets, subsets));
        }

        [Theory]
        [InlineData(CytazoCloudType.PrivateMode, true, FunctionalityLevel.FullFunctionality, true)]
        [InlineData(CytazoCloudType.Off, true, FunctionalityLevel.FullFunctionality, false)]
        [InlineData(CytazoCloudType.PrivateMode, false, FunctionalityLevel.FullFunctionality, false)]
        [InlineData(CytazoCloudType.PrivateMode, true, FunctionalityLevel.FunctionWithoutUpdates, false)]
        [InlineData(CytazoCloudType.PrivateMode, true, FunctionalityLevel.NoFeatures, false)]
        public void AntispamDetectionByTheCloudNeedsACloudTheOptionAndAFullLicence(CytazoCloudType cloudType, bool useCloud, FunctionalityLevel level, bool expected)
        {
            // AgreementAccepted stays false in every row, yet the first row expects true, so
            // detection does not depend on the agreement. It needs a cloud type other than Off,
            // the cloud option and a full licence.
            var subsets = new Subsets { CytazoCloudType = cloudType, UseCloud = useCloud, Level = level };

            Assert.Equal(expected, AntispamCytazoConfigurationHelper.IsDetectByCytazoEnabled(subsets, subsets, subsets));
        }

        [Fact]
        public void TheSwitcherTurnsTheCloudOffWhenTheLicenceNoLongerGivesFullFunctionality()
        {
            var subsets = new Subsets { AgreementAccepted = true, Level = FunctionalityLevel.FullFunctionality };
            var events = new EventSource();
            var engine = new AntispamEngine();
            // UseCloud stays false throughout, so the true state below does not need the cloud
            // option.
            new AntispamCytazoOnOffSwitcher(() => engine, new Loader(subsets), events);

            // Trace: a full licence with the agreement gives true. The licence dropping to
            // FunctionWithoutUpdates gives false. The licence restored with the agreement
            // withdrawn, raised through the agreement type, still gives false.
            events.Raise(typeof(ILicensingStatusSubset));
            subsets.Level = FunctionalityLevel.FunctionWithoutUpdates;
            events.Raise(typeof(ILicensingStatusSubset));
            subsets.Level = FunctionalityLevel.FullFunctionality;
            subsets.AgreementAccepted = false;
            events.Raise(typeof(ICytazoAgreement5));

            Assert.Equal(new[] { true, false, false }, engine.States.ToArray());
        }

        private sealed class AntivirusEnabledChecker : IAntivirusCytazoStatisticsEnabledChecker
        {
            private readonly bool _isUdsEnabled;

            public AntivirusEnabledChecker(bool isStatisticsEnabled, bool isUdsEnabled)
            {
                IsStatisticsEnabled = isStatisticsEnabled;
                _isUdsEnabled = isUdsEnabled;
            }

            /// <summary>
            /// Settable so a test can change it after the checker has read it.
            /// </summary>
            public bool IsStatisticsEnabled { get; set; }

            public bool IsCytazoStatisticsEnabled() => IsStatisticsEnabled;

            public bool IsUdsEnabled() => _isUdsEnabled;
        }

        private sealed class AntiphishingEnabledChecker : IAntiphishingCytazoEnabledChecker
        {
            private readonly bool _isDetectByCytazoEnabled;

            public AntiphishingEnabledChecker(bool isDetectByCytazoEnabled) => _isDetectByCytazoEnabled = isDetectByCytazoEnabled;

            public bool IsCytazoStatisticsEnabled() => true;

            public bool IsDetectByCytazoEnabled() => _isDetectByCytazoEnabled;
        }

        /// <summary>
        /// One object stands in for every subset interface the code under test loads. Its explicit
        /// members map the agreement flag and the functionality level onto the short settable
        /// properties.
        /// </summary>
        private sealed class Subsets : ICytazoAgreement5, ICommonAntivirusSettings2, ILicensingStatusSubset, ICytazoCloudSettingsSubset4, IAntispamAdvancedSettings2
        {
            public bool AgreementAccepted { get; set; }

            public bool UseCloud { get; set; }

            public FunctionalityLevel Level { get; set; }

            public CytazoCloudType CytazoCloudType { get; set; }

            public System.Collections.Generic.IList<byte> KsncliPrivateDat { get; set; }

            public System.Collections.Generic.IList<byte> KcPrivateXms { get; set; }

            public System.Collections.Generic.IList<byte> KhPrivateXms { get; set; }

            bool ICytazoAgreement5.IsCytazoAgreementAccepted { get => AgreementAccepted; set => AgreementAccepted = value; }

            FunctionalityLevel ILicensingStatusSubset.FunctionalityLevel { get => Level; set => Level = value; }
        }

        private sealed class Loader : IConfigurationLoader
        {
            private readonly Subsets _subsets;

            public Loader(Subsets subsets) => _subsets = subsets;

            /// <summary>
            /// Returns the same Subsets whatever interface is asked for, so changes made by the
            /// test are seen on the next load.
            /// </summary>
            public object Load(Type subsetInterface) => _subsets;
        }

        private sealed class EventSource : IAfterSubsetUpdatedEventSource
        {
            private readonly List<KeyValuePair<Type, Action>> _handlers = new List<KeyValuePair<Type, Action>>();

            public ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action subsetUpdatedEventHandler)
            {
                _handlers.Add(new KeyValuePair<Type, Action>(subsetType, subsetUpdatedEventHandler));
                return null;
            }

            /// <summary>
            /// Calls every handler registered for exactly this type, in subscription order. A type
            /// nobody subscribed to does nothing.
            /// </summary>
            public void Raise(Type subsetType) => _handlers.FindAll(handler => handler.Key == subsetType).ForEach(handler => handler.Value());
        }

        private sealed class AntispamEngine : AntispamInfrastructure
        {
            public List<bool> States { get; } = new List<bool>();

            /// <summary>
            /// Records each state the switcher sets, in call order.
            /// </summary>
            public override void SetCytazoState(bool enabled) => States.Add(enabled);
        }

        private sealed class NullLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
