/*
 * Presents one DLP incident for display. A generic abstract view model wraps an incident and turns
 * its fields into localized, formatted strings for detection time, status, severity, action,
 * category and policy. An arguments class bundles the localizers, lookup delegates and services
 * that the constructor copies into each instance. Category and policy names are looked up again on
 * each property read by invoking getter delegates and matching on id. TakeShape swaps in another
 * instance's incident, metadata id and storage model, then raises change notification so bound
 * views refresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Common.Utilities;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Holds the dependencies for one view model instance; all setters are private, so values are
    /// fixed at construction. The category and policy sources are kept as delegates rather than
    /// lists, so each property read that invokes them sees whatever collection they return at that
    /// moment.
    /// </summary>
    public class DlpIncidentViewModelArguments
    {
        public DlpIncidentViewModelArguments(
            int                                                                             metadataId,
            IStorageItemModel                                                               storageItemModel,
            IEnumValueLocalizer<DlpIncidentAction>                                          actionTypeLocalizer,
            IEnumValueLocalizer<DlpIncidentSeverity>                                        severityLocalizer,
            IEnumValueLocalizer<DlpIncidentStatus>                                          statusLocalizer,
            Func<IEnumerable<DlpCategoryDescription>>                                       dlpCategoriesGetter,
            Func<IEnumerable<IDlpPolicy>>                                                   dlpPoliciesGetter,
            CommonServices                                                                  commonServices)
        {
            CommonServices                                                                  = commonServices;
            MetadataId                                                                      = metadataId;
            StorageItemModel                                                                = storageItemModel;
            ActionTypeLocalizer                                                             = actionTypeLocalizer;
            SeverityLocalizer                                                               = severityLocalizer;
            StatusLocalizer                                                                 = statusLocalizer;
            DlpCategoriesGetter                                                             = dlpCategoriesGetter;
            DlpPoliciesGetter                                                               = dlpPoliciesGetter;
        }



        public int                                                                          MetadataId { get; private set; }

        public IStorageItemModel                                                            StorageItemModel { get; private set; }

        public IEnumValueLocalizer<DlpIncidentAction>                                       ActionTypeLocalizer { get; private set; }

        public IEnumValueLocalizer<DlpIncidentSeverity>                                     SeverityLocalizer { get; private set; }

        public IEnumValueLocalizer<DlpIncidentStatus>                                       StatusLocalizer { get; private set; }

        public Func<IEnumerable<DlpCategoryDescription>>                                    DlpCategoriesGetter { get; private set; }

        public Func<IEnumerable<IDlpPolicy>>                                                DlpPoliciesGetter { get; private set; }

        public CommonServices                                                               CommonServices { get; private set; }
    }

    /// <summary>
    /// Derived classes fix TDlpIncident to a concrete incident type and may override
    /// PolicyDescription; everything else reads straight from the wrapped incident on each access.
    /// </summary>
    [Serializable]
    public abstract class DlpIncidentViewModelBase<TDlpIncident>
        : ViewModelBase, IStorageItemModelBasedViewModel, IDlpIncidentViewModel, IShapeShifter<DlpIncidentViewModelBase<TDlpIncident>>
        where TDlpIncident : DlpIncidentBase
    {
        /// <summary>
        /// Reads every member of arguments directly, so a null arguments object throws here; the
        /// incident itself is stored without a check.
        /// </summary>
        protected DlpIncidentViewModelBase(TDlpIncident dlpIncident, DlpIncidentViewModelArguments arguments)
        {
            DlpIncident = dlpIncident;

            _actionTypeLocalizer = arguments.ActionTypeLocalizer;
            _severityLocalizer = arguments.SeverityLocalizer;
            _statusLocalizer = arguments.StatusLocalizer;
            _dlpCategoriesGetter = arguments.DlpCategoriesGetter;
            _dlpPoliciesGetter = arguments.DlpPoliciesGetter;
            _commonServices = arguments.CommonServices;

            MetadataId = arguments.MetadataId;

            Model = arguments.StorageItemModel;
        }

        public string FormattedDetectionTime
        {
            // The incident stores its detection time in UTC; it is converted to local time through
            // the current time provider, then formatted as a long date and time using the shared
            // format provider.
            get { return _commonServices.CurrentTimeProvider.ToLocalTime(DlpIncident.DetectionTimeUtc).ToLongDateTime(FormatProvider); }
        }

        public string Status
        {
            get
            {
                string status = _statusLocalizer.GetLocalizedString(DlpIncident.Status);

                // Archived incidents keep their localized status and get a space plus the archived
                // sub-status text appended, so an archived closed incident shows the closed text
                // followed by the archived marker.
                if (DlpIncident.IsArchived)
                {
                    status += " " + _commonServices.ResourceProvider.GetString_DlpIncident_ArchivedSubStatus();
                }

                return status;
            }
        }

        public string ManagerName
        {
            get { return DlpIncident.ManagerName; }
        }

        public bool IsArchived
        {
            get { return DlpIncident.IsArchived; }
        }

        /// <summary>
        /// Set once in the constructor and changed afterwards only by TakeShape.
        /// </summary>
        public int MetadataId { get; private set; }

        public int IncidentDisplayId
        {
            get { return DlpIncident.IncidentDisplayId; }
        }

        public string Severity
        {
            get { return _severityLocalizer.GetLocalizedString(DlpIncident.Severity); }
        }

        public string Action
        {
            get { return _actionTypeLocalizer.GetLocalizedString(DlpIncident.Action); }
        }

        public string CategoryName
        {
            // Searches the current categories for the one whose Id equals the incident's
            // CategoryId and shows its Caption; the last delegate supplies the name stored on the
            // incident as the fallback.
            get { return _dlpCategoriesGetter.Invoke().SelectDefaultableSingleElement(category => category.Id == DlpIncident.CategoryId, category => category.Caption, () => DlpIncident.CategoryName); }
        }

        /// <summary>
        /// Virtual so a derived view model can describe the policy differently. Formatting with
        /// "{0}" turns a null policy name into an empty string instead of returning null.
        /// </summary>
        public virtual string PolicyDescription
        {
            get
            {
                return _dlpPoliciesGetter.Invoke()
                    .SelectDefaultableSingleElement(policy => policy.Id == DlpIncident.PolicyId,
                                                    policy => string.Format("{0}", policy.Name),
                                                    () => string.Format("{0}", DlpIncident.PolicyName));
            }
        }

        public string BlockingPoliciesNames
        {
            get { return DlpIncident.BlockingPoliciesNames; }
        }

        public string NonblockingPoliciesNames
        {
            get { return DlpIncident.NonblockingPoliciesNames; }
        }

        public string PolicyRegulationReferenceText
        {
            get
            {
                // Uses the same id match as PolicyDescription, but its fallback is an empty string
                // rather than a stored name.
                return _dlpPoliciesGetter.Invoke()
                    .SelectDefaultableSingleElement(policy => policy.Id == DlpIncident.PolicyId,
                                                    policy => policy.RegulationReferenceText,
                                                    () => string.Empty);
            }
        }

        public IEnumerable<DlpIncidentHistoryRecordViewModel> History
        {
            // The projection is lazy, so every enumeration builds new history record view models
            // from the incident's current history.
            get { return DlpIncident.History.Select(CreateDlpIncidentHistoryRecord); }
        }

        public DlpDetectionContexts DetectionContexts
        {
            get { return DlpIncident.DetectionContexts; }
        }

        public string DetectedViolationsCount
        {
            get
            {
                // Counts above 1000 are capped for display: 1001 gives "1000+", while exactly 1000
                // gives "1000". Invariant culture keeps digit grouping out of the number.
                return DlpIncident.DetectedViolationsCount > 1000 ? "1000+" : DlpIncident.DetectedViolationsCount.ToString(CultureInfo.InvariantCulture);
            }
        }

        public bool IsObjectAttached
        {
            get { return DlpIncident.IsObjectAttached; }
        }

        public TDlpIncident DlpIncident { get; private set; }

        public bool IsClosed
        {
            get { return DlpIncident.Status.IsClosed(); }
        }

        #region Implementation of IShapeShifter<DlpIncidentViewModelBase<TDlpIncident>>

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through IShapeShifter. Only
        /// the incident, metadata id and storage model are taken from source; the readonly
        /// localizers, getters and services stay those of this instance. OnPropertiesChanged comes
        /// last so listeners read the new values.
        /// </summary>
        void IShapeShifter<DlpIncidentViewModelBase<TDlpIncident>>.TakeShape(DlpIncidentViewModelBase<TDlpIncident> source)
        {
            DlpIncident = source.DlpIncident;
            MetadataId = source.MetadataId;
            Model = source.Model;
            OnPropertiesChanged();
        }

        #endregion

        #region IStorageItemModelBasedViewModel Members

        /// <summary>
        /// Assigned from the arguments' storage item model in the constructor and replaced only by
        /// TakeShape.
        /// </summary>
        public IStorageItemModel Model { get; private set; }

        #endregion

        /// <summary>
        /// Exposed to derived classes so their formatting uses the same provider as
        /// FormattedDetectionTime.
        /// </summary>
        protected IFormatProvider FormatProvider
        {
            get { return _commonServices.FormatProvider; }
        }

        /// <summary>
        /// Used as the method group in History; each record gets the shared services for its own
        /// formatting.
        /// </summary>
        private DlpIncidentHistoryRecordViewModel CreateDlpIncidentHistoryRecord(DlpIncidentHistoryRecordBase historyModel)
        {
            return new DlpIncidentHistoryRecordViewModel(historyModel, _commonServices);
        }


        /// <summary>
        /// Readonly and outside TakeShape, so these stay bound to the arguments given at
        /// construction for the whole life of the instance.
        /// </summary>
        private readonly IEnumValueLocalizer<DlpIncidentAction>                   _actionTypeLocalizer;
        private readonly CommonServices                                           _commonServices;
        private readonly Func<IEnumerable<DlpCategoryDescription>>                _dlpCategoriesGetter;
        private readonly Func<IEnumerable<IDlpPolicy>>                            _dlpPoliciesGetter;
        private readonly IEnumValueLocalizer<DlpIncidentSeverity>                 _severityLocalizer;
        private readonly IEnumValueLocalizer<DlpIncidentStatus>                   _statusLocalizer;
    }
}
