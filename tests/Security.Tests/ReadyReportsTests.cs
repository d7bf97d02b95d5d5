/*
 * Covers three things: how ReadyReportViewModel shows a report period, the ordering of
 * DateTimePeriod, and the quick KPI report command of DlpReportsListViewModel. A report period is
 * held as UTC times with a local offset in minutes. The view model shifts the times by that offset
 * and formats dates only, with the invariant culture. A fixed clock is passed everywhere, so no
 * result depends on the machine's time. The quick report test passes null for every list
 * dependency that the command does not reach. The fake dialog and creator record what flows
 * through them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Enterprise.Common;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports.Dlp.DlpKpiReport;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Xunit;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace Security.Tests
{
    /// <summary>
    /// The console's list of ready reports: the period each report covers, shown as the days it holds in the time of
    /// the server that made it, and the order of periods; a quick DLP report made from its dialog.
    /// </summary>
    public sealed class ReadyReportsTests
    {
        [Fact]
        public void APeriodEndingAtMidnightIsShownUpToTheDayBeforeInTheTimeItWasMadeIn()
        {
            // A week made at UTC+01:00: local midnight of 1 March up to local midnight of 8 March.
            var report = CreateViewModel(new DateTime(2026, 2, 28, 23, 0, 0), new DateTime(2026, 3, 7, 23, 0, 0), 60);

            // 23:00 UTC plus 60 minutes is local midnight, so both ends fall on local midnights.
            // An end at midnight is shown as the day before it, and both ends lose their time of
            // day.
            Assert.Equal(0, report.ReportPeriod.CompareTo(new DateTimePeriod(new DateTime(2026, 3, 1), new DateTime(2026, 3, 7))));
            Assert.Equal("03/01/2026 - 03/07/2026", report.FormattedReportPeriod);
        }

        [Fact]
        public void APeriodEndingDuringADayIsShownUpToThatDay()
        {
            // With an offset of -120, 08:00 UTC becomes 06:00 local and 12:30 UTC becomes 10:30
            // local. An end inside a day keeps that day, the period keeps its times, and only the
            // formatted text shows dates alone.
            var report = CreateViewModel(new DateTime(2026, 3, 1, 8, 0, 0), new DateTime(2026, 3, 7, 12, 30, 0), -120);

            Assert.Equal("03/01/2026 - 03/07/2026", report.FormattedReportPeriod);
            Assert.Equal(0, report.ReportPeriod.CompareTo(new DateTimePeriod(new DateTime(2026, 3, 1, 6, 0, 0), new DateTime(2026, 3, 7, 10, 30, 0))));
        }

        [Fact]
        public void PeriodsAreOrderedByStartAndThenByEnd()
        {
            var early = new DateTimePeriod(new DateTime(2026, 1, 1), new DateTime(2026, 1, 5));
            var earlyShorter = new DateTimePeriod(new DateTime(2026, 1, 1), new DateTime(2026, 1, 3));
            var late = new DateTimePeriod(new DateTime(2026, 1, 2), new DateTime(2026, 1, 2));

            // With the same start, the longer period sorts after the shorter one.
            Assert.Equal(1, early.CompareTo(earlyShorter));
            Assert.Equal(-1, earlyShorter.CompareTo(early));
            // A different start decides the order on its own: early starts a day before late,
            // although it ends later. The object overload accepts a DateTimePeriod.
            Assert.Equal(-1, early.CompareTo((object)late));
            Assert.Equal(0, late.CompareTo(new DateTimePeriod(new DateTime(2026, 1, 2), new DateTime(2026, 1, 2))));
            // Anything that is not a DateTimePeriod, here a string, makes CompareTo throw.
            Assert.ThrowsAny<Exception>(() => early.CompareTo("2026-01-01"));
        }

        [Fact]
        public void AQuickKpiReportIsMadeFromTheDialogsSettingsForItsPeriodInTheConsolesTimeZoneAndShown()
        {
            var typeManager = new SubsetTypeManager();
            // The settings reach the creator as a SerializableSubsetStorage and are read back with
            // GetSubset, so real XML serializers are needed.
            var serializers = new XmlSubsetSerializerProvider(typeManager,
                new XmlSerializersCache(new NullableTypesSupportingXmlSerializersProvider(new StoredXmlSerializersProvider("StoredSerializers"))));
            var settings = ((IObjectCreator)typeManager).CreateObject<ICommonDlpReportSettings>();
            // A non-default flag lets the assertion below show that the dialog's settings survived
            // serialization and reached the creator.
            settings.NotificationSettings.SendToSecurityOfficer = true;
            var period = new DlpReportPeriodViewModel(new ReportPeriodValidator(new TestStrings()), true)
            {
                FromDate = new DateTime(2026, 3, 1),
                ToDate = new DateTime(2026, 3, 7)
            };
            var dialog = new QuickReportDialog<DlpKpiReportSettingsViewModel>(new DlpKpiReportSettingsViewModel(settings, period, _ => null));
            var creator = new KpiReportCreator();
            var list = new DlpReportsListViewModel(new ColumnDefinition[0], default(SortDescription), null, null, null, null, null, null,
                null, null, () => dialog, null, null, null, creator, null, new FixedClock(new DateTime(2026, 3, 8, 12, 0, 0)), serializers, new TestStrings());

            // The command hands a generator to the dialog's ShowReport. The fake runs the
            // generator at once, the generator calls the creator, and the creator's report ends up
            // in Shown.
            list.CreateDlpKpiReportCommand.Execute(null);

            // The name is the string that TestStrings returns for DlpReport_FastReportName.
            Assert.Equal("text of DlpReport_FastReportName", creator.Name);
            Assert.True(creator.Settings.GetSubset(serializers).NotificationSettings.SendToSecurityOfficer);
            Assert.Equal(new[] { new DateTime(2026, 3, 1), new DateTime(2026, 3, 7) }, new[] { creator.Period.FromDate, creator.Period.ToDate });
            // Time zones are compared by their serialized form, because the creator receives a
            // SerializableTimeZoneInfo.
            Assert.Equal(TimeZoneInfo.Utc.ToSerializedString(), creator.TimeZone.SerializedTimeZoneInfo);
            Assert.Same(creator.Made, dialog.Shown);
        }

        private static ReadyReportViewModel<Report> CreateViewModel(DateTime utcBeginning, DateTime utcEnding, int offsetInMinutes)
        {
            var report = new Report
            {
                Id = "1",
                ReportName = "Weekly",
                ReportPeriodBeginning = new Time { UtcTime = utcBeginning, LocalTimeOffsetInMinutes = offsetInMinutes },
                ReportPeriodEnding = new Time { UtcTime = utcEnding, LocalTimeOffsetInMinutes = offsetInMinutes },
            };
            // Both ends share one offset. UtcCreationDate stays default because only the period is
            // examined.
            return new ReadyReportViewModel<Report>(report, new FixedClock(new DateTime(2026, 3, 8, 12, 0, 0)), CultureInfo.InvariantCulture);
        }

        private sealed class Report : IReadyReport
        {
            public string Id { get; set; }
            public string ReportName { get; set; }
            public DateTime UtcCreationDate { get; set; }
            public IAdvancedDateTime ReportPeriodBeginning { get; set; }
            public IAdvancedDateTime ReportPeriodEnding { get; set; }
        }

        private sealed class Time : IAdvancedDateTime
        {
            public DateTime UtcTime { get; set; }
            public int LocalTimeOffsetInMinutes { get; set; }
        }

        private sealed class QuickReportDialog<TViewModel> : IReadyReportSettingsDialogPresenter<TViewModel>
        {
            private readonly TViewModel _viewModel;

            public QuickReportDialog(TViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            public Enterprise.Statistics.Report Shown { get; private set; }

            /// <summary>
            /// Calls the generator immediately with the view model it was built with, and keeps the
            /// result.
            /// </summary>
            public void ShowReport(Func<TViewModel, Enterprise.Statistics.Report> generateReport) => Shown = generateReport(_viewModel);
        }

        private sealed class KpiReportCreator : IDlpKpiReportCreator
        {
            public Enterprise.Statistics.Report Made { get; } = new Enterprise.Statistics.Report("KPI", "<html/>");
            public string Name { get; private set; }
            public SerializableSubsetStorage<ICommonDlpReportSettings> Settings { get; private set; }
            public ReportPeriod Period { get; private set; }
            public SerializableTimeZoneInfo TimeZone { get; private set; }

            public Enterprise.Statistics.Report CreateReport(string reportName, SerializableSubsetStorage<ICommonDlpReportSettings> reportSettings,
                ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
            {
                Name = reportName;
                Settings = reportSettings;
                Period = reportPeriod;
                TimeZone = timeZone;
                // Records every argument and always returns the same Made object, so the dialog's
                // Shown can be checked by reference.
                return Made;
            }
        }
    }
}
