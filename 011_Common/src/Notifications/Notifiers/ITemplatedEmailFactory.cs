using Enterprise.Common.Mailing;

namespace Enterprise.Notifications.Notifiers
{
    /// <summary>
    /// Creates e-mail messages from an e-mail template.
    /// </summary>
    public interface ITemplatedEmailFactory
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        /// <param name="emailTemplate">The email template.</param>
        /// <param name="recipients">The recipients.</param>
        /// <param name="valueProvider">The value provider.</param>
        /// <returns>Created message.</returns>
        IEmailMessage CreateMessage(EmailTemplate emailTemplate, string[] recipients, IEntityValueProvider valueProvider);
    }
}
