using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using System.Linq.Expressions;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
    /// <summary>
    /// View model for configuring report notification settings.
    /// </summary>
    public class DlpReportsNotificationSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DlpReportsNotificationSettingsViewModel(ICommonDlpReportSettings commonReportSettings, 
            IValidator<IAdditionalEmailAddressesSettings> emailRecipientsValidator)
        {
            // Both the report settings and the email recipients validator must be non-null; every
            // property below reads through them.
            ValidationUtilities.CheckForNull(_ => commonReportSettings, 
                _ => emailRecipientsValidator, 
                _ => emailRecipientsValidator);
            // No local copy is kept: each property reads and writes the shared
            // NotificationSettings object directly, so edits here change the caller's settings.
            _commonReportSettings = commonReportSettings;
            _emailRecipientsValidator = emailRecipientsValidator;
            // The recipients field takes its error from the validator run over the whole
            // notification settings, using only the first error. Its result can therefore depend
            // on other fields too, such as the additional-recipients flag.
            AddValidatedProperty<string>(() => ReportRecipients, () => _emailRecipientsValidator.Validate(_commonReportSettings.NotificationSettings).FirstError);
        }
        
        /// <summary>
        /// Gets or sets a flag that indicates whether report should be sent to security officer or not.
        /// </summary>
        public bool SendReportToSecurityOfficer
        {
            get
            {
                return _commonReportSettings.NotificationSettings.SendToSecurityOfficer;
            }
            set
            {
                _commonReportSettings.NotificationSettings.SendToSecurityOfficer = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether report should be sent to additional report recipients or not.
        /// </summary>
        public bool SendReportToAdditionalRecipients
        {
            get
            {
                return _commonReportSettings.NotificationSettings.SendToAdditionalEmailAddresses;
            }
            set
            {
                _commonReportSettings.NotificationSettings.SendToAdditionalEmailAddresses = value;
                InvokePropertyChanged<bool>(() => SendReportToAdditionalRecipients);
                // Switching the flag can change whether the recipient list passes validation, so
                // the recipients field is re-announced to make the view re-run its check and
                // refresh.
                InvokePropertyChanged<string>(() => ReportRecipients);
            }
        }

        /// <summary>
        /// Gets or sets additional email addresses of report recipients.
        /// </summary>
        public string ReportRecipients
        {
            get
            {
                return _commonReportSettings.NotificationSettings.AdditionalEmailAddresses;
            }
            set
            {
                // The raw text is stored unchanged and then validated as part of the notification
                // settings.
                _commonReportSettings.NotificationSettings.AdditionalEmailAddresses = value;
                InvokePropertyChanged<string>(() => ReportRecipients);
            }
        }

        private readonly ICommonDlpReportSettings _commonReportSettings;
        private readonly IValidator<IAdditionalEmailAddressesSettings> _emailRecipientsValidator;
    }
}
