/*
 * Declares a login and password pair, each marked with the SensitiveInformation attribute.
 */
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.ExchangeAuthentication
{
	public interface IExchangeAuthenticationSettings
	{
		[SensitiveInformation]
		string Login { get; set; }
		[SensitiveInformation]
		string Password { get; set; }
	}
}
