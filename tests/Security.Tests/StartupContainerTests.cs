/*
 * Builds one StartupEnvironmentContainer per test from a strict XML overridable factory, a logger
 * that drops every message and event registries that are empty. The tests then check what the
 * container resolves. The debugging settings subset comes from IDebuggingSettings.config in the
 * Configuration folder beside the executing assembly. Tests write that file before asking for the
 * subset, and Dispose deletes it so the next test starts without it. The remaining tests check the
 * common services and that the job executer keeps going after a failing job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Common;
using Common.Containers;
using Common.Logging;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Logging.ComponentLogging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The startup container as the product builds it: the file-stored subsets read from the installation's
    /// Configuration folder (a file a subset, named after its interface), their defaults when a file is missing or
    /// can not be read; the common services and the job executer it gives.
    /// </summary>
    public sealed class StartupContainerTests : IDisposable
    {
        /// <summary>
        /// This folder, beside the test assembly, is also the path the installation path resolver
        /// must return for "Configuration".
        /// </summary>
        private readonly string _configurationFolder = Path.Combine(PathHelper.GetExecutingAssemblyDirectoryFullPath(), "Configuration");
        private readonly string _debuggingSettingsFile;
        private readonly StartupEnvironmentContainer _container;

        public StartupContainerTests()
        {
            _debuggingSettingsFile = Path.Combine(_configurationFolder, "IDebuggingSettings.config");
            // The second argument ignores the container it is given and returns a new LoggerEvents
            // each time.
            _container = new StartupEnvironmentContainer(
                new StrictXmlOverridableLiteContainerFactory(new NullLogger()), container => new LoggerEvents(), false);
        }

        public void Dispose()
        {
            _container.Dispose();
            // Deleting the written file keeps one test's subset from reaching a later test that
            // expects the defaults.
            File.Delete(_debuggingSettingsFile);
        }

        [Fact]
        public void FileStoredSubsetIsReadFromTheConfigurationFolder()
        {
            var handlerGuid = Guid.NewGuid();
            // The GUID is new on each run, so only a real read of this file can produce it.
            WriteDebuggingSettings("<IDebuggingSettings><LogFilesRotationHandlerGuid>" + handlerGuid + "</LogFilesRotationHandlerGuid></IDebuggingSettings>");

            Assert.Equal(handlerGuid, _container.DebuggingSettings().LogFilesRotationHandlerGuid);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<IDebuggingSettings><LogFilesRotationHandlerGuid>not a guid</LogFilesRotationHandlerGuid></IDebuggingSettings>")]
        [InlineData("not XML")]
        public void MissingOrUnreadableSubsetFileGivesTheDefaultSubset(string fileText)
        {
            // A null input writes no file, which covers the missing-file case; the other two
            // inputs give a value that is not a GUID and text that is not XML.
            if (fileText != null)
            {
                WriteDebuggingSettings(fileText);
            }

            // In all three cases the subset must fall back to its default, where the GUID is
            // Guid.Empty.
            Assert.Equal(Guid.Empty, _container.DebuggingSettings().LogFilesRotationHandlerGuid);
        }

        [Fact]
        public void CommonServicesGiveTheProductsStringsRegionalSettingsAndClock()
        {
            CommonServices services = _container.CommonContainer.CommonServices();

            Assert.Equal("KSCM8", services.ResourceProvider.GetString_Installer_ServiceName());
            // Assert.Same requires the very culture instance the container gives, not just an
            // equal culture.
            Assert.Same(_container.CommonContainer.RegionalSettingsCulture(), services.FormatProvider);
            // The clock passes if its time falls within one minute either side of the system's UTC
            // time.
            Assert.InRange(services.CurrentTimeProvider.GetCurrentUtcTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.Equal(Path.Combine(PathHelper.GetExecutingAssemblyDirectoryFullPath(), "Configuration"),
                _container.CommonContainer.InstallationPathResolver().Resolve("Configuration"));
        }

        [Fact]
        public void JobExecuterRunsTheJobsAfterAFailedOne()
        {
            IJobExecuter jobExecuter = _container.JobExecuter();
            // The count needs two signals, and the failing job is queued first, so the wait
            // succeeds only if the executer goes on after the exception; Wait returns false after
            // ten seconds.
            var ran = new CountdownEvent(2);

            jobExecuter.Add(() => { throw new InvalidOperationException("failed job"); });
            jobExecuter.Add(() => ran.Signal());
            jobExecuter.Add(() => ran.Signal());

            Assert.True(ran.Wait(TimeSpan.FromSeconds(10)));
        }

        private void WriteDebuggingSettings(string text)
        {
            Directory.CreateDirectory(_configurationFolder);
            // Encoding.Unicode writes UTF-16 little-endian with its byte order mark, so the reader
            // must accept that encoding.
            File.WriteAllText(_debuggingSettingsFile, text, Encoding.Unicode);
        }

        private sealed class NullLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }

        private sealed class LoggerEvents : ILoggerEventsContainer
        {
            public Func<EventRegistry> LoggerEventRegistry
            {
                // Each call gives a new registry with no subsystems, so the logger knows no
                // events.
                get { return () => new EventRegistry(new Dictionary<string, SubsystemEventRegistry>()); }
            }

            public Func<CategoryCodeLookuper> LoggerCategoryCodesLookuper
            {
                get { return () => new CategoryCodeLookuper(new Dictionary<string, short>()); }
            }
        }
    }
}
