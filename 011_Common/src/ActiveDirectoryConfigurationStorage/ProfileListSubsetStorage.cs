/*
 * Runs after the profile list subset is saved and creates access permissions for profiles that
 * were not in the previously stored list. Each new profile goes to the role manager as a
 * role-settings object carrying only its name. Profiles that are unchanged or were removed trigger
 * no permission work here, and global-container permissions are not touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class ProfileListSubsetStorage : ProfileListSubsetStorageBase
	{
		private readonly IProfilesRoleManager _profilesRoleManager;

		public ProfileListSubsetStorage(
			ISubsetStorage wrappedSubsetStorage,
			IProfilesRoleManager profilesRoleManager,
			IComponentLogger logger)
			: base(wrappedSubsetStorage, logger)
		{
			_profilesRoleManager = profilesRoleManager;
		}

		public override System.Type SettingsType
		{
			get
			{
				return typeof (IProfilesListSubset);
			}
		}

		protected override void ModifyPermissions(object settings, SubsetLoadingResult oldSettings)
		{
			var newProfilesSettings = (IProfilesListSubset)settings;
			foreach (IProfileSettings profileSettings in GetProfilesToUpdate(newProfilesSettings, oldSettings))
			{
				Logger.WriteVerbose("setting profile " + profileSettings.Name);
				// The settings object passed here has every role flag false, every SID null and
				// Guid.Empty as its change-tracking value.
				_profilesRoleManager.SetProfileAccessPermissionsWithMissingObjectsInitialization(new ProfileRolesDefaultSettings(profileSettings.Name));
			}
		}

		private IEnumerable<IProfileSettings> GetProfilesToUpdate(IProfilesListSubset newSettings, SubsetLoadingResult oldSettings)
		{
			var profilesToModify = new List<IProfileSettings>();
			// With no previous subset stored, every listed profile counts as new.
			if (oldSettings.IsSubsetAvailable)
			{
				var oldProfilesSettings = (IProfilesListSubset)oldSettings.Subset;

				foreach (IProfileSettings profile in newSettings.Profiles)
				{
					// если профана не было ранее в реестре - значит это новый профана которому надо создать группы
					if (!oldProfilesSettings.Profiles.Any(oldProfile => oldProfile.ProfileEquals(profile.Name)))
					{
						// Matching relies on ProfileEquals over names, so a renamed profile counts
						// as new.
						profilesToModify.Add(profile);
					}
				}
			}
			else
			{
				profilesToModify.AddRange(newSettings.Profiles);
			}

			return profilesToModify;
		}

		/// <summary>
		/// Minimal IProfileRolesSettings built from a profile name alone, so a bare profile-list
		/// entry can be passed where role settings are required. All other properties keep their
		/// type defaults.
		/// </summary>
		private class ProfileRolesDefaultSettings : IProfileRolesSettings
		{
			public ProfileRolesDefaultSettings(string name)
			{
				ProfileName = name;
			}
			public string ProfileName { get; set; }

			public bool IsProductAdministratorEnabled { get; set; }

			public string ProductAdministratorSid { get; set; }

			public bool IsAvSecurityOfficerEnabled { get; set; }

			public string AvSecurityOfficerSid { get; set; }

			public bool IsAvOperatorEnabled { get; set; }

			public string AvOperatorSid { get; set; }

			public Guid ChangeTrackingValue { get; set; }
		}
	}
}
