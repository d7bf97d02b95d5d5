/*
 * Sets the statistics permissions for the antiphishing side. The main statistics flag and the
 * cloud detection flag come from the checker the factory returns, and the antivirus permission is
 * held false.
 */
using System;
using Enterprise.Common.Logging;

namespace Common.Cytazo
{
	public sealed class AntiphishingCytazoStatisticsPermissionChecker : RenviliaCytazoStatisticsPermissionCheckerBase
	{
		private readonly Func<IAntiphishingCytazoEnabledChecker> _getCytazoStatisticsEnabledChecker;

		public AntiphishingCytazoStatisticsPermissionChecker(
			Func<IAntiphishingCytazoEnabledChecker> getCytazoStatisticsEnabledChecker,
			IComponentLogger logger)
			: base(logger)
		{
			_getCytazoStatisticsEnabledChecker = getCytazoStatisticsEnabledChecker;

			RefreshPermissions();
		}

		public override void RefreshPermissions()
		{
			// Each read calls the factory, so it uses whichever checker the factory returns when
			// the refresh runs.
			SetPermissions(
				_getCytazoStatisticsEnabledChecker().IsCytazoStatisticsEnabled(),
				false,
				_getCytazoStatisticsEnabledChecker().IsDetectByCytazoEnabled());
		}
	}
}
