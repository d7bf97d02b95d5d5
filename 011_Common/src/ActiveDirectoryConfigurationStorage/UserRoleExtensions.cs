/*
 * Maps a user role to the name of its well-known group. The product roles map to product-specific
 * groups, and AuthenticatedUser maps to the built-in Authenticated Users group.
 */
using System;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public static class UserRoleExtensions
	{
	    public static string GetWellKnownGroup(this UserRole userRole)
	    {
	        switch (userRole)
	        {
	            case UserRole.ProductAdministrator:
	                return "Renvilia Administrators";
	            case UserRole.WatchdogService:
	                return "Renvilia Watchdog Service";
	            case UserRole.AvOperator:
	                return "Renvilia AV Operators";
	            case UserRole.AvSecurityOfficer:
	                return "Renvilia AV Security Officers";
	            // ProfileAdministrator has no fixed group, so asking for one throws
	            // NotSupportedException instead of returning a name.
	            case UserRole.ProfileAdministrator:
	                throw new NotSupportedException($"There are no well known groups for role {userRole}.");
				case UserRole.AuthenticatedUser:
	                return "Authenticated Users";
	            // A value outside the enum, such as (UserRole)99, reaches this branch and throws
	            // InvalidEnumValueException.
	            default:
	                throw new InvalidEnumValueException(userRole);
	        }
	    }
	}
}
