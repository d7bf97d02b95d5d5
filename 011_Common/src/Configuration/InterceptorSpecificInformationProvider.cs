/*
 * Returns the Version field of the IVsapiVersionSettings subset. The subset is loaded again
 * through the injected configuration manager on each call; nothing is kept here.
 */
using Configuration.SecurityForExchange.Antivirus;
using Enterprise.Configuration;

namespace Common.Configuration
{
	public sealed class InterceptorSpecificInformationProvider : IInterceptorSpecificInformationProvider
	{
		private readonly IConfigurationManager _configurationManager;

		public InterceptorSpecificInformationProvider(IConfigurationManager configurationManager)
		{
			_configurationManager = configurationManager;
		}

		public uint GetVsapiVersion()
		{
			var settings = _configurationManager.Load<IVsapiVersionSettings>();
			var vsapiVersion = settings.Version;
			return vsapiVersion;
		}
	}
}
