/*
 * Checks module diagnostics checkers and the subset provider with in-memory engine, fallback and
 * checker implementations. Each check fills a module diagnostics subset made by a shared
 * SubsetTypeManager and preset to working with no error, so a test sees only what a checker
 * changed. Failures are expected in the logger's entries, not as exceptions.
 */
using System;
using System.Collections.Generic;
using Common.Configuration.Diagnostics;
using Configuration.SecurityForExchange.Diagnostics;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Scanning;
using Enterprise.Common.Services;
using Enterprise.Configuration;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The diagnostics of the product's modules: each checker fills a module's subset; the aggregated checker stops
    /// at the first module not working; the anti-virus module is not working when its engine is out of normal mode
    /// or when it falls back; a failing check is logged and leaves the subset as it was; the diagnostics subset is
    /// built on each load.
    /// </summary>
    public sealed class ModuleDiagnosticsTests
    {
        /// <summary>
        /// Makes subset objects from their interface type, both for the tests and for the provider
        /// under test.
        /// </summary>
        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly Logger _logger = new Logger();

        /// <summary>
        /// Rows: an engine out of normal mode gives the scan error whatever the fallback. Normal
        /// mode with fallback gives the fallback error. Only normal mode without fallback works,
        /// with no error.
        /// </summary>
        [Theory]
        [InlineData(true, false, true, null)]
        [InlineData(false, false, false, "An error occurred while scanning a test message for viruses.")]
        [InlineData(true, true, false, "The anti-virus module works in fallback mode.")]
        [InlineData(false, true, false, "An error occurred while scanning a test message for viruses.")]
        public void TheAntivirusModuleWorksWhenItsEngineIsInNormalModeAndItDoesNotFallBack(bool normalMode, bool fallback, bool working, string error)
        {
            var fallbackStatus = new FallbackStatus(fallback);
            var checker = new AntivirusModuleChecker(_logger, new EngineStatus(normalMode), fallbackStatus, ResourceProvider.Default);

            var subset = NewModuleSubset();
            checker.FillDiagnosticsData(subset);

            Assert.Equal(working, subset.IsModuleWorkingCorrectly);
            Assert.Equal(error, subset.ErrorMessage);
            // The fallback status is read only in normal mode, so the engine check runs first and
            // ends the check when it fails.
            Assert.Equal(normalMode ? 1 : 0, fallbackStatus.Reads);
        }

        [Fact]
        public void TheAggregatedCheckerStopsAtTheFirstModuleNotWorking()
        {
            var created = new List<string>();
            // The aggregate takes factories, so a checker is created only when it is reached.
            var checker = new AggregatedModuleChecker(
                () => { created.Add("first"); return new FixedChecker(true); },
                () => { created.Add("second"); return new FixedChecker(false); },
                () => { created.Add("third"); return new FixedChecker(true); });

            var subset = NewModuleSubset();
            checker.FillDiagnosticsData(subset);

            Assert.False(subset.IsModuleWorkingCorrectly);
            // The third factory never runs: the aggregate stops at the second, non-working
            // checker.
            Assert.Equal(new[] { "first", "second" }, created);
        }

        [Fact]
        public void AFailingCheckIsLoggedAndLeavesTheSubsetAsItWas()
        {
            // A null fallback makes the read throw. The checker logs the error and does not pass
            // it on.
            var checker = new AntivirusModuleChecker(_logger, new EngineStatus(true), new FallbackStatus(null), ResourceProvider.Default);

            var subset = NewModuleSubset();
            checker.FillDiagnosticsData(subset);

            // The preset working flag and null error survive the failed check.
            Assert.True(subset.IsModuleWorkingCorrectly);
            Assert.Null(subset.ErrorMessage);
            Assert.Contains(_logger.Entries, entry => entry.Contains("fallback status unreadable"));
        }

        [Fact]
        public void TheDiagnosticsSubsetIsBuiltOnEachLoadWithAttachmentFilteringAsTheAntivirusScanner()
        {
            // Changed between loads, so the second Load showing false proves the factories are
            // called again on each Load.
            var antivirusWorks = true;
            // Matched against the assertions, the second factory feeds AntivirusScanner, the
            // fourth (the only false one) feeds SqlServer, and the sixth feeds DlpLicense.
            var provider = new RenviliaDiagnosticsSubsetProvider(
                _typeManager,
                () => new FixedChecker(true),
                () => new FixedChecker(antivirusWorks),
                () => new FixedChecker(true),
                () => new FixedChecker(false),
                () => new FixedChecker(true),
                () => new LicenseCheckerStub());

            var first = (IRenviliaDiagnosticsSubset)provider.Load().Subset;
            antivirusWorks = false;
            var second = (IRenviliaDiagnosticsSubset)provider.Load().Subset;

            Assert.True(first.AntivirusScanner.IsModuleWorkingCorrectly);
            Assert.False(first.SqlServer.IsModuleWorkingCorrectly);
            Assert.True(first.DlpLicense.IsModuleWorkingCorrectly);
            Assert.False(second.AntivirusScanner.IsModuleWorkingCorrectly);
            // Attachment filtering reuses the anti-virus result object instead of running a check
            // of its own.
            Assert.Same(second.AntivirusScanner, second.AttachmentFiltering);
            // The subset can only be loaded; Save throws.
            Assert.Throws<NotSupportedException>(() => provider.Save(second));
        }

        private IModuleDiagnosticsSubset NewModuleSubset()
        {
            // Presets the state that a working check would leave, so any change comes from the
            // checker.
            var subset = (IModuleDiagnosticsSubset)_typeManager.CreateObject(typeof(IModuleDiagnosticsSubset));
            subset.IsModuleWorkingCorrectly = true;
            subset.ErrorMessage = null;
            return subset;
        }

        private sealed class FixedChecker : IModuleChecker
        {
            private readonly bool _working;

            public FixedChecker(bool working)
            {
                _working = working;
            }

            public void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset)
            {
                // Sets only the working flag; ErrorMessage stays at the preset null.
                diagnosticsSubset.IsModuleWorkingCorrectly = _working;
            }
        }

        private sealed class EngineStatus : IEngineStatusProvider
        {
            private readonly bool _normalMode;

            public EngineStatus(bool normalMode)
            {
                _normalMode = normalMode;
            }

            public bool CheckEngineIsInNormalMode() => _normalMode;
        }

        /// <summary>The fallback status; null for one that cannot be read.</summary>
        private sealed class FallbackStatus : IFallbackStatusProvider
        {
            private readonly bool? _fallback;

            public FallbackStatus(bool? fallback)
            {
                _fallback = fallback;
            }

            public int Reads { get; private set; }

            public bool RefreshAndReturnFallbackModeStatus()
            {
                Reads++;
                // A null value throws the message that the logging test searches for; Reads is
                // counted before it.
                return _fallback ?? throw new InvalidOperationException("fallback status unreadable");
            }
        }

        private sealed class Logger : IComponentLogger
        {
            public readonly List<string> Entries = new List<string>();

            public void Write(EventSeverity severity, string eventMessage) => Entries.Add(eventMessage);
        }
    }
}
