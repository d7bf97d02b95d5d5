using System;
using System.Security.Principal;
using Enterprise.Configuration.SubsetTraits;

namespace Enterprise.Configuration.Transport
{
	/// <summary>
	/// Tells whether a user may read or change a subset.
	/// </summary>
	public interface ISubsetAccessPermissionsChecker
	{
		bool IsAccessPermitted(Type settingType, SecurityIdentifier sid, SubsetAccessLevel minimumRequiredAccessLevel);
	}
}
