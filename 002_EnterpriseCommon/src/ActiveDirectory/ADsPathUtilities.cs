using System;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Conversions of ADsPaths, the paths System.DirectoryServices binds to.
    /// </summary>
    public static class ADsPathUtilities
    {
        private const string LdapPrefix = "LDAP://";

        /// <summary>
        /// Prefixes a distinguished name with "LDAP://"; a path that has the prefix is returned as
        /// it is.
        /// </summary>
        public static string ToLdapPath(this string path)
        {
            return path.StartsWith(LdapPrefix, StringComparison.Ordinal) ? path : LdapPrefix + path;
        }
    }
}
