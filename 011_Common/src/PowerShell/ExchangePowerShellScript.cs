/*
 * Prefixes each script, after base formatting, with a stop-on-error preference and a load of the
 * Exchange management snap-in so its cmdlets resolve.
 */
using Enterprise.Common.Logging;

namespace Common.PowerShell
{
	public sealed class ExchangePowerShellScript : PowerShellScript
	{
		public ExchangePowerShellScript(IComponentLogger logger, PowershellVersion version)
			: base(logger, version)
		{
		}

		protected override string FormatScript(string script)
		{
			return "$ErrorActionPreference = 'Stop'; Add-PSSnapin Microsoft.Exchange.Management.PowerShell.E2010; " + base.FormatScript(script);
		}
	}
}
