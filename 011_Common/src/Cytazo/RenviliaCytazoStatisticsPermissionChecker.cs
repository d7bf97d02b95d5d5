/*
 * Grants only the main statistics permission, taken from the checker the factory returns, and
 * holds the antivirus and antispam permissions false. The constructor refreshes once so the values
 * are set before first use.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Scanning.Common.Cytazo;

namespace Common.Cytazo
{
	public sealed class RenviliaCytazoStatisticsPermissionChecker : RenviliaCytazoStatisticsPermissionCheckerBase
	{
		private readonly Func<ICytazoStatisticsEnabledChecker> _getCytazoStatisticsEnabledChecker;

		public RenviliaCytazoStatisticsPermissionChecker(
			Func<ICytazoStatisticsEnabledChecker> getCytazoStatisticsEnabledChecker,
			IComponentLogger logger)
			: base(logger)
		{
			_getCytazoStatisticsEnabledChecker = getCytazoStatisticsEnabledChecker;

			RefreshPermissions();
		}

		public override void RefreshPermissions()
		{
			SetPermissions(
				_getCytazoStatisticsEnabledChecker().IsCytazoStatisticsEnabled(),
				false,
				false);
		}
	}
}
