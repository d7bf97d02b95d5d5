/*
 * Holds the dependencies a set of DLP report view models is built from: UI and platform services,
 * serializer providers, the task list container, delegates that fetch categories, policies and
 * properties, settings-manager arguments for three report kinds, and blocking queues typed for
 * refresh and "settings shown" events. Every value is supplied once through the constructor and
 * exposed through a property with a private setter, so callers cannot reassign it afterwards. Only
 * CommonServices is derived: it is read through CommonUiServices each time rather than stored.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model
{
    /// <summary>
    /// Only stores references, and never validates them. The properties cannot be reassigned from
    /// outside, but the objects they point to may still change.
    /// </summary>
    public sealed class DlpReportViewModelsFactoryArguments
    {
        /// <summary>
        /// CommonServices depends on this property. If null was passed to the constructor, reading
        /// CommonServices throws a NullReferenceException.
        /// </summary>
        public ICommonUiServices CommonUiServices { get; private set; }

        /// <summary>
        /// Gets the <see cref="CommonServices"/> instance to use for interacting with the
        /// common platform framework via their convenient, aggregated facade.
        /// </summary>
        /// <value>The <see cref="CommonServices"/> instance to use for interacting with the common platform framework.</value>
        public CommonServices CommonServices
        {
            // Not cached, so each read returns whatever CommonUiServices.CommonServices holds at
            // that moment.
            get { return CommonUiServices.CommonServices; }
        }

        public IProvider ServiceProvider { get; private set; }

        public IXmlSubsetSerializerProvider XmlSubsetSerializerProvider { get; private set; }

        public IXmlSerializerProvider XmlSerializerProvider { get; private set; }

        public ReportGenerationTaskListContainer TaskListContainer { get; private set; }

        /// <summary>
        /// Stored exactly as given. This class never invokes it.
        /// </summary>
        public Action ReloadSubsets { get; private set; }

        public ITimeZoneInfoSubsetManager TimeZoneManager { get; private set; }

        /// <summary>
        /// Categories, policies and properties are held as delegates rather than as collections, so
        /// no snapshot is taken at construction. What each call returns is decided entirely by the
        /// supplied delegate.
        /// </summary>
        public Func<IEnumerable<IDlpCategory>> GetAllCategories { get; private set; }

        public Func<IEnumerable<IDlpPolicy>> GetAllPolicies { get; private set; }

        public Func<IEnumerable<ISortedProperty>> GetAllProperties { get; private set; }

        public AdObjectsEditableListViewModelArguments AdObjectsEditableListViewModelArguments { get; private set; }

        /// <summary>
        /// This property and PoliciesStatisticsReportTaskSettingsManagerArguments share the same
        /// generic type. Passing them to the constructor in swapped order would still compile, and
        /// the mistake would go unnoticed.
        /// </summary>
        public TaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings> IncidentsBasedReportTaskSettingsManagerArguments { get; private set; }

        public TaskSettingsManagerArguments<IDlpKpiReportGenerationTaskSettings> KpiReportTaskSettingsManagerArguments { get; private set; }

        /// <summary>
        /// Typed for incidents-based task settings rather than a separate policies-statistics
        /// settings type, so it can hold the same kind of arguments as
        /// IncidentsBasedReportTaskSettingsManagerArguments.
        /// </summary>
        public TaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings> PoliciesStatisticsReportTaskSettingsManagerArguments { get; private set; }

        /// <summary>
        /// This class only carries the queue references and neither adds nor removes items. Each
        /// element type here is an array of ready-report view models.
        /// </summary>
        public IBlockingQueue<DlpReadyReportViewModel[]> ReportsRefreshedEventsQueue { get; private set; }

        /// <summary>
        /// The five queues differ only by element type. Each one wraps a different settings view
        /// model in EditingViewModel, so passing one in the wrong constructor slot will not
        /// compile.
        /// </summary>
        public IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportExtendedSettingsViewModel>> IncidentBasedReportExtendedSettingsShownEventsQueue { get; private set; }

        public IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportTaskExtendedSettingsViewModel>> IncidentBasedReportTaskExtendedSettingsShownEventsQueue { get; private set; }

        public IBlockingQueue<EditingViewModel<DlpKpiReportTaskSettingsViewModel>> KpiReportTaskSettingsShownEventsQueue { get; private set; }

        public IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportTaskSettingsViewModel>> IncidentsBasedReportTaskSettingsShownEventsQueue { get; private set; }

        /// <summary>
        /// A plain value copied at construction. Later changes to the caller's source value are not
        /// reflected here.
        /// </summary>
        public bool IsIncludingUsersAbsentInAdEnabled { get; private set; }

        /// <summary>
        /// Parameter order does not match property order, and several parameters share a type (the
        /// two incidents-based TaskSettingsManagerArguments, and the three Func/Action delegates
        /// with similar shapes). Named arguments at call sites therefore reduce the risk of silent
        /// mix-ups. No argument is checked for null.
        /// </summary>
        public DlpReportViewModelsFactoryArguments(
            ICommonUiServices commonUiServices, 
            IProvider serviceProvider, 
            IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, 
            IXmlSerializerProvider xmlSerializerProvider, 
            ReportGenerationTaskListContainer taskListContainer,
            AdObjectsEditableListViewModelArguments adObjectsEditableListViewModelArguments,
            TaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings> incidentsBasedReportTaskSettingsManagerArguments, 
            TaskSettingsManagerArguments<IDlpKpiReportGenerationTaskSettings> kpiReportTaskSettingsManagerArguments, 
            TaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings> policiesStatisticsReportTaskSettingsManagerArguments, 
            Action reloadSubsets, 
            ITimeZoneInfoSubsetManager timeZoneManager, 
            Func<IEnumerable<IDlpCategory>> getAllCategories,
            Func<IEnumerable<IDlpPolicy>> getAllPolicies,
            Func<IEnumerable<ISortedProperty>> getAllProperties,
            IBlockingQueue<DlpReadyReportViewModel[]> reportsRefreshedEventsQueue,
            IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportExtendedSettingsViewModel>> incidentBasedReportExtendedSettingsShownEventsQueue,
            IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportTaskExtendedSettingsViewModel>> incidentBasedReportTaskExtendedSettingsShownEventsQueue,
            IBlockingQueue<EditingViewModel<DlpKpiReportTaskSettingsViewModel>> kpiReportTaskSettingsShownEventsQueue,
            IBlockingQueue<EditingViewModel<DlpIncidentsBasedReportTaskSettingsViewModel>> incidentsBasedReportTaskSettingsShownEventsQueue,
            bool isIncludingUsersAbsentInAdEnabled)
        {
            // Each assignment is independent of the others, so their order has no effect. A new
            // parameter needs both a property and a line here, otherwise its property stays at its
            // default value.
            TimeZoneManager = timeZoneManager;
            CommonUiServices = commonUiServices;
            ServiceProvider = serviceProvider;
            ReloadSubsets = reloadSubsets;
            XmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            XmlSerializerProvider = xmlSerializerProvider;
            TaskListContainer = taskListContainer;
            GetAllCategories = getAllCategories;
            GetAllPolicies = getAllPolicies;
            GetAllProperties = getAllProperties;
            AdObjectsEditableListViewModelArguments = adObjectsEditableListViewModelArguments;
            IncidentsBasedReportTaskSettingsManagerArguments = incidentsBasedReportTaskSettingsManagerArguments;
            KpiReportTaskSettingsManagerArguments = kpiReportTaskSettingsManagerArguments;
            PoliciesStatisticsReportTaskSettingsManagerArguments = policiesStatisticsReportTaskSettingsManagerArguments;
            ReportsRefreshedEventsQueue = reportsRefreshedEventsQueue;
            IncidentBasedReportExtendedSettingsShownEventsQueue = incidentBasedReportExtendedSettingsShownEventsQueue;
            IncidentBasedReportTaskExtendedSettingsShownEventsQueue = incidentBasedReportTaskExtendedSettingsShownEventsQueue;
            KpiReportTaskSettingsShownEventsQueue = kpiReportTaskSettingsShownEventsQueue;
            IncidentsBasedReportTaskSettingsShownEventsQueue = incidentsBasedReportTaskSettingsShownEventsQueue;
            IsIncludingUsersAbsentInAdEnabled = isIncludingUsersAbsentInAdEnabled;
        }
    }
}
