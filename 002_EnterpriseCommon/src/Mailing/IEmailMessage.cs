using System.Collections.Generic;

namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// An e-mail message: its recipients, subject, body and the paths of the files it attaches.
    /// </summary>
    public interface IEmailMessage
    {
        IList<string> ToRecipients { get; }

        IList<string> CcRecipients { get; }

        string Subject { get; }

        string Body { get; }

        EmailMessageBodyType BodyType { get; }

        IList<string> ReplayToRecipients { get; }

        IList<string> Attachments { get; }
    }
}
