using System.Collections.Generic;

namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// An e-mail message: its recipients, subject and body.
    /// </summary>
    public interface IEmailMessage
    {
        IList<string> ToRecipients { get; }

        IList<string> CcRecipients { get; }

        string Subject { get; }

        string Body { get; }
    }
}
