using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common.Mailing;
using Enterprise.Notifications;
using Enterprise.Notifications.Notifiers;
using Enterprise.Notifications.Transformation;

namespace Common.Notifications
{
    /// <summary>
    /// <see cref="ITemplatedEmailFactory"/> default implementation.
    /// </summary>
    public sealed class TemplatedEmailFactory : ITemplatedEmailFactory
    {
        /// <summary>
        /// Template transformer.
        /// </summary>
        private readonly ITemplateTransformer _templateTransformer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemplatedEmailFactory"/> class.
        /// </summary>
        /// <param name="templateTransformer">The template transformer.</param>
        public TemplatedEmailFactory(ITemplateTransformer templateTransformer)
        {
            _templateTransformer = templateTransformer;
        }

        /// <summary>
        /// Creates the message.
        /// </summary>
        /// <param name="emailTemplate">The email template.</param>
        /// <param name="recipients">The recipients.</param>
        /// <param name="valueProvider">The value provider.</param>
        /// <returns>Created message.</returns>
        public IEmailMessage CreateMessage(EmailTemplate emailTemplate, string[] recipients, IEntityValueProvider valueProvider)
        {
            var message = new EmailMessage();

            // Every recipient goes on the To line of one message, so all recipients see each
            // other's addresses.
            foreach (var recipient in recipients)
            {
                message.ToRecipients.Add(recipient);
            }

            // Subject and body are filled from the same provider, so both describe the same event.
            message.Subject = _templateTransformer.Transform(emailTemplate.SubjectTemplate, valueProvider);
            message.Body = _templateTransformer.Transform(emailTemplate.BodyTemplate, valueProvider);
            // The body is sent as HTML, so the body template must produce HTML markup.
            message.BodyType = EmailMessageBodyType.Html;

            return message;
        }
    }
}
