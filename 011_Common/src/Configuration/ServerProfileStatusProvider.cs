/*
 * Works out whether profiles are enabled for this server. It loads the installation and
 * profile-list subsets and finds the profile that contains the server. A clustered installation is
 * matched by its cluster name, any other by its server identifier. The configuration manager is
 * obtained through the delegate on each call, so no result is cached.
 */
using System;
using System.Linq;

using Configuration.SecurityForExchange.ExchangeServer;
using Configuration.SecurityForExchange.Profiles;

using Enterprise.Configuration;

namespace Common.Configuration
{
    public sealed class ServerProfileStatusProvider : IServerProfileStatusProvider
    {
        private readonly Func<IConfigurationManager> _getConfigurationManager;

        public ServerProfileStatusProvider(Func<IConfigurationManager> getConfigurationManager)
        {
            _getConfigurationManager = getConfigurationManager;
        }

        public ServerProfileStatus GetServerProfileStatus()
        {
            var configurationManager = _getConfigurationManager.Invoke();

            var serverInstallation = configurationManager.Load<IServerProductInstallation3>();
            var profilesList = configurationManager.Load<IProfilesListSubset>();

            // Example: with ClusterType Clustered, ClusterName "C1" and ServerIdentifier "S1",
            // profiles are matched against "C1"; with any other cluster type, against "S1".
            string serverIdentifier = serverInstallation.ClusterType == ClusterAwareness.Interfaces.ClusterType.Clustered ? serverInstallation.ClusterName : serverInstallation.ServerIdentifier;

            IProfileSettings[] profiles =
                profilesList.Profiles.Where(profile => ContainsServer(profile, serverIdentifier)).
                             ToArray();

            // A server that no profile contains is reported as having profiles disabled.
            if (!profiles.Any())
            {
                return ServerProfileStatus.DisabledProfile;
            }

            // Single throws InvalidOperationException if more than one profile contains the
            // identifier, so the server may belong to at most one profile.
            var profile = profiles.Single();

            return new ServerProfileStatus(profile.Name, profile.DisplayName, true);
        }

        private static bool ContainsServer(IProfileSettings profile, string serverIdentifier)
        {
            return profile.ContainsServer(serverIdentifier);
        }
    }
}
