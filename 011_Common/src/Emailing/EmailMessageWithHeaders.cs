/*
 * An email message that also carries a list of headers. The copying constructor takes the subject,
 * body, body type, recipient lists and attachments from another message and starts with an empty
 * header list.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Collections;
using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    [Serializable]
    public sealed class EmailMessageWithHeaders : EmailMessage, IEmailMessageWithHeaders
    {
        /// <summary>
        /// this() runs first, so Headers exists before anything is copied. The source type has no
        /// headers, so none are carried over.
        /// </summary>
        public EmailMessageWithHeaders(IEmailMessage message) : this()
        {
            Subject = message.Subject;
            Body = message.Body;
            BodyType = message.BodyType;
            ReplayToRecipients.ReplaceContentWithRange(message.ReplayToRecipients);
            ToRecipients.ReplaceContentWithRange(message.ToRecipients);
            CcRecipients.ReplaceContentWithRange(message.CcRecipients);
            Attachments.ReplaceContentWithRange(message.Attachments);
        }

        public EmailMessageWithHeaders()
        {
            Headers = new List<MessageHeader>();
        }

        public IList<MessageHeader> Headers { get;  private set; }
    }
}
