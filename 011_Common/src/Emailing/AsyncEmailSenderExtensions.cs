using Enterprise.Common.Mailing;
using PostSharp.Patterns.Diagnostics;

namespace Common.Emailing
{
	/// <summary>
	/// Provides extensions for <see cref="IAsyncEmailSender"/>
	/// </summary>
    [Log(AttributeExclude = true)]
	public static class AsyncEmailSenderExtensions
	{
		/// <summary>
		/// Sends an email message in asynchronous way.
		/// </summary>
		/// <param name="asyncEmailSender">The async email sender.</param>
		/// <param name="message">The message.</param>
		public static void AsyncSendEmail(this IAsyncEmailSender asyncEmailSender, IEmailMessage message)
		{
			// The message is wrapped in EmailMessageWithHeaders before sending; this call resolves
			// to the sender's own overload taking that type rather than recursing into this
			// extension.
			asyncEmailSender.AsyncSendEmail(new EmailMessageWithHeaders(message));
		}
	}
}
