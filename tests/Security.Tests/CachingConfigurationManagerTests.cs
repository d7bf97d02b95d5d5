/*
 * Checks the caching configuration manager against a counting inner manager and a recording event
 * raiser, with time moved by hand. The constructor builds a fresh manager whose inner-manager
 * factory records the raiser it is given and returns the shared counting Inner. Tests can then see
 * how many loads reached the inner manager, when and how often the factory ran, and what a handler
 * read while the update event was being passed on.
 */
using System;
using System.Collections.Generic;
using Common.Configuration;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.UpdateNotifications;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The caching configuration manager: a subset read from the inner manager once a period and handed out as a
    /// clone; the updated types' cache dropped before the update event is passed on, so a handler reads the new value;
    /// the inner manager made once, on first use, with the caching manager as its event raiser.
    /// </summary>
    public sealed class CachingConfigurationManagerTests
    {
        /// <summary>
        /// Cache lifetime given to the manager. The first test steps the clock to one second short
        /// of it and then exactly onto it, so a subset cached at 0:00 is still served at 4:59 and
        /// is read again at 5:00.
        /// </summary>
        private static readonly TimeSpan Period = TimeSpan.FromMinutes(5);

        private readonly ISubsetTypeManager _typeManager = new SubsetTypeManager();
        /// <summary>
        /// Time moves only when a test adds to Now, so a period boundary can be hit to the second.
        /// </summary>
        private readonly FixedClock _clock = new FixedClock(new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc));
        private readonly Raiser _raiser = new Raiser();
        private readonly Inner _inner;
        /// <summary>
        /// Every raiser the factory was called with, in order of calls.
        /// </summary>
        private readonly List<ISubsetUpdatedEventRaiser> _creations = new List<ISubsetUpdatedEventRaiser>();
        private readonly CachingConfigurationManager _manager;

        public CachingConfigurationManagerTests()
        {
            _inner = new Inner(_typeManager);
            // The factory is not called here: the creation test asserts that _creations is still
            // empty after the constructor has run.
            _manager = new CachingConfigurationManager(
                raiser =>
                {
                    _creations.Add(raiser);
                    return _inner;
                },
                _typeManager, _clock, Period, _raiser);
        }

        [Fact]
        public void ASubsetIsReadOncePerPeriodAndReadAgainWhenThePeriodHasPassed()
        {
            // Inner writes Value into every subset it creates, so Enabled shows which inner read
            // the served copy came from.
            _inner.Value = true;
            Assert.True(_manager.Load<IVsapiScanningSettings2>().Enabled);

            _inner.Value = false;
            // One second before expiry, the change of Value must not show, and the inner manager
            // has still been read only once.
            _clock.Now += Period - TimeSpan.FromSeconds(1);
            Assert.True(_manager.Load<IVsapiScanningSettings2>().Enabled);
            Assert.Equal(1, _inner.Loads[typeof(IVsapiScanningSettings2)]);

            // Exactly one period after the first load counts as expired, so Enabled turns false
            // and the inner load count reaches two.
            _clock.Now += TimeSpan.FromSeconds(1);
            Assert.False(_manager.Load<IVsapiScanningSettings2>().Enabled);
            Assert.Equal(2, _inner.Loads[typeof(IVsapiScanningSettings2)]);
        }

        [Fact]
        public void EachLoadIsACopySoAChangedSubsetLeavesTheCachedOne()
        {
            _inner.Value = true;
            var first = _manager.Load<IVsapiScanningSettings2>();
            // Changing the returned object must not reach the cache; the next Load still reads
            // true and returns a different instance.
            first.Enabled = false;

            var second = _manager.Load<IVsapiScanningSettings2>();

            Assert.NotSame(first, second);
            Assert.True(second.Enabled);
        }

        [Fact]
        public void AnUpdateDropsOnlyTheUpdatedTypesBeforeTheEventIsPassedOn()
        {
            // Both types are cached while Value is still false, so a true value can only appear
            // through a fresh inner read.
            _manager.Load<IVsapiScanningSettings2>();
            _manager.Load<ITransportAntivirusGeneralSettings>();
            _inner.Value = true;
            // Runs while the event is being passed on; reading true proves the updated type's
            // entry was dropped before handlers were called.
            _raiser.OnRaise = () => Assert.True(_manager.Load<IVsapiScanningSettings2>().Enabled);

            // The selector matches only the scanning settings, so the transport settings' entry
            // must survive the update.
            _manager.RaiseSubsetUpdatedEvent(type => type == typeof(IVsapiScanningSettings2));

            Assert.Equal(1, _raiser.Raised);
            // Two inner reads: the one before the update and the one made from inside the handler.
            Assert.Equal(2, _inner.Loads[typeof(IVsapiScanningSettings2)]);
            // Still false, the value cached before Value changed, and the inner manager was read
            // only once for this type.
            Assert.False(_manager.Load<ITransportAntivirusGeneralSettings>().ProtectionEnabled);
            Assert.Equal(1, _inner.Loads[typeof(ITransportAntivirusGeneralSettings)]);
        }

        [Fact]
        public void TheInnerManagerIsMadeOnceOnFirstUseWithTheCachingManagerAsItsRaiser()
        {
            Assert.Empty(_creations);

            _manager.Load<IVsapiScanningSettings2>();
            // A save goes through the same inner manager; an empty subset from the type manager is
            // enough to count the call.
            _manager.Save(_typeManager.CreateObject(typeof(IVsapiScanningSettings2)));
            _manager.Load<IProfilesListSubset>();

            // Three calls of two kinds created exactly one inner manager, and the raiser handed to
            // the factory is the caching manager itself.
            Assert.Same(_manager, Assert.Single(_creations));
            Assert.Equal(1, _inner.Saves);
        }

        [Fact]
        public void AnInnerManagerFactoryGivingNullIsRefused()
        {
            // Building the manager with a factory that returns null does not throw; the refusal
            // comes on the first Load.
            var manager = new CachingConfigurationManager(raiser => null, _typeManager, _clock, Period, _raiser);

            Assert.Throws<InvalidOperationException>(() => manager.Load<IVsapiScanningSettings2>());
        }

        /// <summary>
        /// Inner manager for these tests: each Load creates a new subset through the shared type
        /// manager and counts reads per type, and Save only counts calls.
        /// </summary>
        private sealed class Inner : IConfigurationManager
        {
            private readonly ISubsetTypeManager _typeManager;

            public Inner(ISubsetTypeManager typeManager)
            {
                _typeManager = typeManager;
            }

            public bool Value { get; set; }

            public Dictionary<Type, int> Loads { get; } = new Dictionary<Type, int>();

            public int Saves { get; private set; }

            public object Load(Type subsetInterface)
            {
                // A type that was never loaded has no key, so tests index Loads only after at
                // least one load of that type.
                Loads[subsetInterface] = Loads.TryGetValue(subsetInterface, out var loads) ? loads + 1 : 1;
                var subset = _typeManager.CreateObject(subsetInterface);
                // Value goes into whichever of the two tested subset kinds was created; any other
                // kind is returned as created.
                if (subset is IVsapiScanningSettings2 vsapi)
                {
                    vsapi.Enabled = Value;
                }
                if (subset is ITransportAntivirusGeneralSettings transport)
                {
                    transport.ProtectionEnabled = Value;
                }
                return subset;
            }

            public void Save(object subset)
            {
                Saves++;
            }
        }

        private sealed class Raiser : ISubsetUpdatedEventRaiser
        {
            public int Raised { get; private set; }

            public Action OnRaise { get; set; } = () => { };

            /// <summary>
            /// Ignores the selector; the tests only need to know that the event was passed on once
            /// and what a handler sees at that moment.
            /// </summary>
            public void RaiseSubsetUpdatedEvent(Func<Type, bool> subsetSelector)
            {
                Raised++;
                OnRaise();
            }

            public void RaiseSubsetUpdatingEvent(object newSubsetValue)
            {
            }
        }
    }
}
