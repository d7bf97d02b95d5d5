/*
 * Sets the statistics permissions for the antivirus side from the checker the factory returns. The
 * main statistics flag and the UDS flag feed the first two permissions, and the antispam
 * permission is held false.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Scanning.Antivirus;

namespace Common.Cytazo
{
	public sealed class AntivirusCytazoStatisticsPermissionChecker : RenviliaCytazoStatisticsPermissionCheckerBase
	{
		private readonly Func<IAntivirusCytazoStatisticsEnabledChecker> _getCytazoStatisticsEnabledChecker;

		public AntivirusCytazoStatisticsPermissionChecker(
			Func<IAntivirusCytazoStatisticsEnabledChecker> getCytazoStatisticsEnabledChecker,
			IComponentLogger logger)
			: base(logger)
		{
			_getCytazoStatisticsEnabledChecker = getCytazoStatisticsEnabledChecker;

			// Refreshing here gives the permissions real values before the first query, rather
			// than the base class's unset false fields.
			RefreshPermissions();
		}

		public override void RefreshPermissions()
		{
			SetPermissions(
				_getCytazoStatisticsEnabledChecker().IsCytazoStatisticsEnabled(),
				_getCytazoStatisticsEnabledChecker().IsUdsEnabled(),
				false);
		}
	}
}
