/*
 * Sends a test email to the given addresses through the remote-operation tester, which reports
 * progress, success and failure with localized messages from the resource provider. The class only
 * connects its three injected services.
 */
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Mailing;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class EmailTester : IEmailTester
    {
        private readonly IEmailAddressesTester _emailTester;
        private readonly IRemoteOperationTester _remoteOperationTester;
        private readonly IResourceProvider _resourceProvider;

        public EmailTester(IEmailAddressesTester emailTester, IRemoteOperationTester remoteOperationTester, IResourceProvider resourceProvider)
        {
            _emailTester = emailTester;
            _remoteOperationTester = remoteOperationTester;
            _resourceProvider = resourceProvider;
        }

        public void TrySendTestEmail(string emailAddresses)
        {
            // The send is passed as a delegate, so the tester decides when to run it. The three
            // messages are fetched up front in running, success and failure order.
            _remoteOperationTester.TestRemoteOperation(() => _emailTester.TrySendTestEmail(emailAddresses), 
                _resourceProvider.GetString_Emailing_TrySendTestEmailRunning(),
                _resourceProvider.GetString_Emailing_TrySendTestEmailSuccessfully(), 
                _resourceProvider.GetString_Emailing_TrySendTestEmailFailed());
        }
    }
}
