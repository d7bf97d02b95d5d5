using Configuration.SecurityForExchange.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// The preview of one of the product's policies beside the tree: whose messages it checks, the senders' and
    /// the receivers' settings.
    /// </summary>
    public sealed class RenviliaDlpPolicyPreviewViewModel : IDlpPolicyPreviewViewModel
    {
        public RenviliaDlpPolicyPreviewViewModel(IRenviliaDlpPolicy policy)
        {
            Senders = policy.SendersVerificationSettings;
            Receivers = policy.ReceiversVerificationSettings;
        }

        public IRenviliaDlpPolicySendersVerificationSettings Senders { get; private set; }

        public IRenviliaDlpPolicyReceiversVerificationSettings Receivers { get; private set; }
    }
}
