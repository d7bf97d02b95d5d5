namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;

    using Enterprise.Common;
    using Enterprise.Common.Logging;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Provider of SIDs (in the form of *IdentityReference*) for specified roles from given profile.
    /// </summary>
    public sealed class ProfileRoleSidProvider : IRoleSidProvider
    {
        private readonly Func<IProfileRolesSettings> _profileSettingsProvider;
       
        private readonly IComponentLogger _logger;

        /// <summary>
        /// The profileSettings: is needed to obtain SIDs of roles for the accounts, which operate in the name of a particular profile;
        /// </summary>
        public ProfileRoleSidProvider(Func<IProfileRolesSettings> profileSettingsProvider, IComponentLogger componentLogger)
        {
            _profileSettingsProvider = profileSettingsProvider;
            _logger = componentLogger;
        }

        /// <summary>
        /// Gets SIDs for provided roll from companion profile.
        /// </summary>
        /// <param name="role">Role to get SIDs for.</param>
        public SecurityIdentifier[] GetSidsForRole(UserRole role)
        {
            return GetSidsFromProfile(role).ToArray();
        }

        private IEnumerable<SecurityIdentifier> GetSidsFromProfile(UserRole role)
        {
            // Settings are fetched once per call. Because this is an iterator, the fetch happens
            // on enumeration, which GetSidsForRole forces with ToArray.
            var profileSettings = _profileSettingsProvider();
            switch (role)
            {
                case UserRole.ProfileAdministrator:
                {
                    // A role yields a SID only when it is enabled and its stored SID converts.
                    // Otherwise it yields nothing, so each role gives at most one SID.
                    if (profileSettings.IsProductAdministratorEnabled && TryConvert(profileSettings.ProductAdministratorSid, out var sid))
                    {
                        yield return sid;
                    }
                    break;
                }

                case UserRole.AvSecurityOfficer:
                {
                    if (profileSettings.IsAvSecurityOfficerEnabled && TryConvert(profileSettings.AvSecurityOfficerSid, out var sid))
                    {
                        yield return sid;
                    }
                    break;
                }

                case UserRole.AvOperator:
                {
                    if (profileSettings.IsAvOperatorEnabled && TryConvert(profileSettings.AvOperatorSid, out var sid))
                    {
                        yield return sid;
                    }
                    break;
                }

                // Roles with no profile account give an empty result instead of an error.
                case UserRole.WatchdogService:
                    // This user is not created via profile UI!
                    break;
                case UserRole.AuthenticatedUser:
                    // This user is not created via profile UI!
                    break;
                case UserRole.ProductAdministrator:
                    break;

                // Any enum value not listed throws. Because of deferred execution, it is thrown
                // inside GetSidsForRole.
                default:
                    throw new InvalidEnumValueException(role);
            }
        }

        private bool TryConvert(string sidInSddlForm, out SecurityIdentifier sid) 
        {
            // A blank string gives null without any conversion attempt.
            if (sidInSddlForm.IsNotBlank())
            {
                // A failed conversion is logged and turned into null, so one bad SID does not stop
                // permission setup for the other roles.
                sid = ExceptionHandling.CriticalExceptionSafeHandle<SecurityIdentifier>(
                    () => new SecurityIdentifier(sidInSddlForm),
                    exception =>
                        {
                            // No need to break process if some administrator deleted user and did not remove it from profile.
                            _logger.WriteException("Failed to convert '" + sidInSddlForm + "' to SecurityIdentifier.", exception);
                            return null;
                        });
            }
            else
            {
                sid = null;
            }

            return sid != null;
        }
    }
}
