/*
 * Every test drives the audit log code through in-memory doubles. RecordingCsvLogger keeps each
 * entry in a list, and the event factory gets a fixed machine name and a FixedClock built from a
 * UTC time and a three-hour offset. One mutable AuditSettings is returned by SettingsLoader for
 * any subset type asked for, so a test can switch audit on or off between two calls and the code
 * under test sees the change at once.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Utilities;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.AdvancedProtection;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Logging.AdvancedProtection;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The audit (advanced protection) log: the records of product start and stop, database updates, scan tasks
    /// and the audit switch, and the gate that drops records while audit is off.
    /// </summary>
    public sealed class AuditLoggerTests
    {
        private const string ServiceName = "RenviliaService";

        private readonly RecordingCsvLogger _records = new RecordingCsvLogger();
        private readonly AdvancedProtectionEventFactory _eventFactory = new AdvancedProtectionEventFactory(new FixedMachineName(), new FixedClock(new DateTime(2021, 3, 5, 10, 0, 0, DateTimeKind.Utc), TimeSpan.FromHours(3)));
        private readonly AuditSettings _settings = new AuditSettings();

        [Fact]
        public void ProductStartAndStopAreRecordedOnceWithTimeServerAndSuccess()
        {
            // Only constructing the logger can produce the start entry, because the lines after it
            // only dispose the logger.
            var logger = new ProductStartStopAdvancedProtectionLogger(new AdvancedProtectionLoggingFacility(_records, _eventFactory, ServiceName));
            logger.Dispose();
            // Disposing twice must still record a single stop, so the entry count stays at 2.
            logger.Dispose();

            Assert.Equal(2, _records.Entries.Count);
            Assert.Equal("Старт продукта", _records.Entries[0].EventType);
            Assert.Equal("Остановка продукта", _records.Entries[1].EventType);
            AdvancedProtectionCsvLogEntry start = _records.Entries[0];
            // The expected UtcTime is the clock's UTC value as given, not shifted by the
            // three-hour offset.
            Assert.Equal("2021-03-05 10:00:00", start.UtcTime);
            Assert.Equal("server1.example.local", start.SubjectId);
            Assert.Equal("Успешно", start.EventResult);
            // Fields that do not apply to this event are expected to be empty strings, not null.
            Assert.Equal(string.Empty, start.User);
            Assert.Equal(string.Empty, start.ThreatDescription);
        }

        /// <summary>
        /// Scheduled and Odn starts are both expected to name the service as the user. Only a
        /// manual start names the administrator text.
        /// </summary>
        [Theory]
        [InlineData(LastUpdateState.Success, TaskStartReason.Scheduled, "Успешно", ServiceName)]
        [InlineData(LastUpdateState.Failed, TaskStartReason.Odn, "Неуспешно", ServiceName)]
        [InlineData(LastUpdateState.CanceledByUser, TaskStartReason.Manual, "Отменено пользователем", "Администратор")]
        public void ADatabaseUpdateIsRecordedWithItsOutcomeIssueDateAndWhoStartedIt(LastUpdateState state, TaskStartReason reason, string result, string user)
        {
            new AdvancedProtectionLoggingFacility(_records, _eventFactory, ServiceName)
                .LogBasesUpdated(new DateTime(2021, 3, 4, 22, 15, 0, DateTimeKind.Utc), state, reason);

            AdvancedProtectionCsvLogEntry entry = Assert.Single(_records.Entries);
            Assert.Equal("AV базы обновлены", entry.EventType);
            Assert.Equal(result, entry.EventResult);
            // The issue date is written in the same pattern as the entry time and is taken from
            // the UTC argument as passed.
            Assert.Equal("2021-03-04 22:15:00", entry.BasesIssueDate);
            Assert.Equal(user, entry.User);
        }

        [Fact]
        public void AScanTaskStartIsRecordedWithWhoStartedItAndItsStopAfterIt()
        {
            var facility = new ScanningTaskStartStopLoggingFacility(_records, _eventFactory, ServiceName);
            // Before any task has started, the last starting user defaults to the service name.
            Assert.Equal(ServiceName, facility.LastOdsTaskStartUser);

            facility.LogTaskStarted(TaskStartReason.Manual);
            facility.LogTaskStopped();

            // A manual start replaces the last starting user with the administrator text.
            Assert.Equal("Администратор", facility.LastOdsTaskStartUser);
            Assert.Equal(new[] { "Старт задачи сканирования по требованию", "Остановка задачи сканирования по требованию" }, new[] { _records.Entries[0].EventType, _records.Entries[1].EventType });
            Assert.Equal("Администратор", _records.Entries[0].User);
        }

        [Fact]
        public void RecordsPassTheGateOnlyWhileAuditIsOnAndTheSettingIsReadOnEveryWrite()
        {
            // The gate asks SettingsLoader at each Write, so changing the setting between two
            // writes changes whether the next record passes.
            var gate = new ShutdownableAdvancedProtectionLogger(_records, new SettingsLoader(_settings));

            _settings.IsAdvancedLoggingEnabled = false;
            gate.Write(_eventFactory.CreateLoggingEvent("dropped"));
            _settings.IsAdvancedLoggingEnabled = true;
            gate.Write(_eventFactory.CreateLoggingEvent("kept"));

            // The text given to CreateLoggingEvent becomes the entry's EventType, and only the
            // record written while audit was on is kept.
            Assert.Equal("kept", Assert.Single(_records.Entries).EventType);
        }

        [Fact]
        public void EachUpdateOfTheAdvancedLoggingSettingsRecordsWhetherAuditIsNowOnOrOff()
        {
            var notifier = new SubsetUpdatingNotifier();
            // Each raised update makes the logger read the current setting and write an on or off
            // record. The using block disposes it before the last raise.
            using (new AuditStatusLogger(notifier, _records, _eventFactory, new SettingsLoader(_settings)))
            {
                _settings.IsAdvancedLoggingEnabled = true;
                notifier.RaiseSubsetUpdatedEvent(typeof(IAdvancedLoggingSettingsSubset));
                _settings.IsAdvancedLoggingEnabled = false;
                notifier.RaiseSubsetUpdatedEvent(typeof(IAdvancedLoggingSettingsSubset));
            }
            // This update comes after disposal and must add nothing, which is why the count below
            // is exactly 2.
            notifier.RaiseSubsetUpdatedEvent(typeof(IAdvancedLoggingSettingsSubset));

            Assert.Equal(new[] { "Аудит включен", "Аудит выключен" }, new[] { _records.Entries[0].EventType, _records.Entries[1].EventType });
            Assert.Equal(2, _records.Entries.Count);
        }

        private sealed class RecordingCsvLogger : ICsvDataLogger<AdvancedProtectionCsvLogEntry>
        {
            public List<AdvancedProtectionCsvLogEntry> Entries { get; } = new List<AdvancedProtectionCsvLogEntry>();

            public object Header => string.Empty;

            public void Write(AdvancedProtectionCsvLogEntry entry) => Entries.Add(entry);
        }

        private sealed class AuditSettings : IAdvancedLoggingSettingsSubset
        {
            public bool IsAdvancedLoggingEnabled { get; set; }
        }

        /// <summary>
        /// This loader returns the same settings object whatever type is requested, so every reader
        /// shares one switch.
        /// </summary>
        private sealed class SettingsLoader : IConfigurationLoader
        {
            private readonly AuditSettings _settings;

            public SettingsLoader(AuditSettings settings)
            {
                _settings = settings;
            }

            public object Load(Type subsetInterface) => _settings;
        }

        private sealed class FixedMachineName : IFullMachineNameProvider
        {
            public string GetFullMachineName() => "server1.example.local";
        }
    }
}
