using Enterprise.Common.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public enum ApplicablePoliciesEvents
    {
        /// <summary>
        /// Logged at information severity whenever the applicable policy list is refreshed.
        /// </summary>
        [EventSeverity(EventSeverity.Information)]
        PoliciesUpdated
    }
}
