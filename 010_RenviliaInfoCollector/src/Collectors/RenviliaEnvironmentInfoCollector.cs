/*
 * Gives the shared environment collector three product-specific text reports: Exchange details,
 * product details and permissions.
 */
using System.Collections.Generic;
using System.Text;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	sealed internal class RenviliaEnvironmentInfoCollector : EnvironmentInfoCollectorBase
	{
		private readonly InfoCollectorBase<StringBuilder>[] _collectors;

		public RenviliaEnvironmentInfoCollector(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger) : base(logger)
		{
			// The array is built once and the same one is returned on every call. Logger is the
			// base class's, already set by base(logger) before this body runs.
			_collectors = new InfoCollectorBase<StringBuilder>[]
			{
				new ExchangeInfoCollector(Logger),
				new RenviliaProductInfoCollector(runtimeEnvironment, Logger),
				new RenviliaPermissionsInfoCollector(runtimeEnvironment, Logger),
			};
		}

		protected override IEnumerable<InfoCollectorBase<StringBuilder>> GetProductSpecificCollectors()
		{
			return _collectors;
		}
	}
}
