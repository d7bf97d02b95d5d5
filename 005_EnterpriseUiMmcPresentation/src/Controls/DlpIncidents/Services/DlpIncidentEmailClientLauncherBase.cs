/*
 * Opens the user's default mail client with a pre-filled message about a DLP incident. Derived
 * classes supply the subject, body and addresses for an incident view model, and the base class
 * assembles them into an EmailMessage. The mail message formatter and the URI formatter then turn
 * that message into a URI string, which the shell launcher opens.
 */
using Enterprise.Common;
using Enterprise.Common.Mailing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.Services
{
    public abstract class DlpIncidentEmailClientLauncherBase<TDlpIncidentViewModel>
    {
        private readonly IMailMessageFormatter _mailMessageFormatter;
        private readonly IShellLauncher _shellLauncher;
        private readonly IUriFormatter _uriFormatter;

        protected abstract string BuildSubject (TDlpIncidentViewModel incident);
        protected abstract string BuildBody (TDlpIncidentViewModel incident);
        protected abstract string GetViolatorAddress (TDlpIncidentViewModel incident);
        protected abstract string GetViolatorManagerAddress(TDlpIncidentViewModel incident);

        protected DlpIncidentEmailClientLauncherBase(IMailMessageFormatter mailMessageFormatter,
            IUriFormatter uriFormatter, IShellLauncher shellLauncher)
        {
            _mailMessageFormatter = mailMessageFormatter;
            _uriFormatter = uriFormatter;
            _shellLauncher = shellLauncher;
        }

        /// <summary> Build a place of the message and the default letter text </summary>
        public void OpenEmailToViolatorInDefaultClient(TDlpIncidentViewModel incident)
        {
            EmailMessage message = BuildEmailMessage(incident);

            // Formatting happens in two stages: the mail message formatter renders the message
            // first, and only its result is passed to the URI formatter.
            string mailToUri = _uriFormatter.Format(_mailMessageFormatter.Format(message));

            _shellLauncher.Launch(mailToUri);
        }

        private EmailMessage BuildEmailMessage(TDlpIncidentViewModel incident)
        {
            EmailMessage message = new EmailMessage
            {
                Subject = BuildSubject(incident),
                Body = BuildBody(incident)
            };

            // The violator address is added as a To recipient without any check, unlike the
            // manager address below.
            message.ToRecipients.Add(GetViolatorAddress(incident));

            string managerAddress = GetViolatorManagerAddress(incident);
            // A null, empty or whitespace manager address is skipped, and the message then has no
            // Cc recipient.
            if(!managerAddress.IsNullOrWhiteSpace())
                message.CcRecipients.Add(managerAddress);

            return message;
        }
    }
}
