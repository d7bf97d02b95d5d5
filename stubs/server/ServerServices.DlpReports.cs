using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Statistics.Reports.Dlp;
using Enterprise.Statistics.Reports.Dlp.DetailedIncidents;
using Enterprise.Statistics.Reports.Dlp.DlpKpiReport;
using Enterprise.Statistics.Reports.Dlp.PoliciesStatistics;
using Enterprise.Statistics.Reports.Dlp.UsersStatistics;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace ServerStandIn
{
    /// <summary>
    /// The DLP reports part of the server's services. Stands in for the product server's DLP report makers, its task
    /// runner and its store of ready reports: a report's body is an HTML table made from the seeded incidents
    /// (Incidents/incidents.xml) that fall in the period and pass the report's settings (statuses, categories and
    /// policies; the seeded incidents name no directory account, so the users and groups filter is not applied). A
    /// task's report is stored: its body as a file of the reports folder, its entry in the ready reports' list
    /// (IDlpReadyReportSubset).
    /// </summary>
    public sealed partial class ServerServices : IDlpIncidentsDetailedReportCreator, IDlpUsersStatisticsReportCreator, IDlpKpiReportCreator,
        IDlpPoliciesStatisticsReportCreator, IDlpReportGenerationTaskRunner, IReportDataProvider, IDlpReadyReportDeleter
    {
        private readonly object _reportsLock = new object();
        private IXmlSubsetSerializerProvider _subsetSerializer;
        private string _reportsFolder;
        private IList<XElement> _reportIncidents;

        /// <param name="subsetSerializer">Reads the report settings that the console sends.</param>
        /// <param name="reportsFolder">Where the bodies of the stored reports are kept.</param>
        /// <param name="incidentsFile">The seeded incidents.</param>
        public void ServeDlpReports(IXmlSubsetSerializerProvider subsetSerializer, string reportsFolder, string incidentsFile)
        {
            _subsetSerializer = subsetSerializer;
            _reportsFolder = reportsFolder;
            Directory.CreateDirectory(reportsFolder);
            _reportIncidents = XElement.Load(incidentsFile).Elements("DlpIncident").ToList();
        }

        Report IDlpIncidentsDetailedReportCreator.CreateReport(string reportName, SerializableSubsetStorage<IDlpIncidentsBasedReportSettings> reportSettings,
            ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
        {
            return CreateReport(DlpReportType.DetailedIncidentsReport, reportName, reportSettings.GetSubset(_subsetSerializer), GetPeriod(reportPeriod, timeZone));
        }

        Report IDlpUsersStatisticsReportCreator.CreateReport(string reportName, SerializableSubsetStorage<IDlpIncidentsBasedReportSettings> reportSettings,
            ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
        {
            return CreateReport(DlpReportType.UsersStatisticsReport, reportName, reportSettings.GetSubset(_subsetSerializer), GetPeriod(reportPeriod, timeZone));
        }

        Report IDlpPoliciesStatisticsReportCreator.CreateReport(string reportName, SerializableSubsetStorage<IDlpIncidentsBasedReportSettings> reportSettings,
            ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
        {
            return CreateReport(DlpReportType.PoliciesStatisticsReport, reportName, reportSettings.GetSubset(_subsetSerializer), GetPeriod(reportPeriod, timeZone));
        }

        Report IDlpKpiReportCreator.CreateReport(string reportName, SerializableSubsetStorage<ICommonDlpReportSettings> reportSettings,
            ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
        {
            return CreateReport(DlpReportType.KpiReport, reportName, reportSettings.GetSubset(_subsetSerializer), GetPeriod(reportPeriod, timeZone));
        }

        /// <summary>
        /// Makes the report of the task, for the period that its schedule covers up to the start of today in the task's
        /// time zone, and stores it.
        /// </summary>
        public Report CreateAndStoreReport(string taskId)
        {
            IDlpReportGenerationTaskSettings task = _configuration.Load<IDlpIncidentsBasedReportGenerationTaskSettingsSubset>().Items
                .Cast<IDlpReportGenerationTaskSettings>()
                .Concat(_configuration.Load<IDlpKpiReportGenerationTaskSettingsSubset>().Items)
                .Single(item => item.Id == taskId);
            IDlpReportGenerationTaskScheduleSettings schedule = task.ReportGenerationTaskScheduleSettings;
            TimeZoneInfo timeZone = TimeZoneInfo.FromSerializedString(schedule.ScheduleTimeZone.SerializedTimeZoneInfo);
            DateTime today = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone).Date;
            DateTime firstDay = schedule.ScheduleType == ReportGenerationTaskScheduleType.Weekly ? today.AddDays(-7)
                : schedule.ScheduleType == ReportGenerationTaskScheduleType.Monthly ? today.AddMonths(-1)
                : today.AddDays(-schedule.PeriodOfDaysSchedule.PeriodOfDaysScheduleLength);
            var period = new Period(firstDay, today, timeZone);
            object settings = task is IDlpKpiReportGenerationTaskSettings kpiTask
                ? (object)kpiTask.DlpReportSettings
                : ((IDlpIncidentsBasedReportGenerationTaskSettings)task).DlpReportSettings;
            Report report = CreateReport(task.ReportType, task.Name, settings, period);

            var readyReport = _objectCreator.CreateObject<IDlpReadyReport>();
            readyReport.Id = Guid.NewGuid().ToString();
            readyReport.ReportName = task.Name;
            readyReport.ReportType = task.ReportType;
            readyReport.UtcCreationDate = DateTime.UtcNow;
            readyReport.ReportPeriodBeginning = CreateTime(period.UtcBeginning, timeZone);
            readyReport.ReportPeriodEnding = CreateTime(period.UtcEnding, timeZone);
            lock (_reportsLock)
            {
                File.WriteAllText(GetReportFile(readyReport.Id), report.Body, Encoding.UTF8);
                var readyReports = _configuration.Load<IDlpReadyReportSubset>();
                readyReports.Items.Add(readyReport);
                _configuration.Save(readyReports);
            }

            Console.WriteLine("Reports: the task \"{0}\" made the report {1}.", task.Name, readyReport.Id);
            return report;
        }

        public string GetReportBody(string reportId)
        {
            return File.ReadAllText(GetReportFile(reportId), Encoding.UTF8);
        }

        public void Delete(IEnumerable<string> reportIds)
        {
            var ids = new HashSet<string>(reportIds);
            lock (_reportsLock)
            {
                var readyReports = _configuration.Load<IDlpReadyReportSubset>();
                foreach (IDlpReadyReport report in readyReports.Items.Where(item => ids.Contains(item.Id)).ToList())
                {
                    readyReports.Items.Remove(report);
                    File.Delete(GetReportFile(report.Id));
                }

                _configuration.Save(readyReports);
            }

            Console.WriteLine("Reports: deleted {0}.", string.Join(", ", ids));
        }

        private string GetReportFile(string reportId)
        {
            // A report's id is the Guid that the stand-in gave it; anything else names no file of the folder.
            return Path.Combine(_reportsFolder, Guid.Parse(reportId).ToString() + ".html");
        }

        private IAdvancedDateTime CreateTime(DateTime utcTime, TimeZoneInfo timeZone)
        {
            var time = _objectCreator.CreateObject<IAdvancedDateTime>();
            time.UtcTime = utcTime;
            time.LocalTimeOffsetInMinutes = (int)timeZone.GetUtcOffset(utcTime).TotalMinutes;
            return time;
        }

        /// <summary>
        /// The days of the console's period, from the start of its first day to the end of its last one, in its time zone.
        /// </summary>
        private static Period GetPeriod(ReportPeriod reportPeriod, SerializableTimeZoneInfo timeZone)
        {
            return new Period(reportPeriod.FromDate.Date, reportPeriod.ToDate.Date.AddDays(1), TimeZoneInfo.FromSerializedString(timeZone.SerializedTimeZoneInfo));
        }

        private Report CreateReport(DlpReportType reportType, string reportName, object settings, Period period)
        {
            List<XElement> incidents = _reportIncidents.Where(incident => period.Contains((DateTime)incident.Element("DetectionTimeUtc"))).ToList();
            if (settings is IDlpIncidentsBasedReportSettings incidentsBased)
            {
                incidents = incidents.Where(incident => IsSelected(incident, incidentsBased)).ToList();
            }

            var body = new StringBuilder();
            body.AppendFormat(CultureInfo.InvariantCulture, "<html><head><meta charset=\"utf-8\"/><title>{0}</title></head><body><h1>{0}</h1><p>{1}: {2:yyyy-MM-dd} – {3:yyyy-MM-dd}, {4}</p>",
                WebUtility.HtmlEncode(reportName), reportType, period.FirstDay, period.LastDay, WebUtility.HtmlEncode(period.TimeZone.DisplayName));
            switch (reportType)
            {
                case DlpReportType.DetailedIncidentsReport:
                    IEnumerable<XElement> sorted = incidents;
                    foreach (ISortedProperty property in ((IDlpIncidentsBasedReportSettings)settings).SortedProperties.Reverse())
                    {
                        sorted = sorted.OrderBy(incident => (string)incident.Element(property.Name), StringComparer.Ordinal);
                    }

                    AppendTable(body, new[] { "Id", "DetectionTimeUtc", "Status", "CategoryName", "PolicyName", "SenderName", "ToAddresses", "Subject", "DetectedViolationsCount" },
                        sorted.Select(incident => new[] { "IncidentDisplayId", "DetectionTimeUtc", "Status", "CategoryName", "PolicyName", "SenderName", "ToAddresses", "Subject", "DetectedViolationsCount" }
                            .Select(name => (string)incident.Element(name))));
                    break;
                case DlpReportType.UsersStatisticsReport:
                    AppendCounts(body, "SenderName", incidents.GroupBy(incident => (string)incident.Element("SenderName")));
                    break;
                case DlpReportType.PoliciesStatisticsReport:
                    AppendCounts(body, "PolicyName", incidents.GroupBy(incident => (string)incident.Element("PolicyName")));
                    break;
                default:
                    AppendTable(body, new[] { "Indicator", "Value" }, new[]
                    {
                        new[] { "Incidents", incidents.Count.ToString(CultureInfo.InvariantCulture) },
                        new[] { "Violations", incidents.Sum(incident => (int)incident.Element("DetectedViolationsCount")).ToString(CultureInfo.InvariantCulture) },
                        new[] { "Senders", incidents.Select(incident => (string)incident.Element("SenderName")).Distinct().Count().ToString(CultureInfo.InvariantCulture) }
                    }.Concat(incidents.GroupBy(incident => (string)incident.Element("Status")).OrderBy(group => group.Key)
                        .Select(group => new[] { "Status " + group.Key, group.Count().ToString(CultureInfo.InvariantCulture) })));
                    break;
            }

            body.Append("</body></html>");
            Console.WriteLine("Reports: made a {0} of {1} incidents.", reportType, incidents.Count);
            return new Report(reportName, body.ToString());
        }

        private static bool IsSelected(XElement incident, IDlpIncidentsBasedReportSettings settings)
        {
            var status = (DlpIncidentStatus)Enum.Parse(typeof(DlpIncidentStatus), (string)incident.Element("Status"));
            IDlpCategoriesAndPoliciesFilter filter = settings.CategoriesAndPoliciesFilter;
            // A report without a status choice (the policies statistics) counts incidents of every status.
            return (settings.SelectedStatuses.Count == 0 || settings.SelectedStatuses.Contains(status))
                && (filter == null || filter.FiltrationMode == CategoriesAndPoliciesFiltrationMode.All
                    || filter.SelectedCategoryIds.Contains((Guid)incident.Element("CategoryId"))
                    || filter.SelectedPolicyIds.Contains((Guid)incident.Element("PolicyId")));
        }

        private static void AppendCounts(StringBuilder body, string keyName, IEnumerable<IGrouping<string, XElement>> groups)
        {
            AppendTable(body, new[] { keyName, "Incidents", "Violations" }, groups
                .OrderByDescending(group => group.Count()).ThenBy(group => group.Key, StringComparer.Ordinal)
                .Select(group => new[] { group.Key, group.Count().ToString(CultureInfo.InvariantCulture),
                    group.Sum(incident => (int)incident.Element("DetectedViolationsCount")).ToString(CultureInfo.InvariantCulture) }));
        }

        private static void AppendTable(StringBuilder body, IEnumerable<string> headers, IEnumerable<IEnumerable<string>> rows)
        {
            body.Append("<table border=\"1\"><tr>").Append(string.Concat(headers.Select(header => "<th>" + header + "</th>"))).Append("</tr>");
            foreach (IEnumerable<string> row in rows)
            {
                body.Append("<tr>").Append(string.Concat(row.Select(cell => "<td>" + WebUtility.HtmlEncode(cell) + "</td>"))).Append("</tr>");
            }

            body.Append("</table>");
        }

        /// <summary>
        /// A report's period: whole days of a time zone, the last day excluded.
        /// </summary>
        private sealed class Period
        {
            public Period(DateTime firstDay, DateTime dayAfter, TimeZoneInfo timeZone)
            {
                FirstDay = firstDay;
                LastDay = dayAfter.AddDays(-1);
                TimeZone = timeZone;
                UtcBeginning = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(firstDay, DateTimeKind.Unspecified), timeZone);
                UtcEnding = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dayAfter, DateTimeKind.Unspecified), timeZone);
            }

            public DateTime FirstDay { get; }

            public DateTime LastDay { get; }

            public TimeZoneInfo TimeZone { get; }

            public DateTime UtcBeginning { get; }

            public DateTime UtcEnding { get; }

            public bool Contains(DateTime time)
            {
                DateTime utcTime = time.ToUniversalTime();
                return UtcBeginning <= utcTime && utcTime < UtcEnding;
            }
        }
    }
}
