using System;
using System.Configuration;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Conversions of ADsPaths, the paths System.DirectoryServices binds to.
    /// </summary>
    public static class ADsPathUtilities
    {
        private const string LdapPrefix = "LDAP://";

        /// <summary>
        /// The application setting that names the directory server, "host" or "host:port".
        /// </summary>
        private const string ServerSettingName = "ActiveDirectoryServer";

        /// <summary>
        /// "LDAP://", followed by the server of the setting and "/" when the setting names one. A
        /// path without a server is bound to a controller of the computer's domain under .NET;
        /// Mono's System.DirectoryServices has no such lookup and needs the server in the path. The
        /// setting is read from the application domain's configuration file itself: under Mono, once
        /// System.Web has written HTML (as the console's formatted texts do), ConfigurationManager
        /// answers from System.Web's configuration, whose application settings are empty in a domain
        /// whose configuration file is not its program's (a test runner's domain, for one).
        /// </summary>
        private static readonly string LdapPathStart = LdapPrefix + GetServerPathPart(
            ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[ServerSettingName]?.Value);

        /// <summary>
        /// Prefixes a distinguished name, or "RootDSE", with "LDAP://" and the server of the
        /// setting; a path that has the prefix is returned as it is.
        /// </summary>
        public static string ToLdapPath(this string path)
        {
            return path.StartsWith(LdapPrefix, StringComparison.Ordinal) ? path : LdapPathStart + path;
        }

        private static string GetServerPathPart(string server)
        {
            return string.IsNullOrEmpty(server) ? string.Empty : server + "/";
        }
    }
}
