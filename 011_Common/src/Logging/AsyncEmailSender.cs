/*
 * Defers email sending by adding a job that calls the email sender with the message to the job
 * executer; AsyncSendEmail returns as soon as Add returns.
 */
using Common.Emailing;
using Enterprise.Common.Threading;

namespace Common.Logging
{
	public sealed class AsyncEmailSender: IAsyncEmailSender
	{
		private readonly IRenviliaEmailSender _emailSender;
		private readonly IJobExecuter _jobExecuter;

		public AsyncEmailSender(IRenviliaEmailSender emailSender, IJobExecuter jobExecuter)
		{
			_emailSender = emailSender;
			_jobExecuter = jobExecuter;
		}

		public void AsyncSendEmail(IEmailMessageWithHeaders message)
		{
			_jobExecuter.Add(() => _emailSender.SendEmail(message));
		}
	}
}
