/*
 * Presents one report generation task as a list row, turning its settings into display strings and
 * a sort key. Every getter reads Model.TaskSettings at call time and nothing is cached, so the
 * values follow the settings object the model holds. Localized text comes from the shared
 * services' resource provider. The next start time is computed through the injected calculator
 * factory and time zone manager.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    public sealed class DlpReportGenerationTaskViewModel
        : IdentifiableViewModelItem<DlpReportGenerationTaskModel>
    {
        private readonly NextTimeCalculatorFactory _nextTimeCalculatorFactory;
        private readonly CommonServices _localCommonServices;
        private readonly ITimeZoneInfoSubsetManager _timeZoneManager;

        public DlpReportGenerationTaskViewModel(
            DlpReportGenerationTaskModel model,
            NextTimeCalculatorFactory nextTimeCalculatorFactory,
            CommonServices localCommonServices,
            ITimeZoneInfoSubsetManager timeZoneManager)
        {
            Model = model;
            _nextTimeCalculatorFactory = nextTimeCalculatorFactory;
            _localCommonServices = localCommonServices;
            _timeZoneManager = timeZoneManager;
        }

        public string ReportType
        {
            get
            {
                // Report type text is looked up through attributes on DlpReportType, while the
                // schedule type below goes through EnumValueLocalizer.
                return AttributeBasedEnumValueLocalizer<DlpReportType>.GetLocalizedValue(
                    Model.TaskSettings.ReportType, _localCommonServices.ResourceProvider);
            }
        }

        public string Name
        {
            get
            {
                return Model.TaskSettings.Name;
            }
        }

        public string FormattedScheduleType
        {
            get
            {
                return EnumValueLocalizer.GetLocalizedValue(ScheduleType, _localCommonServices.ResourceProvider);
            }
        }

        public ReportGenerationTaskScheduleType ScheduleType
        {
            get
            {
                return Model.TaskSettings.ReportGenerationTaskScheduleSettings.ScheduleType;
            }
        }

        public NextStartTimeModel NextStartTimeModel
        {
            get
            {
                // Builds a new NextStartTimeModel on each read. It combines a time provider for
                // the schedule's own time zone with a calculator created from the schedule
                // settings and the enabled flag, so enabling or disabling the task changes the
                // calculator input.
                return new NextStartTimeModel(_timeZoneManager.GetTimeProviderForTimeZone(Model.TaskSettings.ReportGenerationTaskScheduleSettings.ScheduleTimeZone), _nextTimeCalculatorFactory.CreateNextTimeCalculator(Model.TaskSettings.ReportGenerationTaskScheduleSettings, Model.TaskSettings.IsEnabled), _localCommonServices);
            }
        }

        public DateTime NextStartTimeForSorting
        {
            get
            {
                // Constructs a full NextStartTimeModel only to return TimeForSorting, so each read
                // repeats the time zone lookup and the calculator creation.
                return NextStartTimeModel.TimeForSorting;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return Model.TaskSettings.IsEnabled;
            }
        }

        public string FormattedIsEnabled
        {
            get
            {
                var resourceProvider = _localCommonServices.ResourceProvider;
                // Maps the flag to the common localized Yes or No string from the same resource
                // provider.
                return IsEnabled ? EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_Yes(resourceProvider) : EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_No(resourceProvider);
            }
        }
    }
}
