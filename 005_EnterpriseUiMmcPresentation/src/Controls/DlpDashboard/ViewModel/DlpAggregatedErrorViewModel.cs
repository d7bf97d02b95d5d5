/*
 * Wraps one error type and the servers reporting it, producing display strings for a dashboard
 * error entry. The constructor stores the error source and resource provider and builds an enum
 * localizer from that same provider. Every property reads the wrapped object on each access, so
 * the strings follow its current contents rather than a snapshot.
 */
using System.Globalization;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpAggregatedErrorViewModel : ViewModelBase
    {
        private readonly IDlpErroneousServersByErrorType _dlpErroneousServersByErrorType;
        private readonly EnumValueAttributeBasedValueLocalizer<DlpModuleErrorType> _dlpModuleErrorTypeLocalizer;
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// The localizer shares the given resource provider, so error names and the server-list
        /// text come from one resource source.
        /// </summary>
        public DlpAggregatedErrorViewModel(IDlpErroneousServersByErrorType dlpErroneousServersByErrorType, IResourceProvider resourceProvider)
        {
            _dlpErroneousServersByErrorType = dlpErroneousServersByErrorType;
            _resourceProvider = resourceProvider;
            _dlpModuleErrorTypeLocalizer = new EnumValueAttributeBasedValueLocalizer<DlpModuleErrorType>(_resourceProvider);
        }


        public string Description
        {
            get
            {
                // The text is the localized error name plus the server count. For example, three
                // affected servers give "<name>: 3". The count is formatted with the invariant
                // culture, so its digits do not change with the UI culture.
                return _dlpModuleErrorTypeLocalizer.GetLocalizedString(_dlpErroneousServersByErrorType.ErrorType) + 
                    ": " + 
                    _dlpErroneousServersByErrorType.AffectedServerFqdnList.Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string AffectedServerFqdnList
        {
            get
            {
                // Server names are joined with ", " (for example "a, b") and placed into a
                // localized resource string.
                return _resourceProvider.GetString_DlpDashboard_DlpModuleError_AffectedServerFqdnList(_dlpErroneousServersByErrorType.AffectedServerFqdnList.JoinToString(", "));
            }
        }

        public DlpModuleErrorType ErrorType
        {
            get
            {
                return _dlpErroneousServersByErrorType.ErrorType;
            }
        }
    }
}
