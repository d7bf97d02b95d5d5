namespace Common.Configuration
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using global::Configuration.SecurityForExchange.Profiles;

    using Enterprise.Configuration;

    /// <summary>
    /// Manages profile list related configuration
    /// </summary>
    public sealed class ProfileConfigurationManager
    {
        private readonly IConfigurationManager _configurationManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configurationManager">Configuration manager to be used by this instance</param>
        public ProfileConfigurationManager(IConfigurationManager configurationManager)
        {
            this._configurationManager = configurationManager;
        }

        /// <summary>
        /// Gets list of configured profiles
        /// </summary>
        /// <returns>List of profiles</returns>
        public ReadOnlyCollection<IProfileSettings> GetProfiles()
        {
            var profilesSubset = this._configurationManager.Load<IProfilesListSubset>();

            // The list is copied before being wrapped, so callers cannot change the loaded subset
            // through the returned collection.
            return profilesSubset.Profiles.ToList().AsReadOnly();
        }

        /// <summary>
        /// Removes the server name from its profile membership, if present.
        /// </summary>
        /// <param name="serverName">Name of the server to be removed.</param>
        public void RemoveServerFromProfile(string serverName)
        {
            var profilesSubset = this._configurationManager.Load<IProfilesListSubset>();

            // Only the first matching membership is removed. If the server is listed in more than
            // one profile, the remaining entries stay. The match uses ProfileMemberEquals rather
            // than plain string equality.
            var profileMemberPair = (from profile in profilesSubset.Profiles
                                     from member in profile.Members
                                     let profileMember = new { profile, member }
                                     where profileMember.member.ProfileMemberEquals(serverName)
                                     select new { profileMember.profile, profileMember.member }).FirstOrDefault();

            // Nothing is saved when the server belongs to no profile, so this method can be called
            // repeatedly without rewriting the configuration.
            if (profileMemberPair == null)
            {
                return;
            }

            profileMemberPair.profile.Members.Remove(profileMemberPair.member);
            this._configurationManager.Save(profilesSubset);
        }

        /// <summary>
        /// Performs some action on a specified profile
        /// </summary>
        /// <param name="profileName">Name of the profile to perform action on</param>
        /// <param name="modifyProfile">Action to perform on a profile where the first parameter is the profile list and the second is the profile itself.</param>
        public void ModifyProfile(string profileName, Action<IProfilesListSubset, IProfileSettings> modifyProfile)
        {
            var profilesSubset = this._configurationManager.Load<IProfilesListSubset>();

            // SingleOrDefault throws if two profiles match the name. An unknown name returns
            // quietly without calling the action or saving.
            var profile = profilesSubset.Profiles.SingleOrDefault(candidate => candidate.ProfileEquals(profileName));
            if (profile == null)
            {
                return;
            }

            // The action receives the whole list along with the profile, so it can change other
            // profiles too. Everything is saved together in one write.
            modifyProfile(profilesSubset, profile);
            this._configurationManager.Save(profilesSubset);
        }

        /// <summary>
        /// Modifies profile list if needed
        /// </summary>
        /// <param name="modifyProfileList">Function should modify profile list and return true if profiles were changed and false if not.</param>
        /// <returns>If list of profiles was changed</returns>
        public bool ModifyProfileList(Func<IProfilesListSubset, bool> modifyProfileList)
        {
            var profilesSubset = this._configurationManager.Load<IProfilesListSubset>();

            // A false result skips the save, which avoids rewriting unchanged configuration. Any
            // changes the function made to the loaded subset without returning true are discarded.
            if (!modifyProfileList(profilesSubset))
            {
                return false;
            }

            this._configurationManager.Save(profilesSubset);
            return true;
        }
    }
}
