/*
 * Writes a short Exchange Server report into a text builder. It gives the version and each
 * installed role with its configured version, both read from the registry when the collector is
 * built. When the mailbox role is present, it adds a mailbox count for this machine, obtained by
 * running a PowerShell script. A failed count is logged and written into the report as text, so
 * the report still completes.
 */
using System;
using System.Text;
using Common.PowerShell;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;
using Renvilia.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Collects information about Exchange Server.
	/// </summary>
	public sealed class ExchangeInfoCollector : InfoCollectorBase<StringBuilder>
	{
		private readonly ExchangeVersion _exchangeServerVersions;

		/// <summary>
		/// Creates a new instance of the <see cref="ExchangeInfoCollector"/> class.
		/// </summary>
		public ExchangeInfoCollector(InfoCollectorLogger logger) : base(logger)
		{
			// The registry is read here, once per collector instance, not on each collection.
			_exchangeServerVersions = new ExchangeVersion(new ExchangeInfoProvider());
		}

		/// <summary>
		/// Gets the description of this log collector for debug purpose.
		/// </summary>
		public override string Description
		{
			get
			{
				return "Exchange Server information";
			}
		}

		/// <summary>
		/// Collects the information into the given string builder.
		/// </summary>
		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			CollectGeneralExchangeServerInfo(contentBuilder);
		}

		private void CollectGeneralExchangeServerInfo(StringBuilder contentBuilder)
		{
			// An empty version is taken to mean no Exchange Server is present.
			if (!String.IsNullOrEmpty(_exchangeServerVersions.Version))
			{
				contentBuilder.AppendLineFormat("Exchange Server version: {0}", _exchangeServerVersions.Version)
					.AppendLine("Roles Installed:");

				foreach (var role in _exchangeServerVersions.Roles)
				{
					// Writes one tab-separated line per role: the role name, then its configured
					// version.
					contentBuilder.AppendLineFormat("\t{0}:\t{1}", role.Key, role.Value);
				}

				if (_exchangeServerVersions.HasMailboxRole)
				{
					string numberOfMailboxesOnTheLocalComputer = CountExchangeMailboxes(Environment.MachineName);
					contentBuilder.AppendLineFormat("Number of Mailboxes: {0}", numberOfMailboxesOnTheLocalComputer);
				}
			}
			else
			{
				contentBuilder.AppendLine("No Exchange Server has been detected on this machine.");
			}
			// The blank line is written in both branches to separate this section from the next.
			contentBuilder.AppendLine();
			Logger.WriteInformation("Finished to collect Exchange server information.");
		}

		private string CountExchangeMailboxes(string exchangeServerName)
		{
			try
			{
				var exchangeScript = new ExchangePowerShellScript(Logger, PowershellVersion.Default);
				// https://stackoverflow.com/questions/2432907/powershell-system-object-does-not-contain-a-property-that-matches-the-name-count
				string escapedServerName = exchangeServerName.Replace("'", "''");
				// Single quotes are doubled because the name sits inside a PowerShell
				// single-quoted string. @() forces an array, so Count works for zero or one
				// result. Doubled braces are literal braces in the C# interpolated string.
				string script = $"@(@(Get-MailboxDatabase | ?{{$_.Server.ToString() -eq '{escapedServerName}'}}) | %{{Get-Mailbox -Database $_}}).Count";
				return exchangeScript.Run(script, "");
			}
			catch (Exception exception)
			{
				Logger.WriteException(exception);
				// The returned text completes the "Number of Mailboxes:" line instead of letting
				// the exception end the report.
				return "could not be detected. " + exception.Message;
			}
		}
	}
}
