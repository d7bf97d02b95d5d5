/*
 * Checks EventRegistry, which maps each component name to a SubsystemEventRegistry of per-event
 * settings. From it come resolvers that turn an event enum's values into ids and severities, plus
 * a filter per listener that says which ids it receives. LoggerEventsContainerUtils builds the
 * settings, adding default listeners to error and critical events. It also builds subsystem
 * registries that give SupportInformationEvent an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Logging;
using Enterprise.Common.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The event registry that the product's loggers and listeners rest on: the id and severity of each event code,
    /// the listeners that each event goes to, and the listeners added by default to critical and error events.
    /// </summary>
    public sealed class EventRegistryTests
    {
        /// <summary>
        /// Event codes for one component, registered under "Scanner".
        /// </summary>
        public enum ScanEvent
        {
            Started,
            Failed
        }

        [Fact]
        public void EachEventCodeResolvesToTheIdAndSeverityOfItsEntry()
        {
            EventRegistry registry = CreateRegistry();

            Func<ScanEvent, int> ids = registry.GetEventIdResolver<ScanEvent>("Scanner");
            Func<ScanEvent, EventSeverity> severities = registry.GetEventSeverityResolver<ScanEvent>("Scanner");

            // The ids and severities come from the settings in CreateRegistry: Started is 101
            // Information and Failed is 102 Error.
            Assert.Equal(101, ids(ScanEvent.Started));
            Assert.Equal(102, ids(ScanEvent.Failed));
            Assert.Equal(EventSeverity.Information, severities(ScanEvent.Started));
            Assert.Equal(EventSeverity.Error, severities(ScanEvent.Failed));
        }

        [Fact]
        public void AComponentThatTheRegistryDoesNotHoldIsRefused()
        {
            // Only "Scanner" is registered, so any other component name throws.
            Assert.Throws<InvalidOperationException>(() => CreateRegistry().GetEventIdResolver<ScanEvent>("Updater"));
        }

        [Fact]
        public void AListenerGetsOnlyTheEventsThatNameIt()
        {
            EventRegistry registry = CreateRegistry();

            // Event 101 names only fileLog; 102 is an error, so eventLog was added to it; console
            // is named by no event.
            Assert.False(registry.GetEventFilter("eventLog").Allow(101));
            Assert.True(registry.GetEventFilter("fileLog").Allow(101));
            Assert.True(registry.GetEventFilter("eventLog").Allow(102));
            Assert.False(registry.GetEventFilter("console").Allow(102));
        }

        [Fact]
        public void CriticalAndErrorEventsGoToTheEventLogAndByMailUnlessTheirCodeIsASeverity()
        {
            LogEventSettings error = LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Failed, 1, EventSeverity.Error, "fileLog");
            LogEventSettings critical = LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Failed, 2, EventSeverity.Critical);
            LogEventSettings genericError = LoggerEventsContainerUtils.CreateLogEventSettings(EventSeverity.Error, 3, EventSeverity.Error);
            LogEventSettings warning = LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Failed, 4, EventSeverity.Warning, "fileLog");

            // Error and Critical events gain emailLog and eventLog besides the listeners given.
            // When the code is itself an EventSeverity, only eventLog is added, and a warning
            // keeps just the listeners it names.
            Assert.Equal(new[] { "emailLog", "eventLog", "fileLog" }, error.EnabledEventListeners.OrderBy(name => name));
            Assert.Equal(new[] { "emailLog", "eventLog" }, critical.EnabledEventListeners.OrderBy(name => name));
            Assert.Equal(new[] { "eventLog" }, genericError.EnabledEventListeners);
            Assert.Equal(new[] { "fileLog" }, warning.EnabledEventListeners);
        }

        [Fact]
        public void ASubsystemRegistryRefusesAnEventTypeWithUnregisteredCodes()
        {
            // The constructor gets settings for Started only, so Failed has no entry and
            // construction throws.
            Assert.ThrowsAny<Exception>(() => new SubsystemEventRegistry(new[]
            {
                LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Started, 101, EventSeverity.Information)
            }));
        }

        [Fact]
        public void TheSupportInformationEventTakesTheIdAfterTheHighestOne()
        {
            // Ids 107 and 103 are given out of order, and the support information event still gets
            // 107 + 1 = 108.
            SubsystemEventRegistry subsystem = LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Started, 107, EventSeverity.Information),
                LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Failed, 103, EventSeverity.Error));
            var registry = new EventRegistry(new Dictionary<string, SubsystemEventRegistry> { { "Scanner", subsystem } });

            Assert.Equal(108, registry.GetEventIdResolver<SupportInformationEvent>("Scanner")(SupportInformationEvent.SupportInformation));
        }

        /// <summary>
        /// One component, "Scanner": Started as 101 Information and Failed as 102 Error, both sent
        /// to fileLog.
        /// </summary>
        private static EventRegistry CreateRegistry()
        {
            return new EventRegistry(new Dictionary<string, SubsystemEventRegistry>
            {
                {
                    "Scanner",
                    new SubsystemEventRegistry(new[]
                    {
                        LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Started, 101, EventSeverity.Information, "fileLog"),
                        LoggerEventsContainerUtils.CreateLogEventSettings(ScanEvent.Failed, 102, EventSeverity.Error, "fileLog")
                    })
                }
            });
        }
    }
}
