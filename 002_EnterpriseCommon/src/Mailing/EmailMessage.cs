/*
 * A serializable mail message to send. The three recipient lists and the attachment list are
 * created in the constructor and have private setters, so callers fill the existing lists rather
 * than replace them. Subject, Body and BodyType are plain settable values that start unset.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// An e-mail message to send; the recipient and attachment lists start empty.
    /// </summary>
    [Serializable]
    public class EmailMessage : IEmailMessage
    {
        /// <summary>
        /// Creating the lists here means a newly built message never returns null for any of its
        /// four lists, even when nothing is added.
        /// </summary>
        public EmailMessage()
        {
            ToRecipients = new List<string>();
            CcRecipients = new List<string>();
            ReplayToRecipients = new List<string>();
            Attachments = new List<string>();
        }

        public IList<string> ToRecipients { get; private set; }

        public IList<string> CcRecipients { get; private set; }

        public IList<string> ReplayToRecipients { get; private set; }

        public IList<string> Attachments { get; private set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public EmailMessageBodyType BodyType { get; set; }
    }
}
