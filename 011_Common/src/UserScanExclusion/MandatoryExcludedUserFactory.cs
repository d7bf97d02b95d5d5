/*
 * Creates excluded-user settings objects from one text value, filling either Email or DisplayName
 * depending on whether the text passes the email format check.
 */
using Configuration.SecurityForExchange;
using Enterprise.Common;
using Enterprise.Configuration.Persistence;

namespace Common.UserScanExclusion
{
	public class MandatoryExcludedUserFactory : IMandatoryExcludedUserFactory
	{
		public MandatoryExcludedUserFactory( ISubsetTypeManager subsetTypeManager )
		{
			AdvancedGuard.CheckValuesNotNull( subsetTypeManager );

			_subsetTypeManager = subsetTypeManager;
		}

		public IScanExcludedUser CreateExcludedUser( string diasplayNameOrEmail )
		{
			var excludedUser = _subsetTypeManager.CreateObject<IScanExcludedUser>();

			// Exactly one field receives the input; the other is set to an empty string, not left
			// null.
			if( _emailFormatChecker.IsCorrectEmailFormat( diasplayNameOrEmail ) )
			{
				excludedUser.DisplayName = string.Empty;
				excludedUser.Email = diasplayNameOrEmail;
			}
			else
			{
				excludedUser.DisplayName = diasplayNameOrEmail;
				excludedUser.Email = string.Empty;
			}

			return excludedUser;
		}
		private readonly ISubsetTypeManager _subsetTypeManager;
		/// <summary>
		/// Created for each factory instance rather than injected.
		/// </summary>
		private readonly EmailFormatChecker _emailFormatChecker = new EmailFormatChecker();
	}
}
