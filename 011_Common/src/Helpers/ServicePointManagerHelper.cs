/*
 * Sets the process-wide ServicePointManager to allow TLS 1.0, 1.1 and 1.2 for connections made
 * after the call.
 */
using System.Net;
using System.Net.Security;
using Enterprise.Common;

namespace Common.Helpers
{
	public static class ServicePointManagerHelper
	{
		public static void ConfigureServicePointManager(bool useDefaultCertificateValidation = false)
		{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
		}
	}
}
