/*
 * Decorates another ISettingsTransport with a per-call permission check. Reads require Read access
 * and writes require Write access for the Windows identity of the current WCF caller. The check
 * runs before delegating, so a denied call never reaches the inner transport. A denial is logged
 * with user, subset and level, and then surfaces as SecurityAccessDeniedException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Security;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration.SubsetTraits;

namespace Enterprise.Configuration.Transport
{
	public sealed class SettingsTransportSecurityWrapper : ISettingsTransport
	{
		public SettingsTransportSecurityWrapper(ISettingsTransport settingsTransport, ISubsetAccessPermissionsChecker subsetAccessPermissionsChecker, IResourceProvider resourceProvider, ISupportInformationLogger supportInformationLogger)
		{
			_subsetAccessPermissionsChecker = subsetAccessPermissionsChecker;
			_settingsTransport = settingsTransport;
			_resourceProvider = resourceProvider;
			_supportInformationLogger = supportInformationLogger;
		}


		public String GetSerializedSettings(Type settingsType)
		{
			ValidateAccessPermissions(settingsType, SubsetAccessLevel.Read);

			return _settingsTransport.GetSerializedSettings(settingsType);
		}

		/// <summary>
		/// Writing needs Write access.
		/// </summary>
		public void SetSerializedSettings(Type settingsType, String serializedSettings)
		{
			ValidateAccessPermissions(settingsType, SubsetAccessLevel.Write);

			_settingsTransport.SetSerializedSettings(settingsType, serializedSettings);
		}


		private void ValidateAccessPermissions(Type settingsType, SubsetAccessLevel minimumRequiredAccessLevel)
		{
			// Requires a current WCF operation context with a Windows identity; outside a service
			// call OperationContext.Current is null.
			var user = OperationContext.Current.ServiceSecurityContext.WindowsIdentity;
			// The checker receives the identity's SID, not its display name.
			var accessGranted = _subsetAccessPermissionsChecker.IsAccessPermitted(settingsType, user.User, minimumRequiredAccessLevel);

			if (!accessGranted)
			{
				_supportInformationLogger.Log(
					"Access was forbidden for user " + user.Name + " to subset " + settingsType.Name + " " +
					string.Format("with {0} permissions.", minimumRequiredAccessLevel));

				// The client gets only the localized generic message; the details go only to the
				// support log.
				throw new SecurityAccessDeniedException(_resourceProvider.GetString_Error_OperationAccessDeniedMessage());
			}
		}

		private readonly IResourceProvider _resourceProvider;
		private readonly ISupportInformationLogger _supportInformationLogger;

		private readonly ISubsetAccessPermissionsChecker _subsetAccessPermissionsChecker;
		private readonly ISettingsTransport _settingsTransport;
	}
}
