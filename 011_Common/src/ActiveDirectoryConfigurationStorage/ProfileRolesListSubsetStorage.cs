/*
 * Runs after the profile roles list is saved. It reapplies access permissions for each profile
 * whose change-tracking value differs from the stored one. It then recomputes global-container
 * permissions from the full new profile list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class ProfileRolesListSubsetStorage : ProfileListSubsetStorageBase
	{
		private readonly IProfilesRoleManager _profilesRoleManager;

		public ProfileRolesListSubsetStorage(ISubsetStorage wrappedSubsetStorage, IProfilesRoleManager profilesRoleManager,
			IComponentLogger logger)
			: base(wrappedSubsetStorage, logger)
		{
			_profilesRoleManager = profilesRoleManager;
		}

		public override Type SettingsType
		{
			get
			{
				return typeof (IProfilesRolesListSubset);
			}
		}

		protected override void ModifyPermissions(object settings, SubsetLoadingResult oldSettings)
		{
			var newProfilesSettings = (IProfilesRolesListSubset)settings;
			foreach (var profileSettings in GetProfilesToUpdate(newProfilesSettings, oldSettings))
			{
				Logger.WriteVerbose("setting profile " + profileSettings.ProfileName);
				_profilesRoleManager.SetProfileAccessPermissionsWithMissingObjectsInitialization(profileSettings);
			}

			// This runs on every save, even when no profile changed, and receives all profiles
			// rather than just the changed ones.
			_profilesRoleManager.SetGlobalAccessPermissions(newProfilesSettings.Profiles.ToArray());
		}

		private IEnumerable<IProfileRolesSettings> GetProfilesToUpdate(IProfilesRolesListSubset newSettings, SubsetLoadingResult oldSettings)
		{
			var profilesToModify = new List<IProfileRolesSettings>();
			if (oldSettings.IsSubsetAvailable)
			{
				var oldProfilesSettings = (IProfilesRolesListSubset)oldSettings.Subset;

				foreach (var profile in newSettings.Profiles)
				{
					// The profile is looked up by name in the old list. A differing
					// ChangeTrackingValue GUID marks it as edited, while an equal one skips it
					// even if other fields differ.
					if (oldProfilesSettings.GetProfileRolesByNameOrDefault(profile.ProfileName).ChangeTrackingValue != profile.ChangeTrackingValue)
					{
						profilesToModify.Add(profile);
					}
				}
			}
			else
			{
				// Without a stored previous subset, every profile is updated.
				profilesToModify.AddRange(newSettings.Profiles);
			}

			return profilesToModify;
		}
	}
}
