/*
 * Extends IEmailMessage with an IList of additional message headers.
 */
using System.Collections.Generic;

using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    public interface IEmailMessageWithHeaders : IEmailMessage
    {
        IList<MessageHeader> Headers { get; }
    }
}
