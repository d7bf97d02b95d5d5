/*
 * Sends one templated email per notification: the factory fills the fixed template with the values
 * from the provider for the configured recipients, and the sender delivers the resulting message.
 */
using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Mailing;
using Enterprise.Notifications;
using Enterprise.Notifications.Notifiers;

namespace Common.Notifications {
  public sealed class EmailNotifier : INotifier {
    private readonly ITemplatedEmailFactory _emailFactory;
    private readonly IEmailSender _emailSender;
    private readonly EmailTemplate _emailTemplate;
    private readonly IList<string> _recipients;

    public EmailNotifier(
      [ParameterNotNull] ITemplatedEmailFactory emailFactory
      , IEmailSender emailSender
      , EmailTemplate emailTemplate
      , IList<string> recepients) {
      _emailFactory = emailFactory;
      _emailSender = emailSender;
      _emailTemplate = emailTemplate;
      _recipients = recepients;
    }

    public void Notify(IEntityValueProvider valueProvider) {
      Guard.CheckNotNull(valueProvider, "valueProvider");
      // The recipient list is copied to an array on each call, so any change made to the caller's
      // list after construction shows up in later notifications.
      var emailMessage = _emailFactory.CreateMessage(_emailTemplate, _recipients.ToArray(), valueProvider);
      _emailSender.SendEmail(emailMessage);
    }
  }
}
