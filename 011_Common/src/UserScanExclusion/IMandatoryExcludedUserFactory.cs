/*
 * Builds an excluded-user object from one display name or email.
 */
using Configuration.SecurityForExchange;

namespace Common.UserScanExclusion
{
	public interface IMandatoryExcludedUserFactory
	{
		IScanExcludedUser CreateExcludedUser( string diasplayNameOrEmail );
	}
}
