/*
 * Holds three permission flags that subclasses set through SetPermissions, and answers
 * per-statistic queries from them. The main flag gates every identifier. When it is on, each
 * listed identifier belongs to one of three fixed groups, which follow the main flag, the
 * antivirus flag or the antispam flag. Any other identifier is refused.
 */
using Enterprise.AI.Interfaces;
using Enterprise.Common.Logging;

namespace Common.Cytazo
{
	public abstract class RenviliaCytazoStatisticsPermissionCheckerBase : IRenviliaCytazoStatisticsPermissionChecker, ICytazoStatisticsPermissionChecker
	{
		private bool _isCytazoAllowed;

		private bool _isCytazoAvAllowed;

		private bool _isCytazoAsApAllowed;

		private readonly IComponentLogger _logger;

		protected RenviliaCytazoStatisticsPermissionCheckerBase(IComponentLogger logger)
		{
			_logger = logger;
		}

		public abstract void RefreshPermissions();

		public bool IsStatisticAllowed(uint statisticId)
		{
			if (!_isCytazoAllowed)
			{
				_logger.WriteVerbose($"Feature 0x{statisticId:X} is prohibited by main CYTAZO agreement");
				return false;
			}

			// Example: with the main flag on and the antivirus flag off, 0x15E6F227 returns false
			// and 0x03FA577A returns true; an unlisted identifier returns false whatever the
			// flags.
			switch (statisticId)
			{
				case 0x03FA577A:
				case 0x2060EFC3:
				case 0x4C2BE98F:
				case 0xA7778F0B:
				case 0xA909627A:
					_logger.WriteVerbose($"Feature 0x{statisticId:X} is allowed by main CYTAZO agreement");
					return true;
				case 0x15E6F227:
				case 0x23AC7640:
				case 0x3FD7948A:
				case 0x45807187:
				case 0x500A1B4C:
				case 0x629FCAA4:
				case 0x90DBE9B1:
				case 0xA241CF3D:
				case 0xA913D145:
				case 0xB67FFA93:
				case 0xBD8F6221:
				case 0xC344DEC2:
				case 0xCE5D68F4:
					_logger.WriteVerbose($"Feature 0x{statisticId:X} is allowed by antivirus CYTAZO agreement");
					return _isCytazoAvAllowed;
				case 0x0E2987B3:
				case 0x2DF11A09:
				case 0x47F80D36:
				case 0x676DF55E:
				case 0xA707DAD4:
				case 0xC9034AF6:
					_logger.WriteVerbose($"Feature 0x{statisticId:X} is allowed by antispam CYTAZO agreement");
					return _isCytazoAsApAllowed;
			}

			_logger.WriteVerbose($"Feature 0x{statisticId:X} is prohibited by product");
			return false;
		}

		/// <summary>
		/// All three flags are replaced together on each call; none is combined with an earlier
		/// value.
		/// </summary>
		protected void SetPermissions(bool isCytazoAllowed, bool isCytazoAvAllowed, bool isCytazoAsApAllowed)
		{
			_isCytazoAllowed = isCytazoAllowed;
			_isCytazoAvAllowed = isCytazoAvAllowed;
			_isCytazoAsApAllowed = isCytazoAsApAllowed;
		}
	}
}
